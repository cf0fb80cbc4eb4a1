using System;
using System.Collections.Generic;
using System.Windows.Forms;
using LMControlV3.gui;
using System.Drawing;
using LMControlV3.utils;

namespace LMControlV3.shared
{
    /// <summary>
    /// Diese Klasse repraesentiert einen Befehl am LM4 Sequencer (incl. Parameter und GUI-Funktionen).
    /// </summary>
    public abstract class ServoCMD
    {
        /// <summary>
        /// Wire layout: high nibble is the command number, low nibble the servo index; see
        /// commandNr, servonr and buildOpCode.
        /// </summary>
        protected byte opcode;
        protected ushort argument;
        SQ_Presets presets = SQ_Presets.getInstance();

        /// <summary>
        /// The values must match the command numbers in the high nibble and the indexes of
        /// commandNames, since createCommand casts the nibble straight to OP.
        /// </summary>
        private enum OP : byte // nur 4 bits
        {
            NOP = 0x0,
            DRIVE = 0x1,
            WAIT = 0x2,
            GOTO = 0x3,
            WAITSERVO = 0x4,
            STOP = 0x5,
            LOOP = 0x6,
            SWON = 0x7,
            SWOFF = 0x8,
            SWBLINK = 0x9,
        }

        // nur ueber die erlaubten commandNames (compatible) zugreifen!
        public static String[] commandNames = { "NOP", "DRIVE", "WAIT", "GOTO", "WAITSERVO", "STOP", "LOOP", "SW ON", "SW OFF", "SW BLINK" };
        /// <summary>
        /// speedNames and speedVals are parallel arrays; an index into one must be valid for the
        /// other.
        /// </summary>
        static String[] speedNames = { "Very Slow", "Slow", "Normal", "Fast", "Full" };
        static int[] speedVals = { 1, 10, 25, 100, 255 };

        // Konstruktor private, damit der Standardkonstruktor nicht aufgerufen wird!!!
        private ServoCMD(byte opcode, ushort arg)
        {
            this.opcode = opcode;
            this.argument = arg;
        }

        #region (STATIC) Hilfsfunktionen zu opcode und argument


        // -----------------------------------------------
        // region Konstruktion eines Befehls
        // -----------------------------------------------
        #region Konstruktion eines Befehls

        /// <summary>
        /// Erstellt einen Befehl fuer den Hauptspeicher, von einem Raw-Strom (opcode und argument).
        /// </summary>
        /// <param name="q">Queue mit rohen Daten.</param>
        public static ServoCMD createFromQueue(Queue<byte> q)
        {
            // Reads one opcode byte, then Utils.bytesToIntFromQueue takes the argument, so the
            // queue must hold a whole record; Dequeue throws InvalidOperationException on an empty
            // queue.
            byte opcode = q.Dequeue();
            ushort argument = Utils.bytesToIntFromQueue(q);


            // Befehl erstellen:
            ServoCMD cmd = createCommand(opcode, argument);
            return cmd;
        }

        /// <summary>
        /// Erstellt neuen Befehl mit vorgegebenen Opcode und Parameter.
        /// </summary>
        /// <param name="opcode"></param>
        /// <param name="argument"></param>
        /// <returns></returns>
        public static ServoCMD createCommand(byte opcode, ushort argument)
        {
            // Only the high nibble picks the subclass; the servo nibble rides along inside opcode.
            // Nibbles 0xA to 0xF have no OP member and give null, so callers must check for null.
            switch ((OP)commandNr(opcode))
            {
                case OP.NOP:
                    // NOP drops the incoming opcode and argument, so a NOP record with a nonzero
                    // servo nibble or argument is stored back as 0x00 0x0000.
                    return new NopCommand();
                case OP.DRIVE:
                    return new DriveCommand(opcode, argument);
                case OP.WAIT:
                    return new WaitCommand(opcode, argument);
                case OP.GOTO:
                    return new GotoCommand(opcode, argument);
                case OP.WAITSERVO:
                    return new WaitServoCommand(opcode, argument);
                case OP.STOP:
                    return new StopCommand(opcode, argument);
                case OP.LOOP:
                    return new LoopCommand(opcode, argument);
                case OP.SWON:
                    return new SWONCommand(opcode,argument);
                case OP.SWOFF:
                    return new SWOFFCommand(opcode, argument);
                case OP.SWBLINK:
                    return new SWBlinkCommand(opcode, argument);
                default:
                    return null;
            }
        }

