/*
 * Describes one LM5 variant to the rest of the program through fixed overrides. It reports ID
 * 0x13, two outputs and a 176-byte config length, and it marks itself half-duplex. It has no pulse
 * reading and no voltage alert, and its only standalone command is reset.
 */
namespace LMControlV3.modules
{
    public class LM5Nano : LM5
    {
        /// <summary>
        /// getCommands returns this static array itself, so every instance shares it.
        /// </summary>
        protected static StandaloneCommand[] commands = { LM5.cmd_reset };

        public override int getID()
        {
            return 0x13;
        }

        public override string getName()
        {
            return "LM5-Nano v2";
        }

        public override int outputCount()
        {
            return 2;
        }

        public override bool canReadPulse()
        {
            return false;
        }

        public override bool hasVoltageAlert()
        {
            return false;
        }

        public override bool isHalfDuplex()
        {
            return true;
        }

        public override int getConfigLen()
        {
            return 176;
        }

        public override StandaloneCommand[] getCommands()
        {
            return commands;
        }
    }
}
