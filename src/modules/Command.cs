namespace LMControlV3.modules
{
    /// <summary>
    /// A byte sequence sent to the module, with the time to wait for its reply.
    /// </summary>
    public class Command
    {
        private string name;
        private byte[] sequence;
        private int delayMs;

        public Command(string name, byte[] sequence, int delayMs)
        {
            this.name = name;
            this.sequence = sequence;
            this.delayMs = delayMs;
        }

        public string getName()
        {
            return name;
        }

        public byte[] commandSequence()
        {
            return sequence;
        }

        public int getDelayMs()
        {
            return delayMs;
        }
    }
}
