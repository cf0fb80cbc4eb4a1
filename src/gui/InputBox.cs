using System.Windows.Forms;
namespace LMControlV3.gui
{
    // placeholder
    public class InputBox
    {
        public static string show(string prompt, string defaultValue, string title, IWin32Window owner) { return null; }
    }
}
