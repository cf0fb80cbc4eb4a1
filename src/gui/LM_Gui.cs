using System.Windows.Forms;
using LMControlV3.modules;

namespace LMControlV3.gui
{
    // placeholder, replaced below
    public class LM_Gui : Form
    {
        LM_DataModel_v1 model;
        internal void showConfig(LM_Definition_v1 def, ModuleInterface mi) { model = new LM_DataModel_v1(def); }
        internal void showConfig(byte[] raw, LM_Definition_v1 def, ModuleInterface mi) { model = new LM_DataModel_v1(raw, def); }
        public byte[] giveConfig() { model.verifyContent(); return model.getRaw(); }
    }
}
