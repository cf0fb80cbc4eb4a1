/*
 * Holds the servo sequencer settings and converts them to and from raw config bytes. A header of
 * delay, a startup flag byte, the no-receiver sequence and the sequence count comes first. Every
 * one of the maxSequences ServoSequence objects follows, each reading or writing its own part of
 * the same byte stream. The constructor creates all sequences and sets defaults, so the raw
 * constructor only overwrites them.
 */
using LMControlV3.utils;
using System.Collections.Generic;
using System.Linq;

namespace LMControlV3.shared
{
    public class SQ_DataModel_v1
    {
        /// <summary>
        /// Bit positions in the startup byte: bit 0 holds start_lastservo, bit 1 holds start_begin.
        /// </summary>
        private const byte START_SERVO_BIT = 0;
        private const byte START_SEQ_BIT = 1;

        internal byte delay;
        internal byte noRXSeq;
        internal bool start_lastservo;
        internal bool start_begin;


        internal int sequenceCount;
        internal ServoSequence[] sequences;

        private SQ_Definition def;

        public SQ_DataModel_v1(SQ_Definition sqDef)
        {
            this.def = sqDef;
             
            // The array always has maxSequences entries, each created here, so set and getRaw
            // never meet a null entry.
            sequences = new ServoSequence[def.maxSequences()];
            for (int i = 0; i < def.maxSequences(); i++)
            {
                sequences[i] = new ServoSequence(def);
            }    
        
            setToDefaults();
        }

        private void setToDefaults()
        {
            delay = 3;
            sequenceCount = 1;
            for (int i = 0; i < def.maxSequences(); i++)
            {
                sequences[i].pulse = (ushort)(def.maxRX());
            }
        }

        public SQ_DataModel_v1(SQ_Definition def, byte[] raw)
            : this(def)
        {
            set(raw);
        }


        private void setStartup( byte startup)
        {
            // Any other bits in the byte are dropped; a value of 3 sets both flags.
            start_lastservo = (startup & (1 << START_SERVO_BIT)) > 0;
            start_begin = (startup & (1 << START_SEQ_BIT)) > 0;
        }

        /// <summary>
        /// Reverse of setStartup: both flags set give 3, only start_lastservo gives 1.
        /// </summary>
        private byte getStartup()
        {
            byte x = 0;
            if (start_lastservo)
            {
                x |= (1 << START_SERVO_BIT);
            }
            if (start_begin)
            {
                x |= (1 << START_SEQ_BIT);
            }
            return x;
        }


        public void set(byte[] raw)
        {
            Queue<byte> q = new Queue<byte>(raw);

            delay = q.Dequeue();
            setStartup(q.Dequeue());
            noRXSeq = q.Dequeue();
            sequenceCount = q.Dequeue();


            // All maxSequences entries are read, not just sequenceCount, because getRaw writes all
            // of them.
            for (int i = 0; i < def.maxSequences(); i++)
            {
                sequences[i].set(q);
            }
            

        }


        public byte[] getRaw()
        {
            List<byte> b = new List<byte>();

            b.Add(delay);
            b.Add(getStartup());
            b.Add(noRXSeq);
            // The cast keeps only the low 8 bits of the count.
            b.Add((byte)sequenceCount);

            foreach (ServoSequence seq in sequences)
            {
                seq.addRawToList(b);
            }
            

            return b.ToArray();
        }


        public override string ToString()
        {
            string s = "---SQ1 Data Model ---\n";

            s += "Delay: " + delay + "\n";
 
            foreach(ServoSequence seq in sequences)
            {
                s += seq.ToString();
            }


            return s;
        }
    }
}
