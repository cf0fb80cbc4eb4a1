/*
 * Holds the settings of a light module as plain fields and converts them to and from the module's
 * raw config bytes. An LM_Definition_v1 fixes every array size and which optional blocks exist.
 * set and getRaw must therefore walk the same fields in the same order: delay, mode count, mode
 * map, no-receiver mode and pulse widths. Then come voltage alert, inversion, KSQ PWM map, beacon
 * speeds and user sequences when the definition has them. The constructors size the arrays and
 * load defaults before any raw bytes are read, and verifyContent checks value ranges.
 */
using System;
using System.IO.Ports;
using System.Windows.Forms;
using LMControlV3.utils;
using LMControlV3.shared;
using System.Collections.Generic;
using System.Linq;

namespace  LMControlV3.modules
{
    public class LM_DataModel_v1
    {
        protected LM_Definition_v1 def;


        internal byte delay;
        internal byte modecount;
        /// <summary>
        /// Indexed [mode, output], maxModes rows by outputCount columns, each cell a sequence
        /// index.
        /// </summary>
        internal byte[,] mode_map;
        internal byte norx_mode;
        /// <summary>
        /// Holds maxModes - 1 pulse widths, which verifyContent requires to ascend with at least 50
        /// µS between neighbours.
        /// </summary>
        internal UInt16[] pulses;
        internal decimal alertvolt;
        internal byte alertmode;
        internal byte inversion;
        /// <summary>
        /// Left null unless the definition has user sequences; every use is guarded by the same def
        /// check.
        /// </summary>
        internal LightSequences userSeqs;

        /// <summary>
        /// Left null unless the definition has KSQ; indexed [mode, KSQ channel].
        /// </summary>
        internal byte[,] pwm_map;

        /// <summary>
        /// Left null unless the definition has beacons; one speed byte per beacon.
        /// </summary>
        internal byte[] beaconSpeeds;

        /// <summary>
        /// Bytes needed to store one sequence: seqBitLen / 8 rounded up, done in decimal so the
        /// division is not truncated first; 20 bits gives 2.5, rounded to 3.
        /// </summary>
        public int calcSeqBytes()
        {
            decimal div = def.seqBitLen();
            decimal val= Math.Ceiling(div / 8);
            return (int)val;
        }


        /// <summary>
        /// Chains to the definition constructor first so all arrays exist and hold defaults before
        /// set overwrites them from raw.
        /// </summary>
        internal LM_DataModel_v1(byte[] raw, LM_Definition_v1 def)
            : this(def)
        {
            set(raw);

        }

        /// <summary>
        /// Array sizes come only from the definition, so an instance fits just the definition it
        /// was built with.
        /// </summary>
        public LM_DataModel_v1(LM_Definition_v1 def)
        {
            this.def = def;

            mode_map = new byte[def.maxModes(), def.outputCount()];
            pulses = new UInt16[def.maxModes() - 1];

            if (def.hasUserSequences())
            {
                userSeqs = new LightSequences(def.userSeqCount(), def.seqBitLen());
            }

            if (def.hasKSQ())
            {
                pwm_map = new byte[def.maxModes(), def.ksqInfo().count()];
            }

            if (def.hasBeacons())
            {
                beaconSpeeds = new byte[def.beaconInfo().count()];
            }

            setToDefaults();


        }

        /// <summary>
        /// Being virtual and called from the base constructor, an override runs before any derived
        /// constructor body has run.
        /// </summary>
        protected virtual void setToDefaults()
        {
            delay = 3;
            modecount = 1;
            //Set modemap to defaults (all off)
            for (int r = 0; r < def.maxModes(); r++)
            {
                for (int n = 0; n < def.outputCount(); n++)
                {
                    mode_map[r, n] = def.offSequenceIndex();
                }
            }
            norx_mode = 0;
            for (int i = 0; i < def.maxModes() - 1; i++)
            {
                // With maxModes 4 this gives 900, 1100 and 1300, which pass the ascending and 50
                // µS checks in verifyContent.
                pulses[i] = (ushort)(900 + i * 200);
            }
            alertmode = 2;
            alertvolt = 0;
            inversion = 0;

            // A run of seqBitLen '0' characters used as the empty pattern for every user sequence.
            string bitpattern = new string('0', def.seqBitLen());

            if (def.hasUserSequences())
            {
                for (int i = 0; i < def.userSeqCount(); i++)
                {
                    userSeqs.setSequence(i, bitpattern);
                }
            }

            if (def.hasKSQ())
            {
                for (int posix = 0; posix < def.maxModes(); posix++)
                {
                    for (int outix = 0; outix < def.ksqInfo().count(); outix++)
                    {
                        pwm_map[posix, outix] = 5;
                    }
                }
            }

            if (def.hasBeacons())
            {
                for (int i = 0; i < def.beaconInfo().count(); i++)
                {
                    beaconSpeeds[i] = 0;
                }
            }
        }