        /// <summary>
        /// Erstelle Befehl mit spezifischer Nr (Parameter 0x00)
        /// </summary>
        /// <param name="commandNr">0-15</param>
        /// <returns></returns>
        public static ServoCMD createCommand(int commandNr)
        {
            // Example: commandNr 3 gives opcode 0x30, a GOTO on servo 0 with argument 0.
            return createCommand(buildOpCode(commandNr, 0), 0x00);
        }


        #endregion


        // -----------------------------------------------
        // region Interne Hilfsfunktionen
        // -----------------------------------------------
        #region Hilfsfunktionen (Private)

        private static byte commandNr(byte opcode)
        {
            // Example: opcode 0x12 gives 1 (DRIVE).
            return (byte)(opcode >> 4); // High 4 bits
        }

        private static byte servonr(byte opcode)
        {
            // Example: opcode 0x12 gives servo 2.
            return (byte)(opcode & 0xf); // nur LOW 4 bits 0 bis 15 (0xf)
        }

        /// <summary>
        /// Erstellt einen Opcode aus commandNr (4 high Bits) und servoNr (4 low bits)
        /// </summary>
        /// <param name="commandNr"></param>
        /// <param name="servoNr"></param>
        /// <returns></returns>
        private static byte buildOpCode(int commandNr, int servoNr)
        {
            byte cmd = (byte)commandNr;
            // The shift runs on a byte, so bits above the low nibble of commandNr are lost;
            // commandNr 0x13 ends up as 0x30.
            cmd <<= 4; //seh hoch bits 4 links schieben
            // servoNr is not masked; a value above 15 carries into the command nibble and changes
            // the command, e.g. (1, 16) gives 0x20.
            cmd += (byte)servoNr; //trifft auf 4 low bits
            return cmd;
        }

        /// <summary>
        /// val1 is the high byte and val2 the low byte of the argument; DRIVE and SW BLINK each
        /// store two 8-bit values this way.
        /// </summary>
        private int val1()
        {
            return argument >> 8; // High Byte
        }
        private int val2()
        {
            return argument & 0xff; // Low Byte
        }
        /// <summary>
        /// 16 Bit argument
        /// </summary>
        /// <param name="val1">Highbyte</param>
        /// <param name="val2">Lowbyte</param>
        private void setArgument(int val1, int val2)
        {
            // Each value is cut to 8 bits before packing. Example: (12, 30) gives 0x0C1E.
            argument = (byte)(val1); // High Byte
            argument <<= 8;
            argument += (byte)(val2); // Low Byte
        }

        #endregion


        // -----------------------------------------------
        #region Oeffentliche Hilfsfunktionen
        // -----------------------------------------------

        /// <summary>
        /// fuege Rohdaten des Befehls in die Liste.
        /// </summary>
        /// <param name="l"></param>
        public void addRaw(List<Byte> l)
        {
            // Each command is written as the opcode byte followed by the argument word from
            // Utils.addWordToList, the same order createFromQueue reads it back.
            l.Add(opcode);
            Utils.addWordToList(argument, l);
        }

        /// <summary>
        /// gibt index des Servo zurueck.
        /// </summary>
        /// <returns></returns>
        public int servoNr()
        {
            return ServoCMD.servonr(opcode);
        }

        /// <summary>
        /// gibt Namen des Servo zurueck.
        /// </summary>
        /// <returns></returns>
        public String servoName()
        {
            // The name comes from the shared SQ_Presets instance, so it follows the current
            // presets rather than anything stored in the command.
            return presets.servoname(servoNr());
        }

        /// <summary>
        /// Kommandonr des Befehls (es gibt 16 verschiedene gueltige werte)
        /// </summary>
        /// <returns></returns>
        public int commandNr()
        {
            return ServoCMD.commandNr(opcode);
        }

        /// <summary>
        /// Raw Parameter des Befehl
        /// </summary>
        /// <returns></returns>
        public int arg()
        {
            return argument;
        }


        #endregion


        #endregion
        // -----------------------------------------------
        // region Standardfunktionen
        // -----------------------------------------------
        #region Standardfunktionen


        /// <summary>
        /// Aendert die Servonummer des Befehls.
        /// </summary>
        /// <param name="servoNr"></param>
        public void changeServoNr(int servoNr)
        {
            // Keeps the command nibble and replaces only the servo nibble; servoNr is not range
            // checked here.
            opcode = buildOpCode(commandNr(), servoNr);
        }
        public void changeArgument(ushort arg)
        {
            argument = arg;
        }


        /// <summary>
        /// Kopie des Befehls erstellen.
        /// </summary>
        public ServoCMD clone()
        {
            // The copy is built from the raw opcode and argument through the factory, so it has
            // the same subclass. A NOP copy always comes back as 0x00 0x0000.
            return createCommand(opcode, argument);
        }

