using System;
using System.IO.Ports;
using LMControlV3.io;
using LMControlV3.modules;

namespace LMControlV3.utils
{
    /// <summary>
    /// Packets in this system consist of 
    /// optional prefix: command (and possible data for this command)
    /// optional data
    /// optional checksum (dependent on implementation)
    /// </summary>
    public class Packets
    {
        /// <summary>
        /// Adds a checksum to the payload
        /// </summary>
        /// <param name="payload"></param>
        /// <returns></returns>
        public static byte[] buildPacket(byte[] payload, ChecksumGen gen)
        {
            // The result is the payload followed directly by the checksum bytes, with their length
            // taken from the generator.
            byte[] ret = new byte[payload.Length + gen.getChecksumLen()];
            byte[] chkpart = gen.calcChecksum(payload);
            System.Array.Copy(payload, 0, ret, 0, payload.Length);
            System.Array.Copy(chkpart, 0, ret, payload.Length, chkpart.Length);
            return ret;
        }

        /// <summary>
        /// adds checksum and prepends a command
        /// </summary>
        /// <param name="command"></param>
        /// <param name="payload"></param>
        /// <returns></returns>
        public static byte[] buildPacket(byte command, byte[] payload, ChecksumGen gen)
        {
            // The command byte goes in front of the checksummed payload, so the checksum never
            // covers the command.
            byte[] tmp = buildPacket(payload, gen);
            byte[] ret = new byte[tmp.Length + 1];
            ret[0] = command;
            System.Array.Copy(tmp, 0, ret, 1, tmp.Length);
            return ret;
        }
 

        /// <summary>
        /// check for unharmed packet
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        /// 
        public static byte[] openPacket(byte[] data, ChecksumGen gen)
        {
            // The checksum is verified over the whole buffer before anything is stripped, so a
            // corrupt packet never returns data.
            if (!gen.checkSumOk(data))
            {
                throw new PacketException("Checksum invalid");
            }
            // The trailing checksum bytes are dropped and only the payload is returned.
            byte[] ret = new byte[data.Length - gen.getChecksumLen()];
            System.Array.Copy(data, 0, ret, 0, ret.Length);
            return ret;
        }
    }
}
