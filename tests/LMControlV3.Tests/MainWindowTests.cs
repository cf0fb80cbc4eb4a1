/*
 * Drives frmMain as a user would, reaching its private controls through TestPool.get and the
 * MainWindowTest helpers. It covers the module pool lookup, restoring saved settings, showing the
 * test button, new and close, the commands menu, command replies, the full test run, module
 * detection and refusing a file load. Each start call first disposes the previous window and stub,
 * so a test can restart inside a loop.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using LMControlV3.modules;
using LMControlV3.Properties;
using Xunit;

namespace LMControlV3.Tests
{
    public class MainWindowTests : MainWindowTest
    {
        [Fact]
        public void PoolFindsEveryModuleByItsIdAndRefusesAnUnknownOne()
        {
            ModulePool pool = TestPool.create();
            // Seven modules, which with the -AUTO- entry make the eight combo items checked in the
            // next test.
            Assert.Equal(7, pool.listModules().Count);
            foreach (Module m in pool.listModules())
            {
                // Assert.Same: lookup by ID hands back the very instance the pool listed.
                Assert.Same(m, pool.findModule(m.getID()));
            }
            // For an ID the pool does not know, findModule throws instead of returning null.
            Assert.Throws<ModuleException>(() => pool.findModule(0x42));
        }

        [Fact]
        public void StartListsModulesAndBringsBackTheLastPortAndModule()
        {
            // Both settings are written before frmMain is built. Module 4 is the combo index,
            // which is LM6 in the list below (0 is -AUTO-).
            Settings.Default.comport = "/dev/ttyLM";
            Settings.Default.module = 4;
            f = new frmMain();
            f.Show();
            ToolStripComboBox modules = get<ToolStripComboBox>("cmbModules");
            Assert.Equal(new object[] { "-AUTO-", "LM5", "LM4 v3", "LM5-Nano v2", "LM6", "Sequencer SQ1", "LM7+ 500", "LM7+ 700" }, modules.Items.Cast<object>());
            Assert.Equal(4, modules.SelectedIndex);
            Assert.Equal("/dev/ttyLM", get<ToolStripComboBox>("cmbComPort").Text);
        }

        [Fact]
        public void TestTypedAsPortAndRefreshShowsTheTestButton()
        {
            // A null options string starts no stub, so only the typed port name matters here.
            start(null, "LM5");
            get<ToolStripComboBox>("cmbComPort").Text = "TEST";
            get<ToolStripButton>("cmdRefreshPorts").PerformClick();
            Assert.True(get<Button>("cmdTest").Visible);
        }

        [Fact]
        public void NewOpensADefaultWindowForTheSelectedModuleAndCloseHidesIt()
        {
            start(null, "Sequencer SQ1");
            get<ToolStripButton>("cmdNew").PerformClick();
            Module m = f.getModule();
            Assert.IsType<SQ1>(m);
            Assert.True(m.getGUI().Visible);
            // A new SQ1 window holds the same default bytes that SQ_DataModel_v1 gives for a fresh
            // SQ1.
            Assert.Equal(sqConfig, m.giveConfig());

            get<ToolStripButton>("cmdClose").PerformClick();
            Assert.False(m.getGUI().Visible);
            // Close only hides the module window, which the test can still inspect, and leaves
            // frmMain with no module.
            Assert.Null(f.getModule());
        }

        [Fact]
        public void OpenFillsTheCommandsMenuAndCloseLocksIt()
        {
            // An empty options string still starts the stub, so opening the port succeeds.
            start("", "Sequencer SQ1");
            ToolStripButton open = get<ToolStripButton>("cmdPortOpen");
            ToolStripDropDownButton menu = get<ToolStripDropDownButton>("drpCommands");
            open.PerformClick();
            Assert.Equal("Close", open.Text);
            Assert.True(menu.Enabled);
            Assert.Equal(new[] { "Reset Config", "Run", "Pause", "Emg-STOP!" }, menu.DropDownItems.Cast<ToolStripItem>().Select(i => i.Text));
            open.PerformClick();
            Assert.Equal("Open", open.Text);
            Assert.False(menu.Enabled);
        }

        [Fact]
        public void MenuCommandShowsItsSuccessTextOrAnError()
        {
            // The full-duplex SQ1 takes an echoed reply for no answer.
            foreach (string options in new[] { "", "--echo" })
            {
                start(options, "Sequencer SQ1");
                get<ToolStripButton>("cmdPortOpen").PerformClick();
                // answer arms a timer before the click, because the menu item waits in a modal box
                // until it is answered with Yes.
                TestPool.answer("Yes");
                get<ToolStripDropDownButton>("drpCommands").DropDownItems[0].PerformClick();
                // Without --echo the stub acknowledges and the success text shows; with --echo the
                // reply counts as no answer.
                Assert.Equal(options == "" ? "Config reseted to defaults" : "No Answer", message());
            }
        }

        [Fact]
        public void TestButtonRunsEveryStepToTestOK()
        {
            start("", "-AUTO-");
            get<ToolStripComboBox>("cmbComPort").Text = "TEST";
            get<ToolStripButton>("cmdRefreshPorts").PerformClick();
            // Refresh brought back the saved port and module, so both are chosen again.
            get<ToolStripComboBox>("cmbComPort").Text = dev.link;
            // Index 5 is Sequencer SQ1 in the combo list.
            get<ToolStripComboBox>("cmbModules").SelectedIndex = 5;
            get<Button>("cmdTest").PerformClick();
            // waitFor pumps events for up to 20 s until the success text or the OrangeRed failure
            // colour shows, so a failed step ends the wait early.
            TestPool.waitFor(() => message() == "Test OK" || get<StatusStrip>("statusStrip1").BackColor == Color.OrangeRed, 20000);
            Assert.Equal("Test OK", message());
            Assert.Equal(Color.LightGreen, get<StatusStrip>("statusStrip1").BackColor);
            // The test run leaves the port closed when it finishes.
            Assert.False(get<ModuleControl>("mod").portIsOpen());
        }

        [Fact]
        public void MiddleClickOnOpenShowsFindModuleWhichDetectsAndShows()
        {
            start("", "-AUTO-");
            // The middle-button press is delivered by calling the private mouse-down handler
            // through reflection with a middle-button MouseEventArgs.
            TestPool.call(f, "cmdPortOpenMouseDown", null, new MouseEventArgs(MouseButtons.Middle, 1, 0, 0, 0));
            Button find = get<Button>("cmdAutoModule");
            Assert.True(find.Visible);
            // A link path that does not exist must leave no module and turn the message dark red.
            get<ToolStripComboBox>("cmbComPort").Text = dev.link + ".missing";
            find.PerformClick();
            Assert.Null(f.getModule());
            Assert.Equal(Color.DarkRed, get<ToolStripStatusLabel>("lblMessage").ForeColor);

            get<ToolStripComboBox>("cmbComPort").Text = dev.link;
            find.PerformClick();
            // With the real link, detection finds the SQ1 stub and shows its window holding the
            // stub's config.
            Assert.IsType<SQ1>(f.getModule());
            Assert.True(f.getModule().getGUI().Visible);
            Assert.Equal(sqConfig, f.getModule().giveConfig());
        }

        [Fact]
        public void OpenFileForAnotherModuleIsRefusedWhileThePortIsOpen()
        {
            start("", "Sequencer SQ1");
            get<ToolStripButton>("cmdPortOpen").PerformClick();
            // A random name keeps the file from clashing with any other file in the temp folder.
            string file = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".lmc");
            new ModuleControl().saveConfigToFile(new LM_DataModel_v1(new LM5Nano()).getRaw(), new LM5Nano(), file);
            // The file dialog gets the path typed into its name box, and then Open is clicked.
            TestPool.answer("Open", file);
            get<ToolStripButton>("cmdLoad").PerformClick();
            System.IO.File.Delete(file);
            // With the SQ1 port open, a Nano file is refused: there is no module, the combo stays
            // on SQ1, and the message names the file's module.
            Assert.Null(f.getModule());
            Assert.Equal("Sequencer SQ1", get<ToolStripComboBox>("cmbModules").Text);
            Assert.Equal("Close the port to load a config for LM5-Nano v2", message());
        }
    }
}
