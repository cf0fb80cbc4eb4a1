using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using LMControlV3.gui;
using LMControlV3.modules;
using LMControlV3.shared;
using Xunit;

namespace LMControlV3.Tests
{
    public class SQTests
    {
        static void pressOK(SQ_Command dlg)
        {
            dlg.Show();
            TestPool.get<Button>(dlg, "cmdOK").PerformClick();
            Assert.Equal(DialogResult.OK, dlg.DialogResult);
        }

        [Fact]
        public void ConfigComesBackUnchanged()
        {
            SQ1 sq = new SQ1();
            SQ_DataModel_v1 model = new SQ_DataModel_v1(sq);
            model.delay = 7;
            model.sequenceCount = 2;
            model.noRXSeq = 1;
            model.start_lastservo = true;
            model.sequences[0].pulse = 1200;
            model.sequences[0].commands.Add(ServoCMD.createCommand(0x12, 0x9664));
            model.sequences[0].commands.Add(ServoCMD.createCommand(0x60, 0x0314));
            model.sequences[1].pulse = 0xFFFF;
            model.sequences[1].commands.Add(ServoCMD.createCommand(0x20, 15));
            byte[] raw = model.getRaw();

            SQ_Gui gui = new SQ_Gui();
            gui.showConfig(raw, sq, null);
            Assert.Equal(208, raw.Length);
            Assert.Equal(raw, gui.giveConfig());
        }

        [Fact]
        public void EditedDelayReachesConfig()
        {
            SQ_Gui gui = new SQ_Gui();
            gui.showConfig(new SQ1(), null);
            TestPool.get<NumericUpDown>(gui, "numDelay").Value = 12;
            Assert.Equal(12, gui.giveConfig()[0]);
        }

        [Fact]
        public void DriveDialogStoresPulseAndSpeed()
        {
            ServoCMD cmd = ServoCMD.createCommand(1);
            SQ_Command dlg = new SQ_Command(cmd, new SQ1(), null);
            TestPool.get<NumericUpDown>(dlg, "numVal1").Value = 1500;
            TestPool.get<ComboBox>(dlg, "cmbVal3").SelectedIndex = 3; // "Fast"
            pressOK(dlg);
            Assert.Equal(0x9664, cmd.arg());
        }

        [Fact]
        public void LoopCountOf20ReadsBack()
        {
            ServoCMD cmd = ServoCMD.createCommand(6);
            SQ_Command dlg = new SQ_Command(cmd, new SQ1(), null);
            TestPool.get<NumericUpDown>(dlg, "numVal2").Value = 20;
            pressOK(dlg);
            Assert.Equal("LOOP Line 1 (20 times)", cmd.text());
        }

        [Fact]
        public void SavedProfileLoadsBack()
        {
            string cwd = Directory.GetCurrentDirectory();
            string tmp = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(tmp);
            FieldInfo instance = typeof(SQ_Presets).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static);
            try
            {
                Directory.SetCurrentDirectory(tmp);
                SQ_Presets.getInstance().createPreset("Plane");
                SQ_Presets.save();
                instance.SetValue(null, null);
                SQ_Presets.load();
                Assert.Contains("Plane", SQ_Presets.getInstance().getPresetList());
            }
            finally
            {
                Directory.SetCurrentDirectory(cwd);
                Directory.Delete(tmp, true);
                instance.SetValue(null, null);
            }
        }
    }
}