        /// <summary>
        /// Name des Befehls im Klartext (von Unterklasse)
        /// </summary>
        /// <returns></returns>
        public abstract String name();

        /// <summary>
        /// Der Gesamte Befehl Textrepraesentaion
        /// </summary>
        /// <returns></returns>
        public abstract String text();


        #endregion

        // -----------------------------------------------
        // region Funktionen fuer die GUI-Sprache (Einzige Stellen in denen die GUI-Komponenten ueberhaupt vorkommen)
        // -----------------------------------------------
        #region Funktionen fuer die GUI-Sprache



        /// <summary>
        /// Gibt wieder, ob dieser Befehl Parameter hat.
        /// </summary>
        /// <returns>true - wenn Parameter, wenn nicht, dann false.</returns>
        public abstract bool hasParameters();

        /// <summary>
        /// Setzt die GUI-Komponenten entsprechend dieses Befehls um.
        /// </summary>
        /// <param name="ci"></param>
        public abstract void configGUI(CommandInterface ci);

        /// <summary>
        /// Setzt die Parameter dieses Befehls von der GUI.
        /// </summary>
        /// <param name="ci"></param>
        public abstract void getDataFromGUI(CommandInterface ci);

        /// <summary>
        /// GUI Name als string zurueckgeben
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return this.text();
        }

        /// <summary>
        /// Gibt die Farbe des Command Objekt an
        /// </summary>
        /// <returns></returns>
        public virtual Color color()
        {
            return Color.White;
        }

        #region Subclasses (Different ServoCMD Objects)



        /// <summary>
        /// No operation -> 0x00
        /// </summary>
        private class NopCommand : ServoCMD
        {

            public NopCommand() : base(0, 0)
            {
            }

            public override string name()
            {
                return "NOP";
            }

            public override string text()
            {
                return "-";
            }

            public override void configGUI(gui.CommandInterface ci)
            {
                ci.setHeader(name());
            }

            public override void getDataFromGUI(gui.CommandInterface ci)
            {
                argument = 0;
            }

            public override bool hasParameters()
            {
                return false;
            }
        }

        /// <summary>
        /// Drive Servo to pos with speed.
        /// </summary>
        private class DriveCommand : ServoCMD
        {
            public DriveCommand(byte opcode, ushort argument)
                : base(opcode, argument)
            {
            }

            public override string name()
            {
                return "DRIVE";
            }
            private String speedName()
            {
                int speedIndex = getSpeedIndex();
                return speedNames[speedIndex];
            }
            private String pulseName()
            {
                // The high byte holds the pulse in 10 µs steps. Example: 150 shows as 1500. Pulses
                // are stored with 10 µs resolution.
                int pulseUs = val1() * 10;
                return presets.pulseToString(servoNr(), pulseUs);
            }

            public override string text()
            {
                String s = name();
                s += " " + servoName() + " --> " + pulseName() + " (Speed: " + speedName() + ")";
                return s;
            }

            /// <summary>
            /// sucht nach der passenden speed
            /// </summary>
            private int getSpeedIndex()
            {
                // Returns the first speed step whose value is at least the stored byte. Example:
                // 20 gives index 2 ("Normal").
                int targetSpeed = val2();
                // exisitert der wert?
                for (int i = 0; i < speedVals.Length; i++)
                {
                    if (targetSpeed <= speedVals[i]) return i;
                }
                // wenn nicht, rueckgabe Max
                return speedVals[speedVals.Length - 1];
            }

            private byte getSpeedByte(int ix)
            {
                return (byte)speedVals[ix];
            }



            public override void configGUI(gui.CommandInterface ci)
            {
                ci.setHeader(name());
                ci.showServoSelector();

                // A high byte of 0 counts as "not set" and is shown as the 1500 µs middle
                // position.
                if (val1() != 0)
                {
                    // angezeigte position des servos bekommen
                    ci.showMoveServo(val1() * 10);
                    ci.showValue1("Position:", val1() * 10, "µS", 0, 500, 2500);
                }
                else // servo default auf 1500 wenn == 0
                {
                    ci.showMoveServo(1500);
                    ci.showValue1("Position:", 1500, "µS", 0, 500, 2500);
                }

                // Verschiedene Geschwindigkeiten - Auswahl
                if (val2() != 0) ci.showValue3("Speed:", speedNames, getSpeedIndex());
                else ci.showValue3("Speed:", speedNames, speedVals.Length - 1);
            }

