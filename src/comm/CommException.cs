/*
 * Gives serial-port failures one exception type carrying the original message.
 */
using System;

namespace LMControlV3.comm
{
    class CommException : Exception
    {
        public CommException(String message)
            : base(message)
        {
        }
    }
}
