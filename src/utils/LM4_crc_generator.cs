/*
 * Adapts CRC_iButton to ChecksumGen with a one-byte checksum over the whole buffer, and checkSumOk
 * accepts data whose CRC, trailing checksum byte included, comes out zero.
 */
using LMControlV3.modules;

namespace LMControlV3.utils
{
    class LM4_crc_generator : ChecksumGen
    {
        #region implementation of chksum

        public bool checkSumOk(byte[] data)
        {
            return CRC_iButton.generate(data, 0, data.Length) == 0;
        }

        public byte[] calcChecksum(byte[] data)
        {
            byte checksum = CRC_iButton.generate(data, 0, data.Length);
            byte[] res = new byte[] { checksum };
            return res;
        }

        public int getChecksumLen()
        {
            return 1;
        }

        #endregion
    }
}
