/*
 * Computes the 1-Wire CRC-8 over a byte range, bit by bit without a lookup table.
 */
namespace LMControlV3.utils
{
    class CRC_iButton
    {
        private CRC_iButton()
        {
        }

        private static byte crc_ibutton_update(byte crc, byte data)
        {
            crc ^= data;
            // Bits are taken least significant first, with the reflected polynomial 0x8C; for
            // input 0x01 the eight steps end at 0x5E.
            for (byte i = 0; i < 8; i++)
            {
                if ((crc & 1) > 0)
                    crc = (byte)((crc >> 1) ^ 0x8c);
                else
                    crc = (byte)(crc >> 1);
            }
            return crc;
        }

        public static byte generate(byte[] data, int offset, int len)
        {
            byte crc = 0;
            // A len of 0 returns 0, and a range past the array end throws
            // IndexOutOfRangeException.
            for (int i = offset; i < (offset + len); i++)
                crc = crc_ibutton_update(crc, data[i]);
            return crc;
        }

        public static byte generate(byte[] data)
        {
            return generate(data, 0, data.Length);
        }
    }
}
