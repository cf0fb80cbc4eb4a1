using LMControlV3.shared;

namespace LMControlV3.modules
{
    class LM7Plus700 : LM7
    {
        private KSQInfo ksq;

        public LM7Plus700()
        {
            // Two KSQ channels, map 3 (channels 0 and 1), with a table from 14 to 700 mA in 14 mA
            // steps (50 entries).
            ksq = new LMControlV3.shared.LM_Variable_KSQInfo(2, 3, 14, 700, 50);
        }

        public override string getName()
        {
            return "LM7+ 700";
        }

        public override int getID()
        {
            return 23;
        }

        public override KSQInfo ksqInfo()
        {
            return ksq;
        }
    }
}
