/*
 * Exception with a message only; ModulePool.findModule throws it for unknown IDs.
 */
using System;

namespace LMControlV3
{
    public class ModuleException : Exception
    {
        public ModuleException(String message)
            : base(message)
        {
        }
    }
}
