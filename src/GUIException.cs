/*
 * Exception type that carries only a message and adds no data.
 */
using System;

namespace LMControlV3
{
    public class GUIException : Exception
    {
        public GUIException(String message)
            : base(message)
        {
        }
    }
}
