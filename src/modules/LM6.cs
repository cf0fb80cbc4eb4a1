/*
 * Defines the LM6 module as an LM5 variant with its own ID, name and 205-byte config length. It
 * reports beacons and describes them through one shared LM_BeaconInfo.
 */
using LMControlV3.shared;

namespace LMControlV3.modules
{
    /// <summary>
    /// LM5 with two beacon channels on outputs 5 and 6.
    /// </summary>
    public class LM6 : LM5
    {
        /// <summary>
        /// Built once per module, so every beaconInfo call returns this same object, with channels
        /// 4 and 5.
        /// </summary>
        private BeaconInfo beacons = new LM_BeaconInfo(new int[] { 4, 5 });

        public override int getID()
        {
            return 0x14;
        }

        public override string getName()
        {
            return "LM6";
        }

        public override int getConfigLen()
        {
            return 205;
        }

        public override bool hasBeacons()
        {
            return true;
        }

        public override BeaconInfo beaconInfo()
        {
            return beacons;
        }
    }
}
