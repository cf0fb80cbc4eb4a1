using System.Windows.Forms;
namespace LMControlV3.gui
{
    // placeholder
    public class SQ_Command : Form
    {
        public SQ_Command(LMControlV3.shared.ServoCMD cmd, LMControlV3.shared.SQ_Definition def, ModuleInterface mi) { }
    }
}
