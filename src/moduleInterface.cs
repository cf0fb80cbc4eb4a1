/*
 * Declares the contracts between the device communication side and a module. ModuleInterface lets
 * a module send commands or raw bytes and report results to the GUI. Module describes a module's
 * serial settings, config size and command bytes, its editor form and how it shows and hands back
 * a config. LM_Definition_v1 lists what a light module supports, and ChecksumGen checks and builds
 * checksums.
 */
namespace LMControlV3
{
    using System.Drawing;
    using System.IO.Ports;
    using System.Windows.Forms;
    using LMControlV3.modules;
    using LMControlV3.shared;

    /**
     * This interface defines what DeviceCom expects of modules
     */
    public interface ModuleInterface
    {
        byte[] executeCommand(Command c);

        /// <summary>
        /// Takes raw bytes and a delay and returns bytes, without the Command wrapper that
        /// executeCommand takes.
        /// </summary>
        byte[] sendReceiveDirect(byte[] data, int delay);

        bool executeStandaloneCommand(StandaloneCommand c);

        void showErrorOnGUI(string s);

        void showSuccessOnGUI(string s);

        Module getModule();
    }

    namespace modules
    {
        /// <summary>
        /// Describes one module type: serial line settings (baud, data bits, parity, stop bits,
        /// half duplex) plus config handling and the commands it offers.
        /// </summary>
        public interface Module
        {
            int getID();

            string getName();

            int getBaud();

            int getDatabits();

            Parity getParity();

            StopBits getStopBits();

            bool isHalfDuplex();

            int getConfigLen();

            ChecksumGen getChecksumGen();

            Form getGUI();

            /// <summary>
            /// Two overloads: one is given raw config bytes to show, the other only the
            /// ModuleInterface.
            /// </summary>
            void showConfig(byte[] raw, ModuleInterface mi);

            void showConfig(ModuleInterface mi);

            byte[] giveConfig();

            int getConfigIODelayMs();

            StandaloneCommand[] getCommands();

            Command resetCommand();

            byte readConfigCommandByte();

            byte sendConfigCommandByte();


        }

        /// <summary>
        /// LumenMax specific interface might change..
        /// </summary>
        public interface LM_Definition_v1
        {
            int outputCount();
            string[] outputNames();
            Color[] outputColors();
            int maxModes();
            bool hasVoltageAlert();
            decimal maxVoltage();

            /// <summary>
            /// Number of bits in one light sequence; LM_DataModel_v1 rounds it up to whole bytes
            /// per stored sequence.
            /// </summary>
            int seqBitLen();
            int seqResolutionMS();
            string[] seqNames();

            int internalSeqCount();
            LightSequences internalSeqs();
            bool hasUserSequences();
            int userSeqCount();

            bool canInvert();

            bool canReadPulse();

            /// <summary>
            /// Index of the sequence that means off; LM_DataModel_v1 fills every mode_map slot with
            /// it by default.
            /// </summary>
            byte offSequenceIndex();

            //KSQ sequencer handling
            bool hasKSQ();
            KSQInfo ksqInfo();

            //Beacon functions
            bool hasBeacons();
            BeaconInfo beaconInfo();
            
        }

        public interface ChecksumGen
        {
            bool checkSumOk(byte[] data);
            byte[] calcChecksum(byte[] data);

            int getChecksumLen();
        }
    }
}
