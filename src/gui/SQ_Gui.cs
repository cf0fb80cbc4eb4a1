/*
 * A Windows Forms editor for a sequence configuration that belongs to a module. The editor builds
 * an SQ_DataModel_v1 from an SQ_Definition, either empty or from raw bytes, and fills its controls
 * from that model. Change handlers write each edit straight back into the model, and giveConfig
 * serializes the model again. Selecting a sequence count cascades into the sequence and No-RX
 * lists. Choosing a sequence then cascades into the program list and the RX pulse field. A few
 * buttons talk to the device through ModuleInterface: read the current RX pulse, run a sequence
 * now, and emergency stop.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace LMControlV3.gui {
    /// <summary>
    /// Every handler assumes showConfig has already run; before that, model, def and modInterface
    /// are null.
    /// </summary>
    public class SQ_Gui : Form {
        /// <summary>
        /// Static, so the static getPulseFromModule can send it without a form instance; the byte
        /// and number are passed to Command as they stand.
        /// </summary>
        static LMControlV3.modules.Command cmd_getPulse = new LMControlV3.modules.Command("Get Pulse", new byte[] {142}, 200);

        private const int TOTAL_COMMAND_COUNT = 6;
        /// <summary>
        /// The configuration being edited; controls read from it in showModel and write to it in
        /// their change handlers.
        /// </summary>
        private LMControlV3.shared.SQ_DataModel_v1 model;
        private ModuleInterface modInterface;
        /// <summary>
        /// Supplies the limits used here: sequence count, RX pulse range and commands per sequence.
        /// </summary>
        private LMControlV3.shared.SQ_Definition def;

        private System.ComponentModel.IContainer components;
        private GroupBox grpSequence;
        private ListView lstProgram;
        private ComboBox cmbCurrentSeq;
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader2;
        private Label label1;
        private Button cmdReadPulse;
        private NumericUpDown numPulse;
        private Label label2;
        private Label label3;
        private GroupBox groupBox1;
        private Label label5;
        private NumericUpDown numDelay;
        private Label label6;
        private Label label4;
        private ComboBox cmbSeqCount;
        private Button cmdMoveDown;
        private Button cmdMoveUp;
        private Button cmdRunNow;
        private Button cmdEditCommand;
        private Button cmdDeleteCommand;
        private ListBox lstCommands;
        private Label label7;
        private Button cmdInsertAfter;
        private Button cmdInsertBefore;
        private Button cmdAddCommand;
        private GroupBox groupBox2;
        private RadioButton rdoStartIdle;
        private RadioButton rdoStartLast;
        private GroupBox groupBox3;
        private ComboBox cmbNoRX;
        private GroupBox grpProfile;
        private Button cmdDeleteProfile;
        private Button cmdAddProfile;
        private ComboBox cmbPresets;
        private GroupBox groupBox4;
        private RadioButton rdoLastLine;
        private RadioButton rdoBegin;
        private Button cmdEmgStop;
        private CheckBox chkNoRX;
        /// <summary>
        /// Presets are loaded before any showConfig call so that fillPresetList can read them;
        /// SQ_Gui_FormClosed saves them again.
        /// </summary>
        public SQ_Gui() {

            InitializeComponent();
            shared.SQ_Presets.load();
        }

        private void SQ_Gui_Load(object sender, EventArgs e) {
        }

        /// <summary>
        /// Starts from a fresh model built only from the definition, and is the only overload that
        /// also rebuilds the preset combo.
        /// </summary>
        internal void showConfig(LMControlV3.shared.SQ_Definition def, ModuleInterface mi) {
            this.def = def;
            model = new LMControlV3.shared.SQ_DataModel_v1(def);
            modInterface = mi;
            showModel();
            fillPresetList();
        }

        private void fillPresetList() {
            String[] list = LMControlV3.shared.SQ_Presets.getInstance().getPresetList();
            cmbPresets.Items.Clear();
            for (int i = 0; i < list.Length; i++) {
                cmbPresets.Items.Add(list[i]);
            }
            cmbPresets.SelectedIndex = LMControlV3.shared.SQ_Presets.getInstance().currentPresetIx();
        }

        /// <summary>
        /// Rebuilds the model from bytes previously read from the module; the preset combo is left
        /// as it was.
        /// </summary>
        public void showConfig(byte[] raw, LMControlV3.shared.SQ_Definition def, ModuleInterface mi) {
            this.def = def;
            model = new LMControlV3.shared.SQ_DataModel_v1(def, raw);
            modInterface = mi;
            showModel();
        }

        /// <summary>
        /// Returns the model's serialized form, including every edit made through the controls so
        /// far.
        /// </summary>
        public byte[] giveConfig() {
            return model.getRaw();
        }

        /// <summary>
        /// Order matters: fillModelContent selects an index in cmbSeqCount, which must already hold
        /// def.maxSequences() entries from createContentFromDef.
        /// </summary>
        private void showModel() {

            createContentFromDef();
            showHideElements();
            fillModelContent();
        }

        /// <summary>
        /// numDelay accepts only 0 to 30, as set in the designer, so a model delay outside that
        /// range makes NumericUpDown throw.
        /// </summary>
        private void fillModelContent() {
            numDelay.Value = model.delay;
            // Index is count minus one, so sequenceCount 3 selects "3" at index 2; the change
            // fires cmbSeqCount_SelectedIndexChanged, which rebuilds the sequence and No-RX lists.
            cmbSeqCount.SelectedIndex = model.sequenceCount - 1;
            // Checking one radio button unchecks its partner, and both CheckedChanged handlers
            // write the same value back into the model.
            if (model.start_lastservo) {
                rdoStartLast.Checked = true;
            } else {
                rdoStartIdle.Checked = true;
            }
            if (model.start_begin) {
                rdoBegin.Checked = true;
            } else {
                rdoLastLine.Checked = true;
            }
        }

        private void showHideElements() {
        }

        /// <summary>
        /// Entry i reads i+1, so a selected index always maps to a count one higher.
        /// </summary>
        private void fillSeqCountList() {
            cmbSeqCount.Items.Clear();
            for (int i = 0; i < def.maxSequences() ; i++) {
                cmbSeqCount.Items.Add(Convert.ToString(i + 1));
            }
        }

        private void createContentFromDef() {
            fillSeqCountList();
            // Only the upper bound comes from the definition; the lower bound stays at the
            // NumericUpDown default.
            numPulse.Maximum = def.maxRX();
            createAddCommandList();
        }

        /// <summary>
        /// Name 0 is skipped, so list row p stands for command id p+1; createSelectedCommand
        /// reverses this with ix++. Selecting row 0 needs at least two names, or the SelectedIndex
        /// assignment throws.
        /// </summary>
        private void createAddCommandList() {
            lstCommands.Items.Clear();
            for (int i = 1; i < shared.ServoCMD.commandNames.Length; i++) {
                lstCommands.Items.Add(LMControlV3.shared.ServoCMD.commandNames[i]);
            }
            lstCommands.SelectedIndex = 0;
        }

       

        public byte[] getConfig() {
            return null;
        }

        /// <summary>
        /// Adds 65, the ASCII code of 'A', so 0 gives "A" and 1 gives "B".
        /// </summary>
        private string servoNr(int nr) {
            nr += 65;
            char c = (char)nr;
            return Convert.ToString(c);
        }

        private void cmbSeqCount_SelectedIndexChanged(object sender, EventArgs e) {
            model.sequenceCount = cmbSeqCount.SelectedIndex + 1;
            fillCurrentSeqList();
            fillNoRXList();
        }

        /// <summary>
        /// Lists "1" to sequenceCount, then "-HOLD-" at index sequenceCount. A noRXSeq below the
        /// count selects that sequence; any other value selects HOLD. For example, with count 3 and
        /// noRXSeq 0xFF, index 3 is chosen. The selection fires cmbNoRX_SelectedIndexChanged, which
        /// writes the value back into the model as 0xFF.
        /// </summary>
        private void fillNoRXList() {
            cmbNoRX.Items.Clear();
            for (int i = 0; i < model.sequenceCount; i++) {
                cmbNoRX.Items.Add(Convert.ToString(i + 1));
            }
            cmbNoRX.Items.Add("-HOLD-");
            if (model.noRXSeq < model.sequenceCount) {
                cmbNoRX.SelectedIndex = model.noRXSeq;
            } else {
                cmbNoRX.SelectedIndex = model.sequenceCount;
            }
        }

        /// <summary>
        /// Keeps the previous selection while it still exists; otherwise it picks the last
        /// sequence. For example, index 4 after the count drops to 3 becomes index 2, and the
        /// initial -1 also lands on the last entry.
        /// </summary>
        private void fillCurrentSeqList() {
            int ix = cmbCurrentSeq.SelectedIndex;
            cmbCurrentSeq.Items.Clear();
            for (int i = 0; i < model.sequenceCount; i++) {
                cmbCurrentSeq.Items.Add("Sequence " + (i + 1));
            }
            if (ix < cmbCurrentSeq.Items.Count && ix >= 0) {
                cmbCurrentSeq.SelectedIndex = ix;
            } else {
                cmbCurrentSeq.SelectedIndex = cmbCurrentSeq.Items.Count - 1;
            }
        }

        /// <summary>
        /// Returns -1 with no selection. fillProgramList and saveRXPulse check for it; the other
        /// callers expect a sequence to be selected.
        /// </summary>
        private int getCurrentSeqIndex() {
            int ix = cmbCurrentSeq.SelectedIndex;
            return ix;
        }

        private void cmbCurrentSeq_SelectedIndexChanged(object sender, EventArgs e) {
            fillProgramList();
            showRXPulse();
        }

        /// <summary>
        /// A pulse inside minRX..maxRX is shown and editable; anything else, such as the 0xFFFF
        /// stored by chkNoRX, marks the sequence as not selectable by RX pulse. Setting these
        /// controls fires their own handlers, which write the same state back or call this method
        /// once more.
        /// </summary>
        private void showRXPulse() {
            int ix = getCurrentSeqIndex();
            int p = model.sequences[ix].pulse;
            if (p >= def.minRX() && p <= def.maxRX()) {
                numPulse.Value = p;
                numPulse.Enabled = true;
                chkNoRX.Checked = false;
            } else {
                numPulse.Enabled = false;
                chkNoRX.Checked = true;
            }
        }

        /// <summary>
        /// Rows are numbered from 1, and each row takes its text and background colour from its
        /// ServoCMD.
        /// </summary>
        private void fillProgramList() {
            lstProgram.Items.Clear();
            int ix = getCurrentSeqIndex();
            if (ix < 0) {
                return;
            }
            for (int i = 0; i < model.sequences[ix].commands.Count(); i++) {
                LMControlV3.shared.ServoCMD cmd = model.sequences[ix].commands[i];
                ListViewItem itm = new ListViewItem(Convert.ToString(i + 1));
                itm.SubItems.Add(cmd.text());
                itm.BackColor = cmd.color();
                lstProgram.Items.Add(itm);
            }
        }

        /// <summary>
        /// A reply needs at least three bytes; bytes 1 and 2 are combined by Utils.bytesToWord into
        /// the pulse, and byte 0 is not inspected. A shorter reply raises ModuleException("No
        /// Answer").
        /// </summary>
        internal static int getPulseFromModule(ModuleInterface modInterface) {
            byte[] recv = modInterface.executeCommand(cmd_getPulse);
            if (recv.Length < 3) {
                throw new ModuleException("No Answer");
            }
            int rx = LMControlV3.utils.Utils.bytesToWord(recv[1], recv[2]);
            return rx;
        }

        /// <summary>
        /// An out-of-range reading only shows a message; a valid one goes into numPulse, whose
        /// ValueChanged handler stores it in the current sequence unless chkNoRX is checked.
        /// </summary>
        private void cmdReadPulse_Click(object sender, EventArgs e) {
            try {
                int num = getPulseFromModule(modInterface);
                if (num < def.minRX() || num > def.maxRX()) {
                    MessageBox.Show("No RX Pulse present");
                    return;
                }
                numPulse.Value = num;
            } catch (ModuleException ex) {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// lstProgram has MultiSelect off, so at most one index exists; -1 means no row is
        /// selected.
        /// </summary>
        private int getSelectedCommandIndex() {
            if (lstProgram.SelectedIndices.Count < 1) {
                return -1;
            }
            int ix = lstProgram.SelectedIndices[0];
            return ix;
        }

        /// <summary>
        /// Returns the model's command object for the selected row, or null when no row is
        /// selected.
        /// </summary>
        private LMControlV3.shared.ServoCMD getSelectedCommand() {
            int ix = getSelectedCommandIndex();
            if (ix < 0) {
                return null;
            }
            LMControlV3.shared.ServoCMD cmd = model.sequences[getCurrentSeqIndex()].commands[ix];
            return cmd;
        }

        /// <summary>
        /// Keeps Edit and Delete enabled only while a program row is selected.
        /// </summary>
        private void lstProgram_SelectedIndexChanged(object sender, EventArgs e) {
            int ix = getSelectedCommandIndex();
            if (ix < 0) {
                cmdEditCommand.Enabled = false;
                cmdDeleteCommand.Enabled = false;
                return;
            }
            cmdEditCommand.Enabled = true;
            cmdDeleteCommand.Enabled = true;
        }

        
        

        /// <summary>
        /// Commands without parameters open no dialog. The list is redrawn whatever the dialog
        /// returns, so any change SQ_Command made to cmd is shown.
        /// </summary>
        private void editCommand() {
           
            LMControlV3.shared.ServoCMD cmd = getSelectedCommand();
            if (cmd == null) {
                return;
            }
            if (!cmd.hasParameters()) {
                return;
            }
            SQ_Command showConfig = new SQ_Command(cmd, def, modInterface);
            showConfig.StartPosition = FormStartPosition.CenterParent;
            showConfig.ShowDialog(this);
            fillProgramList();
        }
        

        private void cmdEditCommand_Click(object sender, EventArgs e) {
            editCommand();
        }

        /// <summary>
        /// After removal, selection goes to the same index, which is now the following command;
        /// deleting the last row leaves nothing selected.
        /// </summary>
        private void cmdDeleteCommand_Click(object sender, EventArgs e) {
            int ix = getSelectedCommandIndex();
            if (ix < 0) {
                return;
            }
            DialogResult res = MessageBox.Show(this, "Delete Command?", "Delete Command", MessageBoxButtons.YesNo);
            if (res != DialogResult.Yes) {
                return;
            }
            getCurrentSequence().commands.RemoveAt(ix);
            fillProgramList();
            if (ix < lstProgram.Items.Count) {
                lstProgram.Items[ix].Selected = true;
            }
        }

        private void lstProgram_dblClick(object sender, EventArgs e) {
            editCommand();
        }



        /// <summary>
        /// Builds packet 141 whose single content byte is the current sequence index, checksummed
        /// by the module's own generator. The first reply byte must be 6, the ASCII ACK code.
        /// Failures are reported through showErrorOnGUI rather than a message box.
        /// </summary>
        private void cmdRunNow_Click(object sender, EventArgs e) {
            int ix = getCurrentSeqIndex();
            byte[] content = new byte[] {
                (byte)ix,
                };

            byte[] pck = LMControlV3.utils.Packets.buildPacket(
                141,
                    content, modInterface.getModule().getChecksumGen());
            try {
                byte[] recv = modInterface.sendReceiveDirect(pck, 100);
                if (recv.Length < 1) {
                    throw new ModuleException("No Response");
                }
                if (recv[0] != 6) {
                    throw new ModuleException("No ACK");
                }
            } catch (ModuleException ex) {
                modInterface.showErrorOnGUI(ex.Message);
            }
        }

        private void numDelay_ValueChanged(object sender, EventArgs e) {
            // Fits in a byte because numDelay is capped at 30.
            model.delay = (byte)numDelay.Value;
        }

        private void numPulse_ValueChanged(object sender, EventArgs e) {
            Console.WriteLine("RX Value Changed");
            saveRXPulse();
        }

        /// <summary>
        /// Skipped while chkNoRX is checked, so the 0xFFFF no-RX marker is not overwritten by the
        /// field's value.
        /// </summary>
        private void saveRXPulse() {
            if (chkNoRX.Checked) {
                return;
            }
            int ix = getCurrentSeqIndex();
            if (ix < 0) {
                return;
            }
            model.sequences[ix].pulse = (UInt16)numPulse.Value;
        }

        private void grpSequence_Enter(object sender, EventArgs e) {

        }

        private void lstCommands_SelectedIndexChanged(object sender, EventArgs e) {

        }

        /// <summary>
        /// Maps the list row to a command id, so row 1 creates command 2. Commands with parameters
        /// must be confirmed with OK in SQ_Command; any other result returns null and nothing is
        /// added.
        /// </summary>
        private LMControlV3.shared.ServoCMD createSelectedCommand() {
            int ix = lstCommands.SelectedIndex;
            if (ix < 0) {
                return null;
            }
            ix++;
            LMControlV3.shared.ServoCMD newCmd = LMControlV3.shared.ServoCMD.createCommand(ix);
            if (newCmd.hasParameters()) {
                SQ_Command showConfig = new SQ_Command(newCmd, def, modInterface);
                showConfig.StartPosition = FormStartPosition.CenterParent;
                DialogResult res = showConfig.ShowDialog(this);
                if (res != DialogResult.OK) {
                    return null;
                }
            }
            return newCmd;
        }

        /// <summary>
        /// Indexes model.sequences directly, so a sequence must be selected.
        /// </summary>
        private LMControlV3.shared.ServoSequence getCurrentSequence() {
            return model.sequences[getCurrentSeqIndex()];
        }

        /// <summary>
        /// The limit is checked before createSelectedCommand, so the user is not asked for
        /// parameters when the sequence is already full. The new command goes to the end.
        /// </summary>
        private void addSelectedCommand() {
            LMControlV3.shared.ServoSequence seq = getCurrentSequence();
            if (seq.commands.Count >= def.maxCommandsPerSequence()) {
                MessageBox.Show("No more commands possible. Max is " + def.maxCommandsPerSequence());
                return;
            }
            LMControlV3.shared.ServoCMD newCmd = createSelectedCommand();
            if (newCmd == null) {
                return;
            }
            seq.commands.Add(newCmd);
            fillProgramList();
        }

        private void lstCommands_dblClick(object sender, EventArgs e) {
            addSelectedCommand();
        }

        private void cmdAddCommand_Click(object sender, EventArgs e) {
            addSelectedCommand();
        }

        private void cmdInsertBefore_Click(object sender, EventArgs e) {
            insertSelectedCommand(0);
        }

        private void cmdInsertAfter_Click(object sender, EventArgs e) {
            insertSelectedCommand(1);
        }

        /// <summary>
        /// Needs a selected row. With row 2 selected, offset 1 inserts at index 3 and offset 0 at
        /// index 2. The selection is not restored after the redraw.
        /// </summary>
        private void insertSelectedCommand(int offset) {
            int ix = getSelectedCommandIndex();
            if (ix < 0) {
                return;
            }
            LMControlV3.shared.ServoSequence seq = getCurrentSequence();
            if (seq.commands.Count >= def.maxCommandsPerSequence()) {
                MessageBox.Show("No more commands possible. Max is " + def.maxCommandsPerSequence());
                return;
            }
            LMControlV3.shared.ServoCMD newCmd = createSelectedCommand();
            if (newCmd == null) {
                return;
            }
            // Offset 0 puts the new command before the selected one, offset 1 after it.
            seq.commands.Insert(ix + offset, newCmd);
            fillProgramList();
        }

        /// <summary>
        /// ix &lt; 1 covers both no selection and the top row. After the swap, the moved row is
        /// reselected so repeated clicks keep moving the same command.
        /// </summary>
        private void cmdMoveUp_Click(object sender, EventArgs e) {
            int ix = getSelectedCommandIndex();
            if (ix < 1) {
                return;
            }
            LMControlV3.shared.ServoSequence seq = getCurrentSequence();
            LMControlV3.shared.ServoCMD cmd = seq.commands[ix - 1];
            seq.commands[ix - 1] = seq.commands[ix];
            seq.commands[ix] = cmd;
            fillProgramList();
            lstProgram.SelectedIndices.Clear();
            lstProgram.SelectedIndices.Add(ix - 1);
        }

        /// <summary>
        /// CheckedChanged also fires when the button is unchecked, so only the newly checked button
        /// writes the flag.
        /// </summary>
        private void rdoStartLast_CheckedChanged(object sender, EventArgs e) {
            if (rdoStartLast.Checked) {
                model.start_lastservo = true;
            }
            
        }

        private void rdoStartIdle_CheckedChanged(object sender, EventArgs e) {
            if (rdoStartIdle.Checked) {
                model.start_lastservo = false;
            }
        }

        /// <summary>
        /// Index sequenceCount is the "-HOLD-" entry and is stored as 0xFF; fillNoRXList maps any
        /// value at or above the count back to HOLD.
        /// </summary>
        private void cmbNoRX_SelectedIndexChanged(object sender, EventArgs e) {
            Byte nr=(Byte)cmbNoRX.SelectedIndex;
            if (nr >= model.sequenceCount) {
                nr = 0xFF;
            }
            model.noRXSeq = nr;
        }

        private void rdoBegin_CheckedChanged(object sender, EventArgs e) {
            if (rdoBegin.Checked) {
                model.start_begin = true;
            }
        }

        private void rdoLastLine_CheckedChanged(object sender, EventArgs e) {
            if (rdoLastLine.Checked) {
                model.start_begin = false;
            }
        }

        /// <summary>
        /// Persists the presets loaded in the constructor, including any added, cleared or deleted
        /// in this form.
        /// </summary>
        private void SQ_Gui_FormClosed(object sender, FormClosedEventArgs e) {
            shared.SQ_Presets.save();
        }

        /// <summary>
        /// Preset 0 can only be cleared and the others deleted, so the button label follows the
        /// selection; with no selection the label is left alone.
        /// </summary>
        private void setProfileDeleteButton() {
            int ix = cmbPresets.SelectedIndex;
            if (ix < 0) {
                return;
            }
            if (ix == 0) {
                cmdDeleteProfile.Text = "Clear";
            } else {
                cmdDeleteProfile.Text = "Delete";
            }
        }

        /// <summary>
        /// Switches the active preset in SQ_Presets, then redraws the program list so command texts
        /// are read again.
        /// </summary>
        private void cmbProfiles_SelectedIndexChanged(object sender, EventArgs e) {
            int ix = cmbPresets.SelectedIndex;
            if (ix < 0) {
                return;
            }
            LMControlV3.shared.SQ_Presets.getInstance().selectPreset(ix);
            fillProgramList();
            setProfileDeleteButton();
        }

        /// <summary>
        /// Cancel returns null and an empty name is ignored; in both cases nothing changes. After
        /// creation the last combo entry is selected, which fires cmbProfiles_SelectedIndexChanged
        /// and activates that preset.
        /// </summary>
        private void cmdAddProfile_Click(object sender, EventArgs e) {
            String name=InputBox.show("Name for new preset:", "", "Create new preset", this);
            if (name == null) {
                return;
            }
            if (name.Length > 0) {
                LMControlV3.shared.SQ_Presets.getInstance().createPreset(name);
            } else {
                return;
            }
            fillPresetList();
            cmbPresets.SelectedIndex = cmbPresets.Items.Count - 1;
            fillProgramList();
        }

        /// <summary>
        /// Index 0 is cleared through clearAll and stays in the list; any other preset is deleted,
        /// the combo is rebuilt, and the selection is taken from SQ_Presets.currentPresetIx().
        /// </summary>
        private void cmdDeleteProfile_Click(object sender, EventArgs e) {
            int ix = cmbPresets.SelectedIndex;
            if (ix < 0) {
                return;
            }
            if (ix == 0) {
                DialogResult res1 = MessageBox.Show(this, "Clear all names and positions in this profile?", "Clear Profile", MessageBoxButtons.YesNo);
                if (res1 != DialogResult.Yes) {
                    return;
                }
                LMControlV3.shared.SQ_Presets.getInstance().clearAll();
            } else {
                DialogResult res = MessageBox.Show(this, "Delete Profile?", "Delete Profile", MessageBoxButtons.YesNo);
                if (res != DialogResult.Yes) {
                    return;
                }
                LMControlV3.shared.SQ_Presets.getInstance().deletePreset(ix);
                fillPresetList();
                cmbPresets.SelectedIndex = LMControlV3.shared.SQ_Presets.getInstance().currentPresetIx();
            }
            fillProgramList();
        }

        /// <summary>
        /// Sends SQ1.cmd_emg at once, with no confirmation and no exception handling here.
        /// </summary>
        private void cmdEmgStop_Click(object sender, EventArgs e) {
            modInterface.executeStandaloneCommand(LMControlV3.modules.SQ1.cmd_emg);
        }

        /// <summary>
        /// Mirrors cmdMoveUp_Click: no selection or the last row does nothing; otherwise the row
        /// swaps with the next one and stays selected.
        /// </summary>
        private void cmdMoveDown_Click(object sender, EventArgs e) {
            int ix = getSelectedCommandIndex();
            if (ix < 0) {
                return;
            }
            LMControlV3.shared.ServoSequence seq = getCurrentSequence();
            if (ix >= (seq.commands.Count - 1)) {
                return;
            }
            LMControlV3.shared.ServoCMD cmd = seq.commands[ix + 1];
            seq.commands[ix + 1] = seq.commands[ix];
            seq.commands[ix] = cmd;
            fillProgramList();
            lstProgram.SelectedIndices.Clear();
            lstProgram.SelectedIndices.Add(ix + 1);
        }

        /// <summary>
        /// Both bounds are inclusive, matching the check in showRXPulse.
        /// </summary>
        private bool rxPulseValid(int pulse) {
            return pulse >= def.minRX() && pulse <= def.maxRX();
        }

        /// <summary>
        /// Checking stores 0xFFFF, which showRXPulse reads as "no RX". Unchecking replaces an
        /// invalid pulse with the midpoint of the range; for example, minRX 900 and maxRX 2100
        /// would give 1500.
        /// </summary>
        private void chkNoRX_CheckedChanged(object sender, EventArgs e) {
            if (chkNoRX.Checked) {
                getCurrentSequence().pulse = 0xFFFF;
            } else {
                int p = getCurrentSequence().pulse;
                if (!rxPulseValid(p)) {
                    getCurrentSequence().pulse = (ushort)((def.minRX() + def.maxRX()) / 2);
                }
            }
            showRXPulse();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            // Only the designer's component container is released here; the model and preset state
            // are left untouched.
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            System.Windows.Forms.ListViewItem listViewItem1 = new System.Windows.Forms.ListViewItem(new string[] {
            "1",
            "MOVE S1",
            "POS: 1000µS"}, -1);
            this.grpSequence = new System.Windows.Forms.GroupBox();
            this.chkNoRX = new System.Windows.Forms.CheckBox();
            this.cmdInsertAfter = new System.Windows.Forms.Button();
            this.cmdInsertBefore = new System.Windows.Forms.Button();
            this.cmdAddCommand = new System.Windows.Forms.Button();
            this.lstCommands = new System.Windows.Forms.ListBox();
            this.label1 = new System.Windows.Forms.Label();
            this.cmdRunNow = new System.Windows.Forms.Button();
            this.label7 = new System.Windows.Forms.Label();
            this.cmbCurrentSeq = new System.Windows.Forms.ComboBox();
            this.cmdMoveDown = new System.Windows.Forms.Button();
            this.cmdMoveUp = new System.Windows.Forms.Button();
            this.cmdEditCommand = new System.Windows.Forms.Button();
            this.cmdDeleteCommand = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.cmdReadPulse = new System.Windows.Forms.Button();
            this.numPulse = new System.Windows.Forms.NumericUpDown();
            this.label2 = new System.Windows.Forms.Label();
            this.lstProgram = new System.Windows.Forms.ListView();
            this.columnHeader1 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader2 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label5 = new System.Windows.Forms.Label();
            this.numDelay = new System.Windows.Forms.NumericUpDown();
            this.label6 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.cmbSeqCount = new System.Windows.Forms.ComboBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.rdoStartIdle = new System.Windows.Forms.RadioButton();
            this.rdoStartLast = new System.Windows.Forms.RadioButton();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.cmbNoRX = new System.Windows.Forms.ComboBox();
            this.grpProfile = new System.Windows.Forms.GroupBox();
            this.cmdDeleteProfile = new System.Windows.Forms.Button();
            this.cmdAddProfile = new System.Windows.Forms.Button();
            this.cmbPresets = new System.Windows.Forms.ComboBox();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.rdoLastLine = new System.Windows.Forms.RadioButton();
            this.rdoBegin = new System.Windows.Forms.RadioButton();
            this.cmdEmgStop = new System.Windows.Forms.Button();
            this.grpSequence.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numPulse)).BeginInit();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numDelay)).BeginInit();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.grpProfile.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpSequence
            // 
            this.grpSequence.Controls.Add(this.chkNoRX);
            this.grpSequence.Controls.Add(this.cmdInsertAfter);
            this.grpSequence.Controls.Add(this.cmdInsertBefore);
            this.grpSequence.Controls.Add(this.cmdAddCommand);
            this.grpSequence.Controls.Add(this.lstCommands);
            this.grpSequence.Controls.Add(this.label1);
            this.grpSequence.Controls.Add(this.cmdRunNow);
            this.grpSequence.Controls.Add(this.label7);
            this.grpSequence.Controls.Add(this.cmbCurrentSeq);
            this.grpSequence.Controls.Add(this.cmdMoveDown);
            this.grpSequence.Controls.Add(this.cmdMoveUp);
            this.grpSequence.Controls.Add(this.cmdEditCommand);
            this.grpSequence.Controls.Add(this.cmdDeleteCommand);
            this.grpSequence.Controls.Add(this.label3);
            this.grpSequence.Controls.Add(this.cmdReadPulse);
            this.grpSequence.Controls.Add(this.numPulse);
            this.grpSequence.Controls.Add(this.label2);
            this.grpSequence.Controls.Add(this.lstProgram);
            this.grpSequence.Location = new System.Drawing.Point(165, 12);
            this.grpSequence.Name = "grpSequence";
            this.grpSequence.Size = new System.Drawing.Size(611, 420);
            this.grpSequence.TabIndex = 1;
            this.grpSequence.TabStop = false;
            this.grpSequence.Text = "Sequence";
            this.grpSequence.Enter += new System.EventHandler(this.grpSequence_Enter);
            // 
            // chkNoRX
            // 
            this.chkNoRX.Location = new System.Drawing.Point(14, 103);
            this.chkNoRX.Name = "chkNoRX";
            this.chkNoRX.Size = new System.Drawing.Size(116, 42);
            this.chkNoRX.TabIndex = 22;
            this.chkNoRX.Text = "Not selectable by RX Pulse";
            this.chkNoRX.UseVisualStyleBackColor = true;
            this.chkNoRX.CheckedChanged += new System.EventHandler(this.chkNoRX_CheckedChanged);
            // 
            // cmdInsertAfter
            // 
            this.cmdInsertAfter.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmdInsertAfter.Location = new System.Drawing.Point(14, 389);
            this.cmdInsertAfter.Name = "cmdInsertAfter";
            this.cmdInsertAfter.Size = new System.Drawing.Size(74, 19);
            this.cmdInsertAfter.TabIndex = 21;
            this.cmdInsertAfter.Text = "Insert after";
            this.cmdInsertAfter.UseVisualStyleBackColor = true;
            this.cmdInsertAfter.Click += new System.EventHandler(this.cmdInsertAfter_Click);
            // 
            // cmdInsertBefore
            // 
            this.cmdInsertBefore.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmdInsertBefore.Location = new System.Drawing.Point(14, 362);
            this.cmdInsertBefore.Name = "cmdInsertBefore";
            this.cmdInsertBefore.Size = new System.Drawing.Size(74, 21);
            this.cmdInsertBefore.TabIndex = 20;
            this.cmdInsertBefore.Text = "Insert before";
            this.cmdInsertBefore.UseVisualStyleBackColor = true;
            this.cmdInsertBefore.Click += new System.EventHandler(this.cmdInsertBefore_Click);
            // 
            // cmdAddCommand
            // 
            this.cmdAddCommand.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmdAddCommand.Location = new System.Drawing.Point(14, 335);
            this.cmdAddCommand.Name = "cmdAddCommand";
            this.cmdAddCommand.Size = new System.Drawing.Size(51, 21);
            this.cmdAddCommand.TabIndex = 19;
            this.cmdAddCommand.Text = "Add";
            this.cmdAddCommand.UseVisualStyleBackColor = true;
            this.cmdAddCommand.Click += new System.EventHandler(this.cmdAddCommand_Click);
            // 
            // lstCommands
            // 
            this.lstCommands.FormattingEnabled = true;
            this.lstCommands.Location = new System.Drawing.Point(10, 200);
            this.lstCommands.Name = "lstCommands";
            this.lstCommands.Size = new System.Drawing.Size(120, 134);
            this.lstCommands.TabIndex = 18;
            this.lstCommands.SelectedIndexChanged += new System.EventHandler(this.lstCommands_SelectedIndexChanged);
            this.lstCommands.DoubleClick += new System.EventHandler(this.lstCommands_dblClick);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(142, 27);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(93, 13);
            this.label1.TabIndex = 10;
            this.label1.Text = "Current Sequence";
            // 
            // cmdRunNow
            // 
            this.cmdRunNow.Location = new System.Drawing.Point(411, 22);
            this.cmdRunNow.Name = "cmdRunNow";
            this.cmdRunNow.Size = new System.Drawing.Size(78, 23);
            this.cmdRunNow.TabIndex = 16;
            this.cmdRunNow.Text = "Run Now";
            this.cmdRunNow.UseVisualStyleBackColor = true;
            this.cmdRunNow.Click += new System.EventHandler(this.cmdRunNow_Click);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(7, 184);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(62, 13);
            this.label7.TabIndex = 17;
            this.label7.Text = "Commands:";
            // 
            // cmbCurrentSeq
            // 
            this.cmbCurrentSeq.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbCurrentSeq.FormattingEnabled = true;
            this.cmbCurrentSeq.Items.AddRange(new object[] {
            "Strobe",
            "ACL",
            "Tri-Strobe",
            "Slow Blink"});
            this.cmbCurrentSeq.Location = new System.Drawing.Point(241, 24);
            this.cmbCurrentSeq.Name = "cmbCurrentSeq";
            this.cmbCurrentSeq.Size = new System.Drawing.Size(135, 21);
            this.cmbCurrentSeq.TabIndex = 9;
            this.cmbCurrentSeq.SelectedIndexChanged += new System.EventHandler(this.cmbCurrentSeq_SelectedIndexChanged);
            // 
            // cmdMoveDown
            // 
            this.cmdMoveDown.Location = new System.Drawing.Point(547, 182);
            this.cmdMoveDown.Name = "cmdMoveDown";
            this.cmdMoveDown.Size = new System.Drawing.Size(49, 23);
            this.cmdMoveDown.TabIndex = 15;
            this.cmdMoveDown.Text = "Down";
            this.cmdMoveDown.UseVisualStyleBackColor = true;
            this.cmdMoveDown.Click += new System.EventHandler(this.cmdMoveDown_Click);
            // 
            // cmdMoveUp
            // 
            this.cmdMoveUp.Location = new System.Drawing.Point(547, 139);
            this.cmdMoveUp.Name = "cmdMoveUp";
            this.cmdMoveUp.Size = new System.Drawing.Size(49, 23);
            this.cmdMoveUp.TabIndex = 14;
            this.cmdMoveUp.Text = "Up";
            this.cmdMoveUp.UseVisualStyleBackColor = true;
            this.cmdMoveUp.Click += new System.EventHandler(this.cmdMoveUp_Click);
            // 
            // cmdEditCommand
            // 
            this.cmdEditCommand.Enabled = false;
            this.cmdEditCommand.Location = new System.Drawing.Point(547, 354);
            this.cmdEditCommand.Name = "cmdEditCommand";
            this.cmdEditCommand.Size = new System.Drawing.Size(49, 23);
            this.cmdEditCommand.TabIndex = 13;
            this.cmdEditCommand.Text = "Edit Parameter";
            this.cmdEditCommand.UseVisualStyleBackColor = true;
            this.cmdEditCommand.Click += new System.EventHandler(this.cmdEditCommand_Click);
            // 
            // cmdDeleteCommand
            // 
            this.cmdDeleteCommand.Enabled = false;
            this.cmdDeleteCommand.Location = new System.Drawing.Point(547, 383);
            this.cmdDeleteCommand.Name = "cmdDeleteCommand";
            this.cmdDeleteCommand.Size = new System.Drawing.Size(49, 23);
            this.cmdDeleteCommand.TabIndex = 12;
            this.cmdDeleteCommand.Text = "Delete Command";
            this.cmdDeleteCommand.UseVisualStyleBackColor = true;
            this.cmdDeleteCommand.Click += new System.EventHandler(this.cmdDeleteCommand_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(94, 52);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(20, 13);
            this.label3.TabIndex = 5;
            this.label3.Text = "µS";
            // 
            // cmdReadPulse
            // 
            this.cmdReadPulse.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmdReadPulse.Location = new System.Drawing.Point(10, 76);
            this.cmdReadPulse.Name = "cmdReadPulse";
            this.cmdReadPulse.Size = new System.Drawing.Size(78, 21);
            this.cmdReadPulse.TabIndex = 4;
            this.cmdReadPulse.Text = "Take Current";
            this.cmdReadPulse.UseVisualStyleBackColor = true;
            this.cmdReadPulse.Click += new System.EventHandler(this.cmdReadPulse_Click);
            // 
            // numPulse
            // 
            this.numPulse.Location = new System.Drawing.Point(10, 50);
            this.numPulse.Name = "numPulse";
            this.numPulse.Size = new System.Drawing.Size(78, 20);
            this.numPulse.TabIndex = 3;
            this.numPulse.ValueChanged += new System.EventHandler(this.numPulse_ValueChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(7, 34);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(54, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "RX-Pulse:";
            // 
            // lstProgram
            // 
            this.lstProgram.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2});
            this.lstProgram.FullRowSelect = true;
            this.lstProgram.GridLines = true;
            this.lstProgram.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.lstProgram.HideSelection = false;
            this.lstProgram.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
            listViewItem1});
            this.lstProgram.Location = new System.Drawing.Point(145, 58);
            this.lstProgram.MultiSelect = false;
            this.lstProgram.Name = "lstProgram";
            this.lstProgram.Size = new System.Drawing.Size(386, 350);
            this.lstProgram.TabIndex = 1;
            this.lstProgram.UseCompatibleStateImageBehavior = false;
            this.lstProgram.View = System.Windows.Forms.View.Details;
            this.lstProgram.SelectedIndexChanged += new System.EventHandler(this.lstProgram_SelectedIndexChanged);
            this.lstProgram.DoubleClick += new System.EventHandler(this.lstProgram_dblClick);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Nr.";
            this.columnHeader1.Width = 50;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Command";
            this.columnHeader2.Width = 300;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.numDelay);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.cmbSeqCount);
            this.groupBox1.Location = new System.Drawing.Point(12, 99);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(147, 124);
            this.groupBox1.TabIndex = 13;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Global Settings";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(93, 42);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(12, 13);
            this.label5.TabIndex = 17;
            this.label5.Text = "s";
            // 
            // numDelay
            // 
            this.numDelay.Location = new System.Drawing.Point(9, 40);
            this.numDelay.Maximum = new decimal(new int[] {
            30,
            0,
            0,
            0});
            this.numDelay.Name = "numDelay";
            this.numDelay.Size = new System.Drawing.Size(78, 20);
            this.numDelay.TabIndex = 16;
            this.numDelay.ValueChanged += new System.EventHandler(this.numDelay_ValueChanged);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(6, 24);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(74, 13);
            this.label6.TabIndex = 15;
            this.label6.Text = "Startup Delay:";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(6, 72);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(90, 13);
            this.label4.TabIndex = 14;
            this.label4.Text = "Sequence Count:";
            // 
            // cmbSeqCount
            // 
            this.cmbSeqCount.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSeqCount.FormattingEnabled = true;
            this.cmbSeqCount.Items.AddRange(new object[] {
            "Strobe",
            "ACL",
            "Tri-Strobe",
            "Slow Blink"});
            this.cmbSeqCount.Location = new System.Drawing.Point(9, 88);
            this.cmbSeqCount.Name = "cmbSeqCount";
            this.cmbSeqCount.Size = new System.Drawing.Size(82, 21);
            this.cmbSeqCount.TabIndex = 13;
            this.cmbSeqCount.SelectedIndexChanged += new System.EventHandler(this.cmbSeqCount_SelectedIndexChanged);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.rdoStartIdle);
            this.groupBox2.Controls.Add(this.rdoStartLast);
            this.groupBox2.Location = new System.Drawing.Point(12, 229);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(147, 70);
            this.groupBox2.TabIndex = 17;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Startup Servos";
            // 
            // rdoStartIdle
            // 
            this.rdoStartIdle.AutoSize = true;
            this.rdoStartIdle.Location = new System.Drawing.Point(6, 19);
            this.rdoStartIdle.Name = "rdoStartIdle";
            this.rdoStartIdle.Size = new System.Drawing.Size(73, 17);
            this.rdoStartIdle.TabIndex = 1;
            this.rdoStartIdle.Text = "Servos off";
            this.rdoStartIdle.UseVisualStyleBackColor = true;
            this.rdoStartIdle.CheckedChanged += new System.EventHandler(this.rdoStartIdle_CheckedChanged);
            // 
            // rdoStartLast
            // 
            this.rdoStartLast.AutoSize = true;
            this.rdoStartLast.Location = new System.Drawing.Point(6, 42);
            this.rdoStartLast.Name = "rdoStartLast";
            this.rdoStartLast.Size = new System.Drawing.Size(85, 17);
            this.rdoStartLast.TabIndex = 0;
            this.rdoStartLast.Text = "Last Position";
            this.rdoStartLast.UseVisualStyleBackColor = true;
            this.rdoStartLast.CheckedChanged += new System.EventHandler(this.rdoStartLast_CheckedChanged);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.cmbNoRX);
            this.groupBox3.Location = new System.Drawing.Point(12, 381);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(147, 52);
            this.groupBox3.TabIndex = 18;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "No-RX Sequence";
            // 
            // cmbNoRX
            // 
            this.cmbNoRX.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbNoRX.FormattingEnabled = true;
            this.cmbNoRX.Items.AddRange(new object[] {
            "Strobe",
            "ACL",
            "Tri-Strobe",
            "Slow Blink"});
            this.cmbNoRX.Location = new System.Drawing.Point(6, 19);
            this.cmbNoRX.Name = "cmbNoRX";
            this.cmbNoRX.Size = new System.Drawing.Size(90, 21);
            this.cmbNoRX.TabIndex = 14;
            this.cmbNoRX.SelectedIndexChanged += new System.EventHandler(this.cmbNoRX_SelectedIndexChanged);
            // 
            // grpProfile
            // 
            this.grpProfile.Controls.Add(this.cmdDeleteProfile);
            this.grpProfile.Controls.Add(this.cmdAddProfile);
            this.grpProfile.Controls.Add(this.cmbPresets);
            this.grpProfile.Location = new System.Drawing.Point(12, 12);
            this.grpProfile.Name = "grpProfile";
            this.grpProfile.Size = new System.Drawing.Size(131, 74);
            this.grpProfile.TabIndex = 19;
            this.grpProfile.TabStop = false;
            this.grpProfile.Text = "Profiles";
            // 
            // cmdDeleteProfile
            // 
            this.cmdDeleteProfile.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmdDeleteProfile.Location = new System.Drawing.Point(68, 46);
            this.cmdDeleteProfile.Name = "cmdDeleteProfile";
            this.cmdDeleteProfile.Size = new System.Drawing.Size(51, 22);
            this.cmdDeleteProfile.TabIndex = 21;
            this.cmdDeleteProfile.Text = "Remove";
            this.cmdDeleteProfile.UseVisualStyleBackColor = true;
            this.cmdDeleteProfile.Click += new System.EventHandler(this.cmdDeleteProfile_Click);
            // 
            // cmdAddProfile
            // 
            this.cmdAddProfile.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmdAddProfile.Location = new System.Drawing.Point(11, 46);
            this.cmdAddProfile.Name = "cmdAddProfile";
            this.cmdAddProfile.Size = new System.Drawing.Size(51, 22);
            this.cmdAddProfile.TabIndex = 20;
            this.cmdAddProfile.Text = "Add";
            this.cmdAddProfile.UseVisualStyleBackColor = true;
            this.cmdAddProfile.Click += new System.EventHandler(this.cmdAddProfile_Click);
            // 
            // cmbPresets
            // 
            this.cmbPresets.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbPresets.FormattingEnabled = true;
            this.cmbPresets.Items.AddRange(new object[] {
            "Strobe",
            "ACL",
            "Tri-Strobe",
            "Slow Blink"});
            this.cmbPresets.Location = new System.Drawing.Point(11, 19);
            this.cmbPresets.Name = "cmbPresets";
            this.cmbPresets.Size = new System.Drawing.Size(114, 21);
            this.cmbPresets.TabIndex = 14;
            this.cmbPresets.SelectedIndexChanged += new System.EventHandler(this.cmbProfiles_SelectedIndexChanged);
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.rdoLastLine);
            this.groupBox4.Controls.Add(this.rdoBegin);
            this.groupBox4.Location = new System.Drawing.Point(12, 305);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(147, 70);
            this.groupBox4.TabIndex = 20;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Startup Program";
            // 
            // rdoLastLine
            // 
            this.rdoLastLine.AutoSize = true;
            this.rdoLastLine.Location = new System.Drawing.Point(6, 19);
            this.rdoLastLine.Name = "rdoLastLine";
            this.rdoLastLine.Size = new System.Drawing.Size(68, 17);
            this.rdoLastLine.TabIndex = 1;
            this.rdoLastLine.Text = "Last Line";
            this.rdoLastLine.UseVisualStyleBackColor = true;
            this.rdoLastLine.CheckedChanged += new System.EventHandler(this.rdoLastLine_CheckedChanged);
            // 
            // rdoBegin
            // 
            this.rdoBegin.AutoSize = true;
            this.rdoBegin.Location = new System.Drawing.Point(6, 42);
            this.rdoBegin.Name = "rdoBegin";
            this.rdoBegin.Size = new System.Drawing.Size(98, 17);
            this.rdoBegin.TabIndex = 0;
            this.rdoBegin.Text = "From Beginning";
            this.rdoBegin.UseVisualStyleBackColor = true;
            this.rdoBegin.CheckedChanged += new System.EventHandler(this.rdoBegin_CheckedChanged);
            // 
            // cmdEmgStop
            // 
            this.cmdEmgStop.BackColor = System.Drawing.Color.Red;
            this.cmdEmgStop.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmdEmgStop.Location = new System.Drawing.Point(680, 447);
            this.cmdEmgStop.Name = "cmdEmgStop";
            this.cmdEmgStop.Size = new System.Drawing.Size(96, 24);
            this.cmdEmgStop.TabIndex = 21;
            this.cmdEmgStop.Text = "EMG-&STOP";
            this.cmdEmgStop.UseVisualStyleBackColor = false;
            this.cmdEmgStop.Click += new System.EventHandler(this.cmdEmgStop_Click);
            // 
            // SQ_Gui
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(788, 483);
            this.Controls.Add(this.cmdEmgStop);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.grpProfile);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.grpSequence);
            this.Name = "SQ_Gui";
            this.Text = "SQ_Gui";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.SQ_Gui_FormClosed);
            this.Load += new System.EventHandler(this.SQ_Gui_Load);
            this.grpSequence.ResumeLayout(false);
            this.grpSequence.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numPulse)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numDelay)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.grpProfile.ResumeLayout(false);
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
