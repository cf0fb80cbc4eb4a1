namespace LMControlV3.modules
{
    /// <summary>
    /// A command offered in the Commands menu: the module answers ACK or NAK.
    /// </summary>
    public class StandaloneCommand : Command
    {
        private string successMessage;
        private bool confirm;

        public StandaloneCommand(string name, byte[] sequence, int delayMs, string successMessage, bool needConfirmation)
            : base(name, sequence, delayMs)
        {
            this.successMessage = successMessage;
            this.confirm = needConfirmation;
        }

        public string getSuccessMessage()
        {
            return successMessage;
        }

        public bool needConfirmation()
        {
            return confirm;
        }
    }
}
