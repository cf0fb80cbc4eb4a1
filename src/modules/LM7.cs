using LMControlV3.shared;

namespace LMControlV3.modules
{
    /// <summary>
    /// LM5 with KSQ current outputs; the subclass supplies the KSQ table.
    /// </summary>
    public abstract class LM7 : LM5
    {
        public override int getConfigLen()
        {
            return 215;
        }

        public override bool hasKSQ()
        {
            return true;
        }

        public abstract override KSQInfo ksqInfo();
    }
}
