/*
 * Exception type in the io namespace that carries only a message.
 */
using System;

namespace LMControlV3.io
{
    public class PacketException : Exception
    {
        public PacketException(String message)
            : base(message)
        {
        }
    }
}
