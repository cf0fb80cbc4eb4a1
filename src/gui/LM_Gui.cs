/*
 * Turns a light module's config bytes into an editable grid and back. showConfig wraps either raw
 * bytes or the definition alone in a model. showModel then disposes the previous controls and
 * stacks the blocks top-down, with each create method returning the y where the next block starts.
 * Every editing control carries in its Tag the row, output or index it edits, so one handler per
 * kind of field finds its slot in the model. giveConfig needs an earlier showConfig, because the
 * model is only set there.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using LMControlV3.modules;

namespace LMControlV3.gui
{
    /// <summary>
    /// Editor form for one light module configuration. It is laid out anew from the module's
    /// LM_Definition_v1 each time a config is shown, so one form serves every light module. Each
    /// control writes its value back into the LM_DataModel_v1 as soon as it is changed.
    /// </summary>
    public class LM_Gui : Form
    {
        /// <summary>
        /// Layout in pixels. ROW is one grid row's height and OUT_X the left edge of the first
        /// output column. OUT_W is an output column's width, including a 4 px gap. KSQ_W is the
        /// smallest KSQ column width and WIDTH the smallest client width.
        /// </summary>
        private const int ROW = 27;
        private const int OUT_X = 65;
        private const int OUT_W = 82;
        private const int KSQ_W = 100;
        private const int WIDTH = 880;

        /// <summary>
        /// model holds the values being edited, def supplies counts, names and limits, and
        /// modInterface is the module link the Take buttons read from.
        /// </summary>
        private LM_DataModel_v1 model;
        private LM_Definition_v1 def;
        private ModuleInterface modInterface;

        public LM_Gui()
        {
            // With AutoScroll, a definition with many rows or wide KSQ columns scrolls instead of
            // being cut off.
            AutoScroll = true;
            ClientSize = new Size(WIDTH, 540);
        }

        internal void showConfig(LM_Definition_v1 def, ModuleInterface mi)
        {
            // Builds a model from the definition alone, with no bytes from a module.
            showModel(new LM_DataModel_v1(def), def, mi);
        }

        internal void showConfig(byte[] raw, LM_Definition_v1 def, ModuleInterface mi)
        {
            // Builds the model by decoding the given config bytes against this definition.
            showModel(new LM_DataModel_v1(raw, def), def, mi);
        }

        /// <summary>
        /// The model's rules are checked first, so a broken rule reaches frmMain as a GUIException
        /// and nothing is sent or saved.
        /// </summary>
        public byte[] giveConfig()
        {
            // model is null until a showConfig call, so this relies on one having run.
            model.verifyContent();
            return model.getRaw();
        }

        private void showModel(LM_DataModel_v1 model, LM_Definition_v1 def, ModuleInterface mi)
        {
            // The fields are set before any control is built, because the create methods and every
            // change handler read model and def.
            this.model = model;
            this.def = def;
            modInterface = mi;
            // Layout is suspended while dozens of controls are added, and resumed once at the end.
            SuspendLayout();
            // The loop runs backwards because disposing a control removes it from Controls; a
            // forward index would skip every other control.
            for (int i = Controls.Count - 1; i >= 0; i--)
            {
                Controls[i].Dispose();
            }
            // Blocks stack with small gaps. Beacons and user sequences appear only when the
            // definition has them, and the last block's returned y goes unused.
            int y = createGlobals(8);
            y = createModeGrid(y + 12);
            if (def.hasBeacons())
            {
                y = createBeacons(y + 6);
            }
            if (def.hasUserSequences())
            {
                createUserSequences(y + 6);
            }
            ResumeLayout();
        }

        private string[] modeNames()
        {
            // There is one name per possible mode, not per modecount, so a selection index equals
            // the stored mode number (index 0 is Mode 1).
            string[] names = new string[def.maxModes()];
            for (int i = 0; i < names.Length; i++)
            {
                names[i] = "Mode " + (i + 1);
            }
            return names;
        }

        /// <summary>
        /// A mode-map value indexes the internal sequences first, then the user sequences.
        /// </summary>
        private string[] sequenceNames()
        {
            // For LM5 the six internal names come first and User 1 to User 10 follow, so index 6
            // means User 1.
            List<string> names = new List<string>(def.seqNames());
            if (def.hasUserSequences())
            {
                for (int i = 1; i <= def.userSeqCount(); i++)
                {
                    names.Add("User " + i);
                }
            }
            return names.ToArray();
        }

        private int createGlobals(int y)
        {
            addLabel("Delay:", 8, y);
            // Delay is 0 to 30 with no decimals, which fits the byte cast in delay_Changed.
            addNumeric(55, y, 45, 0, 0, 30, model.delay, new System.EventHandler(this.delay_Changed));
            addLabel("s", 102, y);
            addLabel("Modes:", 125, y);
            // modecount runs from 1 to maxModes; the grid below still shows every possible mode.
            addNumeric(175, y, 40, 0, 1, def.maxModes(), model.modecount, new System.EventHandler(this.modecount_Changed));
            addLabel("No-RX mode:", 235, y);
            addCombo(320, y, 75, modeNames(), model.norx_mode, new System.EventHandler(this.norx_Changed));
            if (def.hasVoltageAlert())
            {
                addLabel("Voltage alert:", 415, y);
                // This box has one decimal and steps by 0.1. Its value goes to alertvolt as a
                // decimal, with no byte cast.
                addNumeric(505, y, 55, 1, 0, def.maxVoltage(), model.alertvolt, new System.EventHandler(this.alertvolt_Changed));
                addLabel("V", 562, y);
                addLabel("Alert mode:", 585, y);
                addCombo(665, y, 75, modeNames(), model.alertmode, new System.EventHandler(this.alertmode_Changed));
            }
            return y + ROW;
        }

        private int createModeGrid(int y)
        {
            // The pulse column starts right after the last output column. With LM5's six outputs
            // that is 65 + 6 × 82 + 6 = 563, so ksqX is 633, or 676 when pulses can be read.
            int pulseX = OUT_X + def.outputCount() * OUT_W + 6;
            int ksqX = pulseX + 70;
            // The Take button sits 63 px right of the pulse box and is 44 px wide, so the KSQ
            // columns move 43 px further right.
            if (def.canReadPulse())
            {
                ksqX = pulseX + 113;
            }
            // A KSQ box is as wide as its longest entry, and the window grows to hold the boxes.
            int ksqW = KSQ_W;
            int width = WIDTH;
            if (def.hasKSQ())
            {
                foreach (string n in def.ksqInfo().currentNames())
                {
                    ksqW = Math.Max(ksqW, TextRenderer.MeasureText(n, Font).Width + SystemInformation.VerticalScrollBarWidth + 12);
                }
                // Example: ksqX 676 and four KSQ columns of 120 px give 676 + 480 + 4 = 1160,
                // wider than the 880 minimum.
                width = Math.Max(WIDTH, ksqX + def.ksqInfo().count() * ksqW + 4);
            }
            // Changes the outer Width by the client-size difference, so border and title bar sizes
            // need not be known.
            Width += width - ClientSize.Width;
            string[] names = def.outputNames();
            Color[] colors = def.outputColors();
            for (int o = 0; o < def.outputCount(); o++)
            {
                Label l = addLabel(names[o], OUT_X + o * OUT_W, y);
                l.AutoSize = false;
                l.Size = new Size(OUT_W - 4, 18);
                l.BackColor = colors[o];
                // Dark colours get white text. Green has brightness about 0.25 and so qualifies,
                // while Red and Blue sit at exactly 0.5 and keep the default text colour.
                if (colors[o].GetBrightness() < 0.5F)
                {
                    l.ForeColor = Color.White;
                }
                if (def.canInvert())
                {
                    CheckBox c = new CheckBox();
                    c.Text = "Invert";
                    c.Location = new Point(OUT_X + o * OUT_W, y + 20);
                    c.AutoSize = true;
                    // Bit o of the inversion byte belongs to output o. With inversion 0b00000101,
                    // Out 1 and Out 3 start checked.
                    c.Checked = (model.inversion & (1 << o)) != 0;
                    // The Tag carries the output index that invert_Changed turns into a bit.
                    c.Tag = o;
                    c.CheckedChanged += new System.EventHandler(this.invert_Changed);
                    Controls.Add(c);
                }
            }
            addLabel("Pulse to next (µS)", pulseX, y);
            if (def.hasKSQ())
            {
                for (int k = 0; k < def.ksqInfo().count(); k++)
                {
                    addLabel("KSQ " + (k + 1), ksqX + k * ksqW, y);
                }
            }
            // 46 px leaves room for the header row and the Invert check boxes beneath it.
            y += 46;
            string[] seqs = sequenceNames();
            for (int r = 0; r < def.maxModes(); r++)
            {
                addLabel("Mode " + (r + 1), 8, y);
                for (int o = 0; o < def.outputCount(); o++)
                {
                    // The Tag holds {mode row, output}, so modeMap_Changed knows which cell to
                    // write.
                    addCombo(OUT_X + o * OUT_W, y, OUT_W - 4, seqs, model.mode_map[r, o], new System.EventHandler(this.modeMap_Changed)).Tag = new int[] { r, o };
                }
                // Pulses only lie between consecutive modes, so the last row has none; six modes
                // use pulses[0] to pulses[4].
                if (r < def.maxModes() - 1)
                {
                    // The box spans the full 16-bit range, 0 to 65535, matching the UInt16 cast in
                    // pulse_Changed.
                    NumericUpDown pulse = addNumeric(pulseX, y, 60, 0, 0, UInt16.MaxValue, model.pulses[r], new System.EventHandler(this.pulse_Changed));
                    pulse.Tag = r;
                    if (def.canReadPulse())
                    {
                        Button take = new Button();
                        take.Text = "Take";
                        take.Location = new Point(pulseX + 63, y);
                        take.Size = new Size(44, 23);
                        // The Take button holds a reference to its own pulse box, so take_Click
                        // can fill it directly.
                        take.Tag = pulse;
                        take.Click += new System.EventHandler(this.take_Click);
                        Controls.Add(take);
                    }
                }
                if (def.hasKSQ())
                {
                    for (int k = 0; k < def.ksqInfo().count(); k++)
                    {
                        // The stored pwm value is looked up among the device values. A value not
                        // in the list gives -1, which leaves the box empty.
                        addCombo(ksqX + k * ksqW, y, ksqW - 4, def.ksqInfo().currentNames(), Array.IndexOf(def.ksqInfo().currentValues(), model.pwm_map[r, k]), new System.EventHandler(this.ksq_Changed)).Tag = new int[] { r, k };
                    }
                }
                y += ROW;
            }
            return y;
        }

        private int createBeacons(int y)
        {
            shared.BeaconInfo info = def.beaconInfo();
            byte[] values = info.speedValues();
            for (int b = 0; b < info.count(); b++)
            {
                // Each beacon takes a 230 px column, with its box 110 px right of the label.
                int x = 8 + b * 230;
                // beaconChannels maps a beacon to an output index, so the label reuses that
                // output's name.
                addLabel("Beacon " + def.outputNames()[info.beaconChannels()[b]] + ":", x, y);
                // As with KSQ, IndexOf gives -1 for a stored speed not in the list, and the box
                // stays empty.
                addCombo(x + 110, y, 100, info.speedNames(), Array.IndexOf(values, model.beaconSpeeds[b]), new System.EventHandler(this.beacon_Changed)).Tag = b;
            }
            return y + ROW;
        }

        private void createUserSequences(int y)
        {
            addLabel("User sequences (one character per " + def.seqResolutionMS() + " ms, 1 = on):", 8, y);
            y += 22;
            // A fixed-width font keeps each time slot in the same column from row to row.
            Font mono = new Font(FontFamily.GenericMonospace, 7.5F);
            for (int i = 0; i < def.userSeqCount(); i++)
            {
                addLabel("User " + (i + 1), 8, y);
                TextBox t = new TextBox();
                t.Font = mono;
                // MaxLength stops typing past seqBitLen characters, which is 120 for LM5.
                t.MaxLength = def.seqBitLen();
                t.Location = new Point(OUT_X, y);
                t.Width = 790;
                t.Text = model.userSeqs.getString(i);
                t.Tag = i;
                t.TextChanged += new System.EventHandler(this.userSeq_Changed);
                Controls.Add(t);
                y += 22;
            }
        }

        private void delay_Changed(object sender, EventArgs e)
        {
            // The numeric ranges keep these byte casts in range: delay is at most 30 and modecount
            // at most maxModes.
            model.delay = (byte)((NumericUpDown)sender).Value;
        }

        private void modecount_Changed(object sender, EventArgs e)
        {
            model.modecount = (byte)((NumericUpDown)sender).Value;
        }

        private void norx_Changed(object sender, EventArgs e)
        {
            // The combo index is the mode number itself, since modeNames lists every mode in
            // order.
            model.norx_mode = (byte)((ComboBox)sender).SelectedIndex;
        }

        private void alertvolt_Changed(object sender, EventArgs e)
        {
            model.alertvolt = ((NumericUpDown)sender).Value;
        }

        private void alertmode_Changed(object sender, EventArgs e)
        {
            model.alertmode = (byte)((ComboBox)sender).SelectedIndex;
        }

        private void invert_Changed(object sender, EventArgs e)
        {
            CheckBox c = (CheckBox)sender;
            // Example: Invert on Out 3 has Tag 2, giving bit value 4. Checking it ORs the bit in,
            // and unchecking masks it out.
            int bit = 1 << (int)c.Tag;
            if (c.Checked)
            {
                model.inversion = (byte)(model.inversion | bit);
            }
            else
            {
                model.inversion = (byte)(model.inversion & ~bit);
            }
        }

        private void modeMap_Changed(object sender, EventArgs e)
        {
            ComboBox c = (ComboBox)sender;
            int[] cell = (int[])c.Tag;
            // The selected index is stored as is: internal sequences first, then user sequences.
            model.mode_map[cell[0], cell[1]] = (byte)c.SelectedIndex;
        }

        private void pulse_Changed(object sender, EventArgs e)
        {
            NumericUpDown n = (NumericUpDown)sender;
            // The Tag is the mode row, which is also the pulse index.
            model.pulses[(int)n.Tag] = (UInt16)n.Value;
        }

        private void ksq_Changed(object sender, EventArgs e)
        {
            ComboBox c = (ComboBox)sender;
            int[] cell = (int[])c.Tag;
            // The chosen index is mapped back to the device value, so the model stores values
            // rather than list positions.
            model.pwm_map[cell[0], cell[1]] = def.ksqInfo().currentValues()[c.SelectedIndex];
        }

        private void beacon_Changed(object sender, EventArgs e)
        {
            ComboBox c = (ComboBox)sender;
            // As with KSQ, the model gets the speed value at the chosen position, not the
            // position.
            model.beaconSpeeds[(int)c.Tag] = def.beaconInfo().speedValues()[c.SelectedIndex];
        }

        /// <summary>
        /// A shortened pattern is filled up with "off" bits, since every sequence is seqBitLen bits
        /// long.
        /// </summary>
        private void userSeq_Changed(object sender, EventArgs e)
        {
            TextBox t = (TextBox)sender;
            // Example: typing 101 with 120-bit sequences stores 101 followed by 117 zeros.
            model.userSeqs.setSequence((int)t.Tag, t.Text.PadRight(def.seqBitLen(), '0'));
        }

        private void take_Click(object sender, EventArgs e)
        {
            // A failed read leaves the pulse box unchanged and shows the error text.
            try
            {
                ((NumericUpDown)((Button)sender).Tag).Value = SQ_Gui.getPulseFromModule(modInterface);
            }
            catch (ModuleException ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private Label addLabel(string text, int x, int y)
        {
            Label l = new Label();
            l.Text = text;
            l.AutoSize = true;
            // Labels sit 3 px below their row's top so their text lines up with the input boxes
            // beside them.
            l.Location = new Point(x, y + 3);
            Controls.Add(l);
            return l;
        }

        /// <summary>
        /// A stored value outside the range is shown at the nearest limit; the model keeps it until
        /// the field is edited.
        /// </summary>
        private NumericUpDown addNumeric(int x, int y, int width, int decimals, decimal min, decimal max, decimal value, EventHandler changed)
        {
            NumericUpDown n = new NumericUpDown();
            n.Location = new Point(x, y);
            n.Width = width;
            n.DecimalPlaces = decimals;
            // Fields with decimals step by 0.1 instead of 1, as the voltage alert uses.
            if (decimals > 0)
            {
                n.Increment = 0.1M;
            }
            n.Minimum = min;
            n.Maximum = max;
            n.Value = Math.Min(max, Math.Max(min, value));
            // The handler is attached after the value is set, so filling the form writes nothing
            // back into the model.
            n.ValueChanged += changed;
            Controls.Add(n);
            return n;
        }

        /// <summary>
        /// A stored value that is not in the list leaves the box empty; the model keeps it until a
        /// choice is made.
        /// </summary>
        private ComboBox addCombo(int x, int y, int width, string[] items, int selected, EventHandler changed)
        {
            ComboBox c = new ComboBox();
            // DropDownList allows only listed choices, so SelectedIndex is either a list entry or
            // -1.
            c.DropDownStyle = ComboBoxStyle.DropDownList;
            c.Location = new Point(x, y);
            c.Width = width;
            c.Items.AddRange(items);
            if (selected < items.Length)
            {
                c.SelectedIndex = selected;
            }
            // As in addNumeric, the handler is hooked after the initial selection, so it fires
            // only on user changes.
            c.SelectedIndexChanged += changed;
            Controls.Add(c);
            return c;
        }
    }
}
