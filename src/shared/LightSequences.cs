/*
 * Keeps a fixed number of light sequences, each held as a string of '0' and '1' characters, and
 * converts them to and from byte arrays that carry bitcount bits per sequence. Bytes become
 * strings through bytesToString, which reads MSB first and stops at bitcount. getBytes packs a
 * string back in the same order, so a round trip keeps the bit order.
 */
namespace LMControlV3.shared
{
    public class LightSequences
    {
        private string[] seqs;
        /// <summary>
        /// Number of meaningful bits per sequence, shared by every slot and used both to trim
        /// decoded strings and to size encoded arrays.
        /// </summary>
        private int bitcount;

        public LightSequences(int seqcount, int bitcount)
        {
            seqs = new string[seqcount];
            this.bitcount = bitcount;
        }

        public LightSequences(int seqCount, int bitCount, byte[][] data)
        {
            seqs = new string[seqCount];
            this.bitcount = bitCount;

            // Row i of data fills slot i, so data must not have more rows than seqCount; slots
            // without a row stay null until set.
            for (int i = 0; i < data.GetLength(0); i++)
            {
                setSequence(i, data[i]);
            }
        }

        public string getString(int nr)
        {
            return seqs[nr];
        }

        public void setSequence(int nr, byte[] data)
        {
            seqs[nr] = bytesToString(data, bitcount);
        }

        public void setSequence(int nr, string s)
        {
            seqs[nr] = s;
        }

        public byte[] getBytes(int nr)
        {
            // Rounded up, so a bitcount that is not a multiple of 8 keeps its trailing bits.
            return stringToBytes(seqs[nr], (bitcount + 7) / 8);
        }

        private static byte[] stringToBytes(string s, int bytecount)
        {
            byte[] seq = new byte[bytecount];
            byte curByte;
            int strParsed = 0;            
            char[] bits = s.ToCharArray();            
            // Bits are packed MSB first. When the string runs out in the middle of a byte, the
            // inner loop stops and that byte is shifted up, so its bits stay high-aligned.
            for (int i = 0; i < seq.Length; i++)
            {
                curByte = 0;
                // Example: "101" with one byte gives curByte 1, 2, 5 after three bits, then the
                // shift by 7 - 2 = 5 yields 0xA0.
                for (int j = 0; j < 8; j++)
                {
                    curByte <<= 1;
                    if (bits[strParsed] == '1')
                    {
                        curByte++;
                    }
                    strParsed++;
                    if (strParsed > bits.Length - 1)
                    {
                        curByte <<= 7 - j;
                        break;
                    }
                }
                seq[i] = curByte;
            }                        
            return seq;
        }

        private static string bytesToString(byte[] b, int bitcount)
        {
            string s = "";
            int parsedBits = 0;
            for (int i = 0; i < b.Length; i++)
            {
                //parse current byte                 
                byte mask = 0x80;
                for (int j = 0; j < 8; j++)
                {
                    if ((b[i] & mask) > 0)
                    {
                        s += "1";
                    }
                    else
                    {
                        s += "0";
                    }
                    parsedBits++;
                    // With bitcount 10 and bytes 0xFF, 0xC0 the result is ten 1s; when bitcount is
                    // 0 or larger than the data holds, all bits of all bytes are returned.
                    if (parsedBits == bitcount)
                    {
                        return s;
                    }
                    mask >>= 1;                    
                }
            }                        
            return s;
        }
    }
}