            public override void getDataFromGUI(gui.CommandInterface ci)
            {
                changeServoNr(ci.getServoIndex());
                // The pulse is divided by 10 to fit one byte. Example: 1500 µs becomes 150. 2550
                // µs is the largest pulse that survives the byte cast.
                byte pulseval = (byte)(ci.getVal1() / 10);
                byte speedval = getSpeedByte(ci.getVal3Index());
                // Changes the preset default speed for this servo as a side effect of reading the
                // GUI.
                presets.setDefaultSpeed(servoNr(), speedval);
                // High byte is the pulse / 10, low byte the speed value. Example: 1500 µs at
                // "Fast" gives 0x9664.
                argument = pulseval;
                argument <<= 8; // 8 bits nach Links schieben
                argument += speedval; // rechts (low byte)
            }





            public override bool hasParameters()
            {
                return true;
            }
            public override Color color()
            {
                return Color.LightBlue;
            }
        }

        /// <summary>
        /// Warten, jedes increment=0.2s
        /// </summary>
        private class WaitCommand : ServoCMD
        {
            public WaitCommand(byte opcode, ushort argument)
                : base(opcode, argument)
            {
            }

            private int rawToSecond(ushort raw)
            {
                // One raw step is 0.2 s, so 5 steps make a second. Integer division drops the
                // remainder: raw 7 shows as 1 s.
                return raw / 5;
            }

            private ushort secondToRaw(int second)
            {
                // Example: 3 s gives raw 15. Only whole seconds can be entered, so the stored
                // value is always a multiple of 5.
                return (ushort)(second * 5);
            }


            public override string name()
            {
                return "WAIT";
            }

            public override string text()
            {
                String s = name();
                s += " for " + rawToSecond(argument) + " s";
                return s;
            }

            public override void configGUI(gui.CommandInterface ci)
            {
                ci.setHeader(name());
                ci.showValue1("Wait ", rawToSecond(argument), "s", 0, 0, 1000);

            }

            public override void getDataFromGUI(gui.CommandInterface ci)
            {
                argument = secondToRaw((int)ci.getVal1());
            }



            public override bool hasParameters()
            {
                return true;
            }
            public override Color color()
            {
                return Color.LightPink;
            }
        }

        /// <summary>
        /// Springe zu Zeile x. (wobei Zeile 0 = 1.Zeile)
        /// </summary>
        private class GotoCommand : ServoCMD
        {
            public GotoCommand(byte opcode, ushort argument)
                : base(opcode, argument)
            {
            }

            public override string name()
            {
                return "GOTO";
            }

            public override string text()
            {
                String s = name();
                // The argument is a 0-based line number and is shown 1-based: raw 0 shows as "Line
                // 1".
                s += " Line " + (arg() + 1);
                return s;
            }

            public override void configGUI(CommandInterface ci)
            {
                ci.setHeader(name());
                ci.showValue1("Goto Line:", arg() + 1, "", 0, 1, 64);
            }

            public override void getDataFromGUI(CommandInterface ci)
            {
                // Turns the 1-based line from the GUI back into the 0-based value that is stored.
                // Example: line 5 is stored as 4.
                argument = (ushort)(ci.getVal1() - 1); // manuelle Zeilennr. von 1 bis max.
            }



            public override bool hasParameters()
            {
                return true;
            }
            public override Color color()
            {
                return Color.LightYellow;
            }
        }

        /// <summary>
        /// Wartet auf Servo x.
        /// </summary>
        private class WaitServoCommand : ServoCMD
        {
            public WaitServoCommand(byte opcode, ushort argument)
                : base(opcode, argument)
            {
            }

            public override string name()
            {
                return "WAIT FOR";
            }

            public override string text()
            {
                String s = name();
                s = s + " " + servoName();
                return s;
            }

            public override void configGUI(CommandInterface ci)
            {
                ci.setHeader(name());
                ci.showServoSelector();
            }

            public override void getDataFromGUI(CommandInterface ci)
            {
                changeServoNr(ci.getServoIndex());
            }


            public override bool hasParameters()
            {
                return true;
            }
            public override Color color()
            {
                return Color.LightPink;
            }
        }

        /// <summary>
        /// STOP - ohne Parameter.
        /// </summary>
        private class StopCommand : ServoCMD
        {
            public StopCommand(byte opcode, ushort argument)
                : base(opcode, argument)
            {
            }

            public override string name()
            {
                return "STOP";
            }

            public override string text()
            {
                return name();
            }

            public override void configGUI(CommandInterface ci)
            {
                ci.setHeader(name());
            }

            public override void getDataFromGUI(CommandInterface ci)
            {
                return;
            }


