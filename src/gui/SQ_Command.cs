/*
 * Builds one fixed layout in InitializeComponent with every optional row hidden. The command's
 * configGUI calls the show methods, and each fills and reveals its row. On OK, getDataFromGUI
 * reads the values back through the get methods. The trackbar drives value 1, and the servo list
 * is named through SQ_Presets.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace LMControlV3.gui {
    /// <summary>
    /// Parameter dialog for one servo command. The command lays the dialog out through
    /// configGUI; only the rows it asks for are shown. OK writes the values back with
    /// getDataFromGUI, Cancel leaves the command as it was.
    /// </summary>
    public class SQ_Command : Form, CommandInterface {
        /// <summary>
        /// cmd is changed in place on OK. def gives the servo count and the pulse limits for the
        /// slider.
        /// </summary>
        private LMControlV3.shared.ServoCMD cmd;
        private LMControlV3.shared.SQ_Definition def;

        private Label lblHeader;
        private Label lblServo;
        private ComboBox cmbServo;
        private TrackBar trkServo;
        private Label lblVal1;
        private NumericUpDown numVal1;
        private Label lblUnit1;
        private Label lblVal2;
        private NumericUpDown numVal2;
        private Label lblUnit2;
        private Label lblVal3;
        private ComboBox cmbVal3;
        private Button cmdOK;
        private Button cmdCancel;

        public SQ_Command(LMControlV3.shared.ServoCMD cmd, LMControlV3.shared.SQ_Definition def, ModuleInterface mi) {
            this.cmd = cmd;
            this.def = def;
            InitializeComponent();
            // configGUI runs after InitializeComponent, because the show methods fill controls
            // that must already exist.
            cmd.configGUI(this);
        }

        public void setHeader(string header) {
            Text = header;
            lblHeader.Text = header;
        }

        public void showValue1(string valName, decimal value, string unit, int decimals, decimal min, decimal max) {
            showValue(lblVal1, numVal1, lblUnit1, valName, value, unit, decimals, min, max);
        }

        public void showValue2(string valName, decimal value, string unit, int decimals, decimal min, decimal max) {
            showValue(lblVal2, numVal2, lblUnit2, valName, value, unit, decimals, min, max);
        }

        private void showValue(Label lbl, NumericUpDown num, Label lblUnit, string valName, decimal value, string unit, int decimals, decimal min, decimal max) {
            lbl.Text = valName;
            lblUnit.Text = unit;
            // Under Mono a new NumericUpDown ignores the first edit typed into it until code has
            // changed its text once (a WAIT of 0 s typed as 2 stayed 0); clearing the text here
            // makes the redraw below such a change.
            num.Text = "";
            num.DecimalPlaces = decimals;
            num.Minimum = min;
            num.Maximum = max;
            // A new command may hold a value outside the range (a LOOP count of 0), so the value
            // is clamped.
            num.Value = Math.Max(min, Math.Min(max, value));
            lbl.Visible = true;
            num.Visible = true;
            lblUnit.Visible = true;
        }

        public void showValue3(string valName, string[] list, int selected) {
            lblVal3.Text = valName;
            cmbVal3.Items.Clear();
            cmbVal3.Items.AddRange(list);
            // selected must be a valid index into list or -1; the ComboBox throws on anything
            // else.
            cmbVal3.SelectedIndex = selected;
            lblVal3.Visible = true;
            cmbVal3.Visible = true;
        }

        public decimal getVal1() {
            return numVal1.Value;
        }

        public decimal getVal2() {
            return numVal2.Value;
        }

        public int getVal3Index() {
            return cmbVal3.SelectedIndex;
        }

        public void showMoveServo(int value) {
            trkServo.Minimum = def.minServoPulse();
            trkServo.Maximum = def.maxServoPulse();
            // The slider is clamped to the definition's pulse limits, so a stored value outside
            // them shows at the nearest end.
            trkServo.Value = Math.Max(trkServo.Minimum, Math.Min(trkServo.Maximum, value));
            trkServo.Visible = true;
        }

        private void trkServo_Scroll(object sender, EventArgs e) {
            // Moving the slider writes its pulse into value 1, clamped to that box's own range,
            // which may be narrower than the slider's.
            numVal1.Value = Math.Max(numVal1.Minimum, Math.Min(numVal1.Maximum, trkServo.Value));
        }

        public int getServoIndex() {
            return cmbServo.SelectedIndex;
        }

        public void showServoSelector() {
            cmbServo.Items.Clear();
            for (int i = 0; i < def.servoCount(); i++) {
                cmbServo.Items.Add(LMControlV3.shared.SQ_Presets.getInstance().servoname(i));
            }
            // cmd.servoNr() must be below servoCount, as it picks an entry of the list just built.
            cmbServo.SelectedIndex = cmd.servoNr();
            lblServo.Visible = true;
            cmbServo.Visible = true;
        }

        private void cmdOK_Click(object sender, EventArgs e) {
            cmd.getDataFromGUI(this);
            // OK has no DialogResult of its own, so the command takes the values before the result
            // is set and the form closes.
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Every optional row starts hidden, so a command shows only the header, the buttons and
        /// the rows it asks for.
        /// </summary>
        private void InitializeComponent() {
            this.lblHeader = new Label();
            this.lblServo = new Label();
            this.cmbServo = new ComboBox();
            this.trkServo = new TrackBar();
            this.lblVal1 = new Label();
            this.numVal1 = new NumericUpDown();
            this.lblUnit1 = new Label();
            this.lblVal2 = new Label();
            this.numVal2 = new NumericUpDown();
            this.lblUnit2 = new Label();
            this.lblVal3 = new Label();
            this.cmbVal3 = new ComboBox();
            this.cmdOK = new Button();
            this.cmdCancel = new Button();

            this.lblHeader.Font = new Font(this.Font, FontStyle.Bold);
            this.lblHeader.Location = new Point(12, 9);
            this.lblHeader.Size = new Size(296, 20);

            this.lblServo.Location = new Point(12, 42);
            this.lblServo.Size = new Size(80, 20);
            this.lblServo.Text = "Servo:";
            this.cmbServo.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbServo.Location = new Point(98, 39);
            this.cmbServo.Size = new Size(130, 21);

            this.trkServo.Location = new Point(12, 68);
            this.trkServo.Size = new Size(296, 45);
            this.trkServo.TickStyle = TickStyle.None;
            this.trkServo.Scroll += new EventHandler(this.trkServo_Scroll);

            this.lblVal1.Location = new Point(12, 118);
            this.lblVal1.Size = new Size(80, 20);
            this.numVal1.Location = new Point(98, 115);
            this.numVal1.Size = new Size(90, 20);
            this.lblUnit1.Location = new Point(194, 118);
            this.lblUnit1.Size = new Size(60, 20);

            this.lblVal2.Location = new Point(12, 148);
            this.lblVal2.Size = new Size(80, 20);
            this.numVal2.Location = new Point(98, 145);
            this.numVal2.Size = new Size(90, 20);
            this.lblUnit2.Location = new Point(194, 148);
            this.lblUnit2.Size = new Size(60, 20);

            this.lblVal3.Location = new Point(12, 178);
            this.lblVal3.Size = new Size(80, 20);
            this.cmbVal3.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbVal3.Location = new Point(98, 175);
            this.cmbVal3.Size = new Size(130, 21);

            this.cmdOK.Location = new Point(152, 212);
            this.cmdOK.Size = new Size(75, 23);
            this.cmdOK.Text = "OK";
            this.cmdOK.Click += new EventHandler(this.cmdOK_Click);
            this.cmdCancel.DialogResult = DialogResult.Cancel;
            this.cmdCancel.Location = new Point(233, 212);
            this.cmdCancel.Size = new Size(75, 23);
            this.cmdCancel.Text = "Cancel";

            foreach (Control c in new Control[] { lblServo, cmbServo, trkServo, lblVal1, numVal1, lblUnit1, lblVal2, numVal2, lblUnit2, lblVal3, cmbVal3 }) {
                c.Visible = false;
            }

            this.AcceptButton = this.cmdOK;
            this.CancelButton = this.cmdCancel;
            this.ClientSize = new Size(320, 247);
            this.Controls.AddRange(new Control[] { lblHeader, lblServo, cmbServo, trkServo, lblVal1, numVal1, lblUnit1, lblVal2, numVal2, lblUnit2, lblVal3, cmbVal3, cmdOK, cmdCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
        }
    }
}
