/*
 * Drives the LM5-family config windows through their controls. A config edited in LM_DataModel_v1
 * must come back byte for byte after showConfig and giveConfig. Control edits must reach the raw
 * bytes, and a broken rule must reach the caller as a GUIException. The take-current button must
 * store the pulse the stub device reports, through the MainWindowTest download helper.
 */
using System.Linq;
using System.Windows.Forms;
using LMControlV3.modules;
using Xunit;

namespace LMControlV3.Tests
{
    public class LMGuiTests : MainWindowTest
    {
        /// <summary>
        /// A config that passes verifyContent and differs from the defaults in every block.
        /// </summary>
        static byte[] edited(LM5 m)
        {
            LM_DataModel_v1 model = new LM_DataModel_v1(m);
            model.delay = 5;
            model.modecount = 3;
            model.norx_mode = 1;
            model.mode_map[1, 1] = 7;
            model.inversion = 0x05;
            model.alertvolt = 7.4M;
            model.userSeqs.setSequence(2, new string('1', 60).PadRight(120, '0'));
            // Only KSQ modules get a current value, taken from entry 10 of the module's own table
            // so it is one that table holds.
            if (m.hasKSQ())
            {
                model.pwm_map[2, 1] = m.ksqInfo().currentValues()[10];
            }
            return model.getRaw();
        }

        [Fact]
        public void WindowGivesBackTheConfigItShows()
        {
            // LM5 covers the plain layout and LM7Plus700 the KSQ branch of edited.
            foreach (LM5 m in new LM5[] { new LM5(), new LM7Plus700() })
            {
                byte[] raw = edited(m);
                m.showConfig(raw, null);
                Assert.Equal(raw, m.giveConfig());
            }
        }

        [Fact]
        public void EditInWindowReachesGiveConfig()
        {
            LM5 m = new LM5Nano();
            m.showConfig(null);
            m.getGUI().Controls.OfType<NumericUpDown>().First().Value = 12;
            // The first spin box becomes the delay in raw[0]; "101" is padded with zeros to
            // 10100000, which is the 0xA0 expected 150 bytes from the end.
            m.getGUI().Controls.OfType<TextBox>().First().Text = "101";
            byte[] raw = m.giveConfig();
            Assert.Equal(12, raw[0]);
            Assert.Equal(0xA0, raw[raw.Length - 150]);
        }

        [Fact]
        public void BrokenRuleInWindowReachesFrmMainAsGUIException()
        {
            LM5 m = new LM6();
            m.showConfig(null);
            // The first list is the No-RX mode; mode 3 is above the single mode in use.
            m.getGUI().Controls.OfType<ComboBox>().First().SelectedIndex = 2;
            Assert.Equal("Invalid No-RX mode", Assert.ThrowsAny<GUIException>(() => m.giveConfig()).Message);
        }

        [Fact]
        public void TakeCurrentStoresThePulseOfItsModeWhereTheModuleCanReadIt()
        {
            LM5 m = new LM4v3();
            // download starts a stub that reports pulse 1000 and reads its config; the window's
            // first button must store 1000 as the pulse of mode 0.
            download("--pulse 1000", "LM4 v3", m, new LM_DataModel_v1(m).getRaw()).Controls.OfType<Button>().First().PerformClick();
            Assert.Equal(1000, new LM_DataModel_v1(f.getModule().giveConfig(), m).pulses[0]);

            LM5 nano = new LM5Nano();
            nano.showConfig(null);
            // The Nano window has no buttons at all, so it offers no take-current.
            Assert.Empty(nano.getGUI().Controls.OfType<Button>());
        }
    }
}
