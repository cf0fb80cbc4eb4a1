/*
 * Builds a fixed-size dialog in code, with a prompt label, a prefilled text box and OK and Cancel
 * buttons. It shows the dialog modally over the owner and hands back the text only when OK closed
 * it.
 */
using System.Drawing;
using System.Windows.Forms;

namespace LMControlV3.gui {
    /// <summary>
    /// Small modal dialog that asks for one line of text.
    /// </summary>
    public class InputBox {
        /// <summary>
        /// Returns the typed text, or null when the dialog is cancelled.
        /// </summary>
        public static string show(string prompt, string defaultValue, string title, IWin32Window owner) {
            Form frm = new Form();
            Label lblPrompt = new Label();
            TextBox txtValue = new TextBox();
            Button cmdOK = new Button();
            Button cmdCancel = new Button();

            lblPrompt.Location = new Point(12, 9);
            lblPrompt.Size = new Size(276, 20);
            lblPrompt.Text = prompt;
            txtValue.Location = new Point(12, 32);
            txtValue.Size = new Size(276, 20);
            txtValue.Text = defaultValue;
            // Setting DialogResult on the buttons makes a click close the modal dialog with that
            // result, so no click handlers are needed.
            cmdOK.DialogResult = DialogResult.OK;
            cmdOK.Location = new Point(132, 62);
            cmdOK.Size = new Size(75, 23);
            cmdOK.Text = "OK";
            cmdCancel.DialogResult = DialogResult.Cancel;
            cmdCancel.Location = new Point(213, 62);
            cmdCancel.Size = new Size(75, 23);
            cmdCancel.Text = "Cancel";

            frm.Text = title;
            // Enter presses OK and Escape presses Cancel. Closing with the window's close box also
            // gives Cancel, so that returns null too.
            frm.AcceptButton = cmdOK;
            frm.CancelButton = cmdCancel;
            frm.ClientSize = new Size(300, 95);
            frm.Controls.AddRange(new Control[] { lblPrompt, txtValue, cmdOK, cmdCancel });
            frm.FormBorderStyle = FormBorderStyle.FixedDialog;
            frm.MaximizeBox = false;
            frm.MinimizeBox = false;
            frm.ShowInTaskbar = false;
            frm.StartPosition = FormStartPosition.CenterParent;

            string result = null;
            if (frm.ShowDialog(owner) == DialogResult.OK) {
                // The text is read here, before the form and its controls are disposed.
                result = txtValue.Text;
            }
            frm.Dispose();
            return result;
        }
    }
}
