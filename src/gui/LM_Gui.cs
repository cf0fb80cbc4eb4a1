using System;
using System.Drawing;
using System.Linq;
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
        private const int ROW = 27;
        private const int OUT_X = 65;
        private const int OUT_W = 82;
        private const int KSQ_W = 100;

        private LM_DataModel_v1 model;
        private LM_Definition_v1 def;
        private ModuleInterface modInterface;

        public LM_Gui()
        {
            AutoScroll = true;
            ClientSize = new Size(880, 540);
        }

        internal void showConfig(LM_Definition_v1 def, ModuleInterface mi)
        {
            showModel(new LM_DataModel_v1(def), def, mi);
        }

        internal void showConfig(byte[] raw, LM_Definition_v1 def, ModuleInterface mi)
        {
            showModel(new LM_DataModel_v1(raw, def), def, mi);
        }

        /// <summary>
        /// The model's rules are checked first, so a broken rule reaches frmMain as a GUIException
        /// and nothing is sent or saved.
        /// </summary>
        public byte[] giveConfig()
        {
            model.verifyContent();
            return model.getRaw();
        }

        private void showModel(LM_DataModel_v1 model, LM_Definition_v1 def, ModuleInterface mi)
        {
            this.model = model;
            this.def = def;
            modInterface = mi;
            SuspendLayout();
            Controls.Clear();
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
            return Enumerable.Range(1, def.maxModes()).Select(i => "Mode " + i).ToArray();
        }

        /// <summary>
        /// A mode-map value indexes the internal sequences first, then the user sequences.
        /// </summary>
        private string[] sequenceNames()
        {
            int users = def.hasUserSequences() ? def.userSeqCount() : 0;
            return def.seqNames().Concat(Enumerable.Range(1, users).Select(i => "User " + i)).ToArray();
        }

        private int createGlobals(int y)
        {
            addLabel("Delay:", 8, y);
            addNumeric(55, y, 45, 0, 0, 30, model.delay, v => model.delay = (byte)v);
            addLabel("s", 102, y);
            addLabel("Modes:", 125, y);
            addNumeric(175, y, 40, 0, 1, def.maxModes(), model.modecount, v => model.modecount = (byte)v);
            addLabel("No-RX mode:", 235, y);
            addCombo(320, y, 75, modeNames(), model.norx_mode, i => model.norx_mode = (byte)i);
            if (def.hasVoltageAlert())
            {
                addLabel("Voltage alert:", 415, y);
                addNumeric(505, y, 55, 1, 0, def.maxVoltage(), model.alertvolt, v => model.alertvolt = v);
                addLabel("V", 562, y);
                addLabel("Alert mode:", 585, y);
                addCombo(665, y, 75, modeNames(), model.alertmode, i => model.alertmode = (byte)i);
            }
            return y + ROW;
        }

        private int createModeGrid(int y)
        {
            int pulseX = OUT_X + def.outputCount() * OUT_W + 6;
            int ksqX = pulseX + (def.canReadPulse() ? 113 : 70);
            string[] names = def.outputNames();
            Color[] colors = def.outputColors();
            for (int o = 0; o < def.outputCount(); o++)
            {
                Label l = addLabel(names[o], OUT_X + o * OUT_W, y);
                l.AutoSize = false;
                l.Size = new Size(OUT_W - 4, 18);
                l.BackColor = colors[o];
                if (def.canInvert())
                {
                    int bit = o;
                    CheckBox c = new CheckBox();
                    c.Text = "Invert";
                    c.Location = new Point(OUT_X + o * OUT_W, y + 20);
                    c.AutoSize = true;
                    c.Checked = (model.inversion & (1 << bit)) != 0;
                    c.CheckedChanged += (s, e) => model.inversion = (byte)(c.Checked ? model.inversion | (1 << bit) : model.inversion & ~(1 << bit));
                    Controls.Add(c);
                }
            }
            addLabel("Pulse to next (µS)", pulseX, y);
            if (def.hasKSQ())
            {
                for (int k = 0; k < def.ksqInfo().count(); k++)
                {
                    addLabel("KSQ " + (k + 1), ksqX + k * KSQ_W, y);
                }
            }
            y += 46;
            string[] seqs = sequenceNames();
            for (int r = 0; r < def.maxModes(); r++)
            {
                int mode = r;
                addLabel("Mode " + (r + 1), 8, y);
                for (int o = 0; o < def.outputCount(); o++)
                {
                    int output = o;
                    addCombo(OUT_X + o * OUT_W, y, OUT_W - 4, seqs, model.mode_map[r, o], i => model.mode_map[mode, output] = (byte)i);
                }
                if (r < def.maxModes() - 1)
                {
                    NumericUpDown pulse = addNumeric(pulseX, y, 60, 0, 0, UInt16.MaxValue, model.pulses[r], v => model.pulses[mode] = (UInt16)v);
                    if (def.canReadPulse())
                    {
                        Button take = new Button();
                        take.Text = "Take";
                        take.Location = new Point(pulseX + 63, y);
                        take.Size = new Size(44, 23);
                        take.Click += (s, e) => takeCurrentPulse(pulse);
                        Controls.Add(take);
                    }
                }
                if (def.hasKSQ())
                {
                    for (int k = 0; k < def.ksqInfo().count(); k++)
                    {
                        int channel = k;
                        byte[] values = def.ksqInfo().currentValues();
                        addCombo(ksqX + k * KSQ_W, y, KSQ_W - 4, def.ksqInfo().currentNames(), Array.IndexOf(values, model.pwm_map[r, k]), i => model.pwm_map[mode, channel] = values[i]);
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
                int beacon = b;
                int x = 8 + b * 230;
                addLabel("Beacon " + def.outputNames()[info.beaconChannels()[b]] + ":", x, y);
                addCombo(x + 110, y, 100, info.speedNames(), Array.IndexOf(values, model.beaconSpeeds[b]), i => model.beaconSpeeds[beacon] = values[i]);
            }
            return y + ROW;
        }

        private void createUserSequences(int y)
        {
            addLabel("User sequences (one character per " + def.seqResolutionMS() + " ms, 1 = on):", 8, y);
            y += 22;
            Font mono = new Font(FontFamily.GenericMonospace, 7.5F);
            for (int i = 0; i < def.userSeqCount(); i++)
            {
                int seq = i;
                addLabel("User " + (i + 1), 8, y);
                TextBox t = new TextBox();
                t.Font = mono;
                t.MaxLength = def.seqBitLen();
                t.Location = new Point(OUT_X, y);
                t.Width = 790;
                t.Text = model.userSeqs.getString(i);
                // A shortened pattern is filled up with "off" bits, since every sequence is
                // seqBitLen bits long.
                t.TextChanged += (s, e) => model.userSeqs.setSequence(seq, t.Text.PadRight(def.seqBitLen(), '0'));
                Controls.Add(t);
                y += 22;
            }
        }

        private void takeCurrentPulse(NumericUpDown pulse)
        {
            try
            {
                pulse.Value = SQ_Gui.getPulseFromModule(modInterface);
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
            l.Location = new Point(x, y + 3);
            Controls.Add(l);
            return l;
        }

        /// <summary>
        /// A stored value outside the range is shown at the nearest limit; the model keeps it until
        /// the field is edited.
        /// </summary>
        private NumericUpDown addNumeric(int x, int y, int width, int decimals, decimal min, decimal max, decimal value, Action<decimal> store)
        {
            NumericUpDown n = new NumericUpDown();
            n.Location = new Point(x, y);
            n.Width = width;
            n.DecimalPlaces = decimals;
            n.Increment = decimals > 0 ? 0.1M : 1;
            n.Minimum = min;
            n.Maximum = max;
            n.Value = Math.Min(max, Math.Max(min, value));
            n.ValueChanged += (s, e) => store(n.Value);
            Controls.Add(n);
            return n;
        }

        /// <summary>
        /// A stored value that is not in the list leaves the box empty; the model keeps it until a
        /// choice is made.
        /// </summary>
        private ComboBox addCombo(int x, int y, int width, string[] items, int selected, Action<int> store)
        {
            ComboBox c = new ComboBox();
            c.DropDownStyle = ComboBoxStyle.DropDownList;
            c.Location = new Point(x, y);
            c.Width = width;
            c.Items.AddRange(items);
            c.SelectedIndex = selected < items.Length ? selected : -1;
            c.SelectedIndexChanged += (s, e) => store(c.SelectedIndex);
            Controls.Add(c);
            return c;
        }
    }
}
