/*
 * Describes a module's beacon outputs as the channel array given to the constructor. Every
 * instance shares one static list of three speed names and byte values. count is that array's
 * length, so an empty array means zero beacons.
 */
namespace LMControlV3.shared
{
    /// <summary>
    /// Beacon outputs of a light module and the rotation speeds they offer.
    /// </summary>
    public class LM_BeaconInfo : BeaconInfo
    {
        /// <summary>
        /// Paired by index with values: Slow is 0, Normal 1, Fast 2.
        /// </summary>
        private static string[] names = { "Slow", "Normal", "Fast" };
        private static byte[] values = { 0, 1, 2 };

        private int[] channels;

        public LM_BeaconInfo(int[] channels)
        {
            this.channels = channels;
        }

        public int count()
        {
            return channels.Length;
        }

        public int[] beaconChannels()
        {
            // Returns the constructor's array itself, so a change made through either reference
            // shows in both.
            return channels;
        }

        public byte[] speedValues()
        {
            return values;
        }

        public string[] speedNames()
        {
            return names;
        }
    }
}
