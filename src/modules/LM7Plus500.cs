/*
 * Declares the LM7+ 500 module, ID 22, with two KSQ channels (map 3) and a table from 10 to 500 mA
 * in 50 entries.
 */
using LMControlV3.shared;

namespace LMControlV3.modules
{
    class LM7Plus500 : LM7
    {
        private KSQInfo ksq;

        public LM7Plus500()
        {
            ksq = new LMControlV3.shared.LM_Variable_KSQInfo(2, 3, 10, 500, 50);
        }

        public override string getName()
        {
            return "LM7+ 500";
        }

        public override int getID()
        {
            return 22;
        }

        public override KSQInfo ksqInfo()
        {
            return ksq;
        }
    }
}
