/*
 * Describes one sequencer module to the rest of the program: fixed serial settings of 2400 baud, 8
 * data bits, no parity and one stop bit, a 208-byte config record checked by a one-byte CRC, and
 * the limits the sequencer GUI works within. Its working objects live in static fields built once
 * by the static constructor, so every SQ1 instance shares the same checksum generator, command
 * list and SQ_Gui form. Showing, editing and returning the config are handed to that shared form,
 * which receives this object so it can read the limits.
 */
using System;
using System.IO.Ports;
using System.Windows.Forms;

using LMControlV3.gui;
using LMControlV3.shared;
using LMControlV3.utils;

namespace LMControlV3.modules
{
    public class SQ1 : Module, SQ_Definition
    {
        /// <summary>
        /// Runs once before the class is first used, so the commands and GUI it builds are shared
        /// by all instances.
        /// </summary>
        static SQ1()
        {
            crc8Gen = new LM4_crc_generator();

            // reset
            cmd_reset = new StandaloneCommand("Reset Config", new byte[] { 0x5f, 0x06 }, 500, "Config reseted to defaults", true);

            cmd_run = new StandaloneCommand("Run", new byte[] { 0x80, 0x1 }, 200, "Running", false);
            cmd_stop = new StandaloneCommand("Pause", new byte[] { 0x80, 0x0 }, 200, "Stopped", false);
            cmd_emg = new StandaloneCommand("Emg-STOP!", new byte[] { 0xaa, 0x06 }, 200, "EMG-STOP OK", false);

            gui = new SQ_Gui();

            // getCommands returns the commands in this order, and resetCommand also returns
            // cmd_reset on its own.
            commands = new StandaloneCommand[] { cmd_reset, cmd_run, cmd_stop, cmd_emg };
        }

        protected static ChecksumGen crc8Gen;
        protected static StandaloneCommand cmd_reset;
        protected static StandaloneCommand cmd_run;
        protected static StandaloneCommand cmd_stop;
        /// <summary>
        /// Unlike the other commands, the emergency stop is public, so code outside the class can
        /// send it directly.
        /// </summary>
        public static StandaloneCommand cmd_emg;

        private static SQ_Gui gui;

        private static StandaloneCommand[] commands;


        #region Implementation of Module

        public int getID()
        {
            return 160;
        }

        public String getName()
        {
            return "Sequencer SQ1";
        }


        public int getBaud()
        {
            return 2400;
        }

        public int getDatabits()
        {
            return 8;
        }

        public Parity getParity()
        {
            return Parity.None;
        }

        public StopBits getStopBits()
        {
            return StopBits.One;
        }

        public bool isHalfDuplex()
        {
            return false;
        }

        public int getConfigLen() // aktueller config datensatz
        {
            return 208;
        }

        public ChecksumGen getChecksumGen()
        {
            return crc8Gen;
        }


        public Form getGUI()
        {
            return gui;
        }

        public void showConfig(byte[] raw, ModuleInterface mi)
        {
            gui.showConfig(raw, this, mi);
        }

        public void showConfig(ModuleInterface mi)
        {
            gui.showConfig(this, mi);
        }

        /// <summary>
        /// Returns whatever the shared form currently holds, so the result reflects the last
        /// showConfig call and any edits made since.
        /// </summary>
        public byte[] giveConfig()
        {
            return gui.giveConfig();
        }

        public int getConfigIODelayMs()
        {
            return 1000;
        }

        public StandaloneCommand[] getCommands()
        {
            return commands;
        }


        public Command resetCommand()
        {
            return cmd_reset;
        }


        #endregion

        #region Implementation of SQ_Definition


        public byte readConfigCommandByte()
        {
            return 0x17;
        }

        public byte sendConfigCommandByte()
        {
            return 0x37;
        }

        public int servoCount()
        {
            return 4;
        }

        public int maxSequences()
        {
            return 4;
        }

        public int maxCommandsPerSequence()
        {
            return 16;
        }


        public int minRX()
        {
            return 500;
        }

        public int maxRX()
        {
            return 2500;
        }
        /// <summary>
        /// The servo pulse range of 900 to 2100 lies inside the wider 500 to 2500 range given by
        /// minRX and maxRX.
        /// </summary>
        public int minServoPulse()
        {
            return 0x384; // 900
        }

        public int maxServoPulse()
        {
            return 0x834; // 2100
        }

        #endregion



    }
}