        /// <summary>
        /// Reads fields from the front of raw in the order getRaw writes them. A short array makes
        /// Dequeue throw InvalidOperationException part way, with earlier fields already changed.
        /// Bytes past the end are ignored.
        /// </summary>
        protected virtual void set(byte[] raw)
        {
            Queue<byte> bytes = new Queue<byte>(raw);

            delay = bytes.Dequeue();
            modecount = bytes.Dequeue();

            // All maxModes rows are read whatever modecount says, row by row: with 4 modes and 3
            // outputs that is 12 bytes, and mode 1 output 0 is the fourth of them.
            for (int posix = 0; posix < def.maxModes(); posix++)
            {
                for (int outix = 0; outix < def.outputCount(); outix++)
                {
                    mode_map[posix, outix] = bytes.Dequeue();
                }
            }

            norx_mode = bytes.Dequeue();

            for (int i = 0; i < def.maxModes() - 1; i++)
            {
                // Utils takes each pulse from the same queue, consuming as many bytes as its word
                // encoding uses.
                pulses[i] = Utils.bytesToIntFromQueue(bytes);
            }

            if (def.hasVoltageAlert())
            {
                alertvolt = Utils.bytesToDiv10DecimalFromQueue(bytes);
                alertmode = bytes.Dequeue();
            }

            if (def.canInvert())
            {
                inversion = bytes.Dequeue();
            }

            if (def.hasKSQ())
            {
                for (int posix = 0; posix < def.maxModes(); posix++)
                {
                    for (int outix = 0; outix < def.ksqInfo().count(); outix++)
                    {
                        pwm_map[posix, outix] = bytes.Dequeue();
                    }
                }
            }

            if (def.hasBeacons())
            {
                for (int i = 0; i < def.beaconInfo().count(); i++)
                {
                    beaconSpeeds[i] = bytes.Dequeue();
                }
            }

            // User sequences come last, each calcSeqBytes bytes long.
            if (def.hasUserSequences())
            {
                for (int i = 0; i < def.userSeqCount(); i++)
                {
                    byte[] x = Utils.byteArrayFromQueue(bytes, calcSeqBytes());
                    userSeqs.setSequence(i, x);
                }
            }
            
  

        }

        /// <summary>
        /// Builds a readable dump for debugging; inversion is printed in binary, so 5 shows as 101.
        /// </summary>
        public override string ToString()
        {
            string s = "";
            s += "--- Datamodel: delay:" + delay + ", modecount: " + modecount + "\n";
            for (int r = 0; r < mode_map.GetLength(0); r++)
            {
                s += "M1: ";
                for (int n = 0; n < mode_map.GetLength(1); n++)
                {
                    s += mode_map[r, n] + ", ";
                }
                s += "\n";
            }

            s += "\n";
            s += "NoRx: " + norx_mode + "\n";


            for (int i = 0; i < pulses.Length; i++)
            {
                s += pulses[i] + ", ";
            }
            s += "\n";


            if (def.hasVoltageAlert())
            {
                s += "Alertvolt: " + alertvolt + ", Alertmode: "+alertmode+"\n";
            }

            s += "Inversion byte: " + Convert.ToString(inversion, 2) + "\n";

            if (def.hasUserSequences())
            {
                for (int i = 0; i < def.userSeqCount(); i++)
                {
                    s += "Seq: " + i + ":";
                    s += userSeqs.getString(i);
                    s += "\n";
                }

                
            }

            s += "--- END ---";
            return s;
        }

        /// <summary>
        /// Must stay the mirror of set: changing the order or a condition in one without the other
        /// shifts every later field when the bytes are read back.
        /// </summary>
        internal virtual byte[] getRaw()
        {
            List<byte> bytes = new List<byte>();

            bytes.Add(delay);
            bytes.Add(modecount);


            for (int posix = 0; posix < def.maxModes(); posix++)
            {
                for (int outix = 0; outix < def.outputCount(); outix++)
                {
                    bytes.Add(mode_map[posix, outix]);
                }
            }

            bytes.Add(norx_mode);

            for (int i = 0; i < def.maxModes() - 1; i++)
            {
                Utils.addWordToList(pulses[i], bytes);
            }

            if (def.hasVoltageAlert())
            {
                Utils.addDiv10DecimalToList(alertvolt, bytes);
                bytes.Add(alertmode);
            }

            if (def.canInvert())
            {
                bytes.Add(inversion);
            }

            if (def.hasKSQ())
            {
                for (int posix = 0; posix < def.maxModes(); posix++)
                {
                    for (int outix = 0; outix < def.ksqInfo().count(); outix++)
                    {
                        bytes.Add(pwm_map[posix, outix]);
                    }
                }
            }

            if (def.hasBeacons())
            {
                for (int i = 0; i < def.beaconInfo().count(); i++)
                {
                    bytes.Add(beaconSpeeds[i]);

                }
            }
            if (def.hasUserSequences())
            {
                for (int i = 0; i < def.userSeqCount(); i++)
                {
                    bytes.AddRange(userSeqs.getBytes(i));
                }
            }

            return bytes.ToArray();
        }

        /// <summary>
        /// Throws ModelContentException at the first rule broken: delay at most 30, norx_mode below
        /// modecount, pulses ascending.
        /// </summary>
        internal void verifyContent()
        {
            if (delay < 0 || delay > 30)
            {
                throw new ModelContentException("Delay had to be between 0 and 30 seconds");
            }

            if (norx_mode < 0 || norx_mode >= modecount)
            {
                throw new ModelContentException("Invalid No-RX mode");
            }

            // The subtraction is done in int, so it cannot wrap. With modecount 3 only pulses[0]
            // and pulses[1] are compared, and the defaults 900 and 1100 pass since 900 is not
            // above 1050.
            for (int i = 0; i < modecount - 2; i++)
            {
                if (pulses[i] > pulses[i + 1] - 50)
                {
                    throw new ModelContentException("Pulselength must be in ascending order with min 50 µS space between");
                }
            }
        }



    }
}
