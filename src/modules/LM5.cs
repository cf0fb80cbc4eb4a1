/*
 * Describes LM5 to the rest of the program: serial settings, config length, checksum generator,
 * command bytes, and the feature set LM_Gui lays itself out from. Showing and reading a config
 * goes to one static LM_Gui. Every LM5 object, and each subclass that does not override these
 * methods, shares that form. The internal light patterns are built once at class load from short
 * repeating bit strings.
 */
using System;
using System.Drawing;
using System.IO.Ports;
using System.Windows.Forms;

using LMControlV3.gui;
using LMControlV3.shared;
using LMControlV3.utils;

namespace LMControlV3.modules
{
    /// <summary>
    /// Light module LM5: six outputs, voltage alert, inversion and ten user sequences. The other
    /// light modules derive from it and override what differs.
    /// </summary>
    public class LM5 : Module, LM_Definition_v1
    {
        /// <summary>
        /// One checksum generator shared by every instance and, being protected, by subclasses.
        /// </summary>
        protected static ChecksumGen crc8Gen = new LM4_crc_generator();

        /// <summary>
        /// Name, bytes and a 500 ms reply wait as in Command. The same object is both a standalone
        /// command and resetCommand's result.
        /// </summary>
        public static StandaloneCommand cmd_reset = new StandaloneCommand("Reset Config", new byte[] { 0x5f, 0x06 }, 500, "Config reseted to defaults", true);

        protected static StandaloneCommand[] standardCommands = { cmd_reset };

        /// <summary>
        /// One colour per output, in output order. LM_Gui reads one entry per output, so the array
        /// must be at least outputCount long.
        /// </summary>
        protected static Color[] outputColorsArray = new Color[] { Color.White, Color.Red, Color.Green, Color.Blue, Color.Yellow, Color.Orange };

        /// <summary>
        /// Names of the internal sequences; a mode-map value indexes these, then the user sequences.
        /// </summary>
        protected static string[] internalSeqNames = { "Off", "On", "Strobe", "ACL", "Tri-Strobe", "Slow Blink" };

        private const int SEQ_BITS = 120;

        /// <summary>
        /// Built once when the class is first used and shared by every LM5 object.
        /// </summary>
        protected static LightSequences internalSequences = createInternalSeqs();

        /// <summary>
        /// A single form for the whole class: each showConfig redraws it, and giveConfig reads
        /// whatever it last showed.
        /// </summary>
        private static LM_Gui gui = new LM_Gui();

        /// <summary>
        /// One bit per 100 ms: Off, On, Strobe, ACL, Tri-Strobe and Slow Blink as 120-bit patterns.
        /// </summary>
        private static LightSequences createInternalSeqs()
        {
            // At 100 ms per bit, Strobe 1000000000 is one 100 ms flash per second, and Slow Blink
            // 1111100000 is half a second on and half off.
            string[] patterns = { "0", "1", "1000000000", "1010000000", "1010100000000000", "1111100000" };
            // Six sequences of 120 bits each, in the order of internalSeqNames.
            LightSequences seqs = new LightSequences(patterns.Length, SEQ_BITS);
            for (int i = 0; i < patterns.Length; i++)
            {
                string s = "";
                // The pattern is repeated to at least 120 characters and then cut. A 16-character
                // pattern needs eight copies (128), trimmed to 120.
                while (s.Length < SEQ_BITS)
                {
                    s += patterns[i];
                }
                seqs.setSequence(i, s.Substring(0, SEQ_BITS));
            }
            return seqs;
        }

        #region Implementation of Module

        public virtual int getID()
        {
            return 0x11;
        }

        public virtual string getName()
        {
            return "LM5";
        }

        public virtual int getBaud()
        {
            return 2400;
        }

        public virtual int getDatabits()
        {
            return 8;
        }

        public virtual Parity getParity()
        {
            return Parity.None;
        }

        public virtual StopBits getStopBits()
        {
            return StopBits.One;
        }

        public virtual bool isHalfDuplex()
        {
            return false;
        }

        /// <summary>
        /// Must equal the length of LM_DataModel_v1.getRaw() for this definition.
        /// </summary>
        public virtual int getConfigLen()
        {
            return 203;
        }

        public virtual ChecksumGen getChecksumGen()
        {
            return crc8Gen;
        }

        public virtual Form getGUI()
        {
            return gui;
        }

        public virtual void showConfig(byte[] raw, ModuleInterface mi)
        {
            gui.showConfig(raw, this, mi);
        }

        public virtual void showConfig(ModuleInterface mi)
        {
            gui.showConfig(this, mi);
        }

        public virtual byte[] giveConfig()
        {
            return gui.giveConfig();
        }

        public virtual int getConfigIODelayMs()
        {
            return 1000;
        }

        public virtual StandaloneCommand[] getCommands()
        {
            return standardCommands;
        }

        public virtual Command resetCommand()
        {
            return cmd_reset;
        }

        public virtual byte readConfigCommandByte()
        {
            return 0x17;
        }

        public virtual byte sendConfigCommandByte()
        {
            return 0x37;
        }

        #endregion

        #region Implementation of LM_Definition_v1

        public virtual int outputCount()
        {
            return 6;
        }

        public virtual string[] outputNames()
        {
            // Names are built per call from outputCount, so a subclass that only changes
            // outputCount still gets matching names; eight outputs give Out 1 to Out 8.
            string[] names = new string[outputCount()];
            for (int i = 0; i < names.Length; i++)
            {
                names[i] = "Out " + (i + 1);
            }
            return names;
        }

        public virtual Color[] outputColors()
        {
            // Returns the shared array itself, so a subclass with more than six outputs must
            // override this too.
            return outputColorsArray;
        }

        public virtual int maxModes()
        {
            return 6;
        }

        public virtual bool hasVoltageAlert()
        {
            return true;
        }

        public virtual decimal maxVoltage()
        {
            // Also the upper limit of LM_Gui's voltage alert box.
            return 25.0M;
        }

        public virtual int seqBitLen()
        {
            return SEQ_BITS;
        }

        public virtual int seqResolutionMS()
        {
            // With 120 bits of 100 ms each, one sequence lasts 12 seconds before repeating.
            return 100;
        }

        public virtual string[] seqNames()
        {
            return internalSeqNames;
        }

        public virtual int internalSeqCount()
        {
            // Follows internalSeqNames, so user sequences start at mode-map index 6.
            return internalSeqNames.Length;
        }

        public virtual LightSequences internalSeqs()
        {
            return internalSequences;
        }

        public virtual bool hasUserSequences()
        {
            return true;
        }

        public virtual int userSeqCount()
        {
            // Ten user sequences, so mode-map indexes 6 to 15 pick User 1 to User 10.
            return 10;
        }

        public virtual bool canInvert()
        {
            return true;
        }

        public virtual bool canReadPulse()
        {
            // When true, LM_Gui adds a Take button beside each pulse box and moves the KSQ columns
            // right.
            return true;
        }

        public virtual byte offSequenceIndex()
        {
            // Index 0 is Off in internalSeqNames.
            return 0;
        }

        public virtual bool hasKSQ()
        {
            // LM_Gui calls ksqInfo only once this is true, so a subclass must override both
            // together.
            return false;
        }

        public virtual KSQInfo ksqInfo()
        {
            return null;
        }

        public virtual bool hasBeacons()
        {
            // Like hasKSQ: LM_Gui calls beaconInfo only when this is true, so a subclass must
            // override the pair.
            return false;
        }

        public virtual BeaconInfo beaconInfo()
        {
            return null;
        }

        #endregion
    }
}