            public override bool hasParameters()
            {
                return false;
            }
            public override Color color()
            {
                return Color.Red;
            }
        }

        /// <summary>
        /// Springe zur angegebenen Zeile n mal.
        /// </summary>
        private class LoopCommand : ServoCMD
        {
            public LoopCommand(byte opcode, ushort argument)
                : base(opcode, argument)
            {
            }

            public override string name()
            {
                return "LOOP";
            }
            private int line()
            {
                // The high byte is the 0-based target line, shown 1-based. Example: 0x0305 gives
                // line 4.
                return (byte)(argument >> 8) + 1; // GUI zeile von 1-16
            }
            private int count()
            {
                // The count fills the whole low byte, as getDataFromGUI stores it.
                return (byte)(argument & 0xff);
            }

            public override string text()
            {
                return name() + " Line " + line() + " (" + count() + " times)";
            }

            public override void configGUI(CommandInterface ci)
            {
                ci.setHeader(name());
                ci.showValue1("Line", line(), "", 0, 1, 16);
                // The count field allows up to 254, so it fills the whole low byte.
                ci.showValue2("Count", count(), "times", 0, 1, 254);
            }

            public override void getDataFromGUI(CommandInterface ci)
            {
                // The line goes into the high byte and the count into the low byte. Example: line
                // 4 with count 5 gives 0x0305.
                argument = (ushort)(ci.getVal1() - 1); // Zeile 1-16 auf 0-15
                argument <<= 8; // erster ausgabeparameter (Zeile) ist also die ersten 8 bits...
                argument += (ushort)ci.getVal2();
            }


            public override bool hasParameters()
            {
                return true;
            }
            public override Color color()
            {
                return Color.LightYellow;
            }
        }

        /// <summary>
        /// ON - Schaltet den Schaltkanal ein.
        /// </summary>
        private class SWONCommand : ServoCMD
        {
            public SWONCommand(byte opcode, ushort argument)
                : base(opcode, argument)
            {
            }

            public override string name()
            {
                return "SWON";
            }

            public override string text()
            {
                return "Switch ON";
            }

            public override void configGUI(CommandInterface ci)
            {
                ci.setHeader(name());
            }

            public override void getDataFromGUI(CommandInterface ci)
            {
                return;
            }


            public override bool hasParameters()
            {
                return false;
            }
            public override Color color()
            {
                return Color.SeaShell;
            }
        }

        /// <summary>
        /// OFF - Schaltet den Schaltkanal aus.
        /// </summary>
        private class SWOFFCommand : ServoCMD
        {
            public SWOFFCommand(byte opcode, ushort argument)
                : base(opcode, argument)
            {
            }

            public override string name()
            {
                return "SWOFF";
            }

            public override string text()
            {
                return "Switch OFF";
            }

            public override void configGUI(CommandInterface ci)
            {
                ci.setHeader(name());
            }

            public override void getDataFromGUI(CommandInterface ci)
            {
                return;
            }


            public override bool hasParameters()
            {
                return false;
            }
            public override Color color()
            {
                return Color.SeaShell;
            }
        }

        /// <summary>
        /// BLINK - Schaltet einen Schaltkanal ein (on) und aus (off).
        /// </summary>
        private class SWBlinkCommand : ServoCMD
        {
            public SWBlinkCommand(byte opcode, ushort argument)
                : base(opcode, argument)
            {
            }

            public override string name()
            {
                return "SW BLINK";
            }

            public override string text()
            {
                // Each byte holds tenths of a second. Example: val1 = 15 shows as 1.5 s.
                return "Blink - On:" + Utils.intToDecimalDiv10(val1()) + "s / Off: " + Utils.intToDecimalDiv10(val2()) + "s";
            }

            public override void configGUI(CommandInterface ci)
            {
                ci.setHeader(name());
                // Both fields have one decimal place and a range up to 25 s, so 250 tenths fits
                // the 8-bit half of the argument.
                ci.showValue1("On Time:", Utils.intToDecimalDiv10(val1()), "s", 1, 0.0M, 25M);
                ci.showValue2("Off Time:", Utils.intToDecimalDiv10(val2()), "s", 1, 0.0M, 25M);
            }

            public override void getDataFromGUI(CommandInterface ci)
            {
                // The on time goes into the high byte and the off time into the low byte, both in
                // tenths of a second.
                setArgument(Utils.decimalToIntDiv10(ci.getVal1()), Utils.decimalToIntDiv10(ci.getVal2()));
            }


            public override bool hasParameters()
            {
                return true;
            }
            public override Color color()
            {
                return Color.SeaShell;
            }
        }

        #endregion Subclasses

        #endregion
    }
}
