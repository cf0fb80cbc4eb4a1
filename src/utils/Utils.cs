/*
 * Static helpers for the byte formats used elsewhere: 16-bit words stored low byte first, read
 * from a Queue or appended to a List, values in tenths stored as words, percentages, and DLE
 * doubling. The readers consume bytes from the queue, so callers must call them in the same order
 * the fields were written.
 */
using System;
using System.Collections.Generic;

namespace LMControlV3.utils
{
    class Utils
    {

        public static UInt16 bytesToIntFromQueue(Queue<byte> q)
        {
            byte lo = q.Dequeue();
            byte hi = q.Dequeue();
            // Example: lo 0x34 and hi 0x12 give 0x1234.
            return bytesToWord(lo, hi);
        }

        public static decimal bytesToDiv10DecimalFromQueue(Queue<byte> q)
        {
            UInt16 u = bytesToIntFromQueue(q);
            decimal d = u;
            // A stored word of 123 becomes 12.3.
            d /= 10;
            return d;
        }

        public static void addWordToList(UInt16 w, List<byte> l)
        {
            byte lo = (byte)(w);
            byte hi = (byte)(w >> 8);
            l.Add(lo);
            l.Add(hi);
        }

        public static void addDiv10DecimalToList(decimal d, List<byte> l)
        {
            d *= 10;
            // Convert.ToUInt16 rounds to the nearest integer and throws OverflowException outside
            // 0 to 65535; for example 12.3 becomes 123.
            UInt16 w = System.Convert.ToUInt16(d);
            addWordToList(w, l);
        }

        public static UInt16 bytesToWord(byte lo, byte hi)
        {
            UInt16 w = hi;
            w <<= 8;
            w += lo;
            return w;
        }

        public static byte lo(int word)
        {
            return (byte)(word & 0xff);
        }

        public static byte hi(int word)
        {
            return (byte)((word >> 8) & 0xff);
        }

        internal static byte[] byteArrayFromQueue(Queue<byte> q, int count)
        {
            byte[] b = new byte[count];
            // Dequeue throws InvalidOperationException if the queue holds fewer than count bytes.
            for (int i = 0; i < count; i++) b[i] = q.Dequeue();
            return b;
        }

        /// <summary>
        /// a decimal range of 0-100.0 is mapped onto a 0-1000 integer
        /// </summary>
        /// <param name="d"></param>
        /// <returns></returns>
        public static int decimalToIntDiv10(decimal d)
        {
            d *= 10;
            // The cast truncates toward zero, so 12.37 gives 123 and not 124.
            return (int)d;
        }

        /// <summary>
        /// an int range of 0-1000 is mapped onto a decimal 0-100.0
        /// </summary>
        /// <param name="x"></param>
        /// <returns></returns>
        public static decimal intToDecimalDiv10(int x)
        {
            decimal ret = x;
            ret /= 10.0M;
            return ret;
        }

        public static double percent(int gw, int pw)
        {
            return ((double)pw / (double)gw)*100.0;
        }

        public static int percentInt(int gw, int pw)
        {
            // Math.Round rounds halves to the even neighbour by default, so 12.5 gives 12.
            return (int)Math.Round(percent(gw, pw));
        }
        

        public static int percentRange(int min, int max, int value)
        {
            int gw = max - min;
            value -= min;
            // Example: min 100, max 300, value 150 gives 50 of 200, which is 25.
            return Utils.percentInt(gw, value);
        }        

        /// <summary>
        /// DLE followed by a command number starts a programmer command, so every DLE inside the
        /// data is sent twice.
        /// </summary>
        public static byte[] escapeData(byte[] data, int dle)
        {
            List<byte> l = new List<byte>();
            foreach (byte b in data)
            {
                l.Add(b);
                if (b == dle)
                {
                    // Example: with dle 0x10, the bytes 0x10 0x05 become 0x10 0x10 0x05.
                    l.Add(b);
                }
            }
            return l.ToArray();
        }
    }
}
