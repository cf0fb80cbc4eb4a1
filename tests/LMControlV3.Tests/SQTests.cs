/*
 * Tests the SQ1 sequencer window, its command dialog, program editing, the shared profile store
 * and the config bytes. Device tests go through download, which starts the SQ1 stub, opens the
 * port and reads the config; window-only tests build an SQ_Gui directly. SQ_Presets is a single
 * process-wide instance, so profile tests change what later tests see. The file test clears its
 * private instance field to force a reload from disk.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using LMControlV3.gui;
using LMControlV3.modules;
using LMControlV3.shared;
using Xunit;

namespace LMControlV3.Tests
{
    public class SQTests : MainWindowTest
    {
        SQ_Gui download(string options)
        {
            // The module window returned by download is the SQ1's SQ_Gui, hence the cast.
            return (SQ_Gui)download(options, "Sequencer SQ1", new SQ1(), sqConfig);
        }

        static SQ_Gui shown()
        {
            SQ_Gui gui = new SQ_Gui();
            // This overload takes no config bytes, so the window shows the SQ1 defaults.
            gui.showConfig(new SQ1(), null);
            gui.Show();
            return gui;
        }

        static void click(Form gui, string button)
        {
            TestPool.get<Button>(gui, button).PerformClick();
        }

        [Fact]
        public void TakeCurrentStoresTheModulesPulse()
        {
            // The stub reports pulse 1500, and the button must store it as the first sequence's
            // pulse.
            SQ_Gui gui = download("--pulse 1500");
            click(gui, "cmdReadPulse");
            Assert.Equal(1500, new SQ_DataModel_v1(new SQ1(), gui.giveConfig()).sequences[0].pulse);
        }

        [Fact]
        public void SilentModuleGivesNoAnswerInsteadOfHanging()
        {
            download("");
            // LongRunning puts the request on its own thread so a hang cannot block the test;
            // WaitAny returns 0 only if the task finishes within 5 s, and -1 on timeout.
            Task<int> ask = Task.Factory.StartNew(() => SQ_Gui.getPulseFromModule(f), TaskCreationOptions.LongRunning);
            Assert.Equal(0, Task.WaitAny(new Task[] { ask }, 5000));
            // The task must have faulted with a ModuleException whose message is No Answer.
            Assert.Equal("No Answer", Assert.IsType<ModuleException>(ask.Exception.InnerException).Message);
        }

        [Fact]
        public void RunNowAndEmgStopAreAcknowledged()
        {
            SQ_Gui gui = download("");
            click(gui, "cmdRunNow");
            click(gui, "cmdEmgStop");
            // A NAK, a bad packet or no reply would replace the download's message with an error.
            Assert.Equal("Config received", message());
        }

        [Fact]
        public void ProgramEditsInsertMoveDeleteAndStopAt16()
        {
            SQ_Gui gui = shown();
            ListBox commands = TestPool.get<ListBox>(gui, "lstCommands");
            ListView program = TestPool.get<ListView>(gui, "lstProgram");
            // List rows 4, 6 and 7 are STOP, SW ON and SW OFF, which need no parameter dialog.
            string stop = ServoCMD.createCommand(5).text(), on = ServoCMD.createCommand(7).text(), off = ServoCMD.createCommand(8).text();
            // Selects a command list row, selects one program row or none when row is negative,
            // and then clicks the button.
            Action<int, int, string> edit = (command, row, button) =>
            {
                commands.SelectedIndex = command;
                program.SelectedIndices.Clear();
                if (row >= 0) program.Items[row].Selected = true;
                click(gui, button);
            };
            Func<string[]> texts = () => program.Items.Cast<ListViewItem>().Select(i => i.SubItems[1].Text).ToArray();

            // STOP is added to the empty program, SW ON is inserted before row 0 and SW OFF after
            // row 0, giving ON, OFF, STOP.
            edit(4, -1, "cmdAddCommand");
            edit(6, 0, "cmdInsertBefore");
            edit(7, 0, "cmdInsertAfter");
            Assert.Equal(new[] { on, off, stop }, texts());
            // Moving row 0 down gives OFF, ON, STOP, and moving row 2 up then gives OFF, STOP, ON.
            edit(0, 0, "cmdMoveDown");
            edit(0, 2, "cmdMoveUp");
            Assert.Equal(new[] { off, stop, on }, texts());
            // Deleting asks first; Yes removes row 0 and leaves STOP, ON.
            TestPool.answer("Yes");
            edit(0, 0, "cmdDeleteCommand");
            Assert.Equal(new[] { stop, on }, texts());

            // Fourteen more adds bring the program from 2 to 16 rows.
            for (int i = 2; i < 16; i++)
            {
                edit(4, -1, "cmdAddCommand");
            }
            // The seventeenth add raises a box, answered OK, and the program keeps 16 rows.
            TestPool.answer("OK");
            edit(4, -1, "cmdAddCommand");
            Assert.Equal(16, texts().Length);
            gui.Dispose();

            // removeCommand on the model alone drops index 0 and leaves only SW OFF.
            ServoSequence seq = new ServoSequence(new SQ1());
            seq.commands.Add(ServoCMD.createCommand(7));
            seq.commands.Add(ServoCMD.createCommand(8));
            seq.removeCommand(0);
            Assert.Equal(new[] { off }, seq.commands.Select(c => c.text()));
        }

        [Fact]
        public void ProfileIsAddedByNameRemovedAndTheFirstCleared()
        {
            SQ_Gui gui = shown();
            ComboBox profiles = TestPool.get<ComboBox>(gui, "cmbPresets");
            // The name box gets Crane before OK is clicked, and the new profile becomes the shown
            // one.
            TestPool.answer("OK", "Crane");
            click(gui, "cmdAddProfile");
            Assert.Equal("Crane", profiles.Text);

            TestPool.answer("Yes");
            click(gui, "cmdDeleteProfile");
            Assert.DoesNotContain("Crane", SQ_Presets.getInstance().getPresetList());

            // After servo 0 of the first profile is renamed Boom, deleting that profile clears it
            // instead of removing it, so the name returns to A.
            profiles.SelectedIndex = 0;
            SQ_Presets.getInstance().setServoName(0, "Boom");
            TestPool.answer("Yes");
            click(gui, "cmdDeleteProfile");
            Assert.Equal("A", SQ_Presets.getInstance().servoname(0));
            gui.Dispose();

            // A position stored without a name shows its pulse in the command text.
            SQ_Presets.getInstance().storePos(2, 1500, null);
            Assert.Contains("1500 µS", ServoCMD.createCommand(0x12, 0x9664).text());
            // Removing a profile before the active one keeps that one active.
            int n = SQ_Presets.getInstance().getPresetList().Length;
            SQ_Presets.getInstance().createPreset("Crane");
            SQ_Presets.getInstance().createPreset("Plane");
            SQ_Presets.getInstance().createPreset("Boat");
            // With n profiles before, Crane, Plane and Boat sit at n, n+1 and n+2. Plane is made
            // active and Crane deleted, so the active index must drop by one to stay on Plane.
            SQ_Presets.getInstance().selectPreset(n + 1);
            SQ_Presets.getInstance().deletePreset(n);
            Assert.Equal("Plane", SQ_Presets.getInstance().getPresetList()[SQ_Presets.getInstance().currentPresetIx()]);
        }

        static void pressOK(SQ_Command dlg)
        {
            dlg.Show();
            TestPool.get<Button>(dlg, "cmdOK").PerformClick();
            // Clicking cmdOK must leave the dialog with the OK result.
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
            // The model sets delay, counts, the No-RX sequence, the start flag, a 0xFFFF pulse and
            // commands in two sequences, so each field must survive the window round-trip.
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
            // The delay is the first byte of the SQ1 config.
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
            // Pulse 1500 with speed row 3 must pack into the single argument 0x9664.
            Assert.Equal(0x9664, cmd.arg());
        }

        [Fact]
        public void LoopCountOf20ReadsBack()
        {
            ServoCMD cmd = ServoCMD.createCommand(6);
            SQ_Command dlg = new SQ_Command(cmd, new SQ1(), null);
            TestPool.get<NumericUpDown>(dlg, "numVal2").Value = 20;
            pressOK(dlg);
            // The loop count of 20 must show in the command text exactly as entered.
            Assert.Equal("LOOP Line 1 (20 times)", cmd.text());
        }

        [Fact]
        public void SavedProfileLoadsBack()
        {
            string cwd = Directory.GetCurrentDirectory();
            string tmp = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(tmp);
            // Reflection reaches the private static instance field, so the store can be dropped
            // and rebuilt by load.
            FieldInfo instance = typeof(SQ_Presets).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static);
            try
            {
                // The current directory moves to a fresh temp folder for save and load, and
                // finally restores it and deletes the folder.
                Directory.SetCurrentDirectory(tmp);
                SQ_Presets.getInstance().createPreset("Plane");
                SQ_Presets.save();
                // Setting instance to null forces load to build a new store from the saved file
                // instead of reusing the one in memory.
                instance.SetValue(null, null);
                SQ_Presets.load();
                Assert.Contains("Plane", SQ_Presets.getInstance().getPresetList());
            }
            finally
            {
                Directory.SetCurrentDirectory(cwd);
                Directory.Delete(tmp, true);
                // Cleared again so later tests start with a new store and not the one loaded from
                // the deleted folder.
                instance.SetValue(null, null);
            }
        }
    }
}
