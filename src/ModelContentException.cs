using System;

namespace LMControlV3
{
    /// <summary>
    /// A config value breaks a rule of the data model; frmMain shows it as a GUIException.
    /// </summary>
    public class ModelContentException : GUIException
    {
        public ModelContentException(String message)
            : base(message)
        {
        }
    }
}
