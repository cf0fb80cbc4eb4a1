using System;
using System.Linq;
using System.Windows.Forms;
using LMControlV3.modules;
using LMControlV3.Properties;
using Xunit;

namespace LMControlV3.Tests
{
    public class MainWindowTests
    {
        [Fact]
        public void PoolFindsEveryModuleByItsIdAndRefusesAnUnknownOne()
        {
            ModulePool pool = TestPool.create();
            Assert.Equal(7, pool.listModules().Count);
            foreach (Module m in pool.listModules())
            {
                Assert.Same(m, pool.findModule(m.getID()));
            }
            Assert.Throws<ModuleException>(() => pool.findModule(0x42));
        }

        [Fact]
        public void StartListsModulesAndBringsBackTheLastPortAndModule()
        {
            Settings.Default.comport = "/dev/ttyLM";
            Settings.Default.module = 4;
            using (frmMain f = new frmMain())
            {
                f.Show();
                ToolStripComboBox modules = TestPool.get<ToolStripComboBox>(f, "cmbModules");
                Assert.Equal(new object[] { "-AUTO-", "LM5", "LM4 v3", "LM5-Nano v2", "LM6", "Sequencer SQ1", "LM7+ 500", "LM7+ 700" }, modules.Items.Cast<object>());
                Assert.Equal(4, modules.SelectedIndex);
                Assert.Equal("/dev/ttyLM", TestPool.get<ToolStripComboBox>(f, "cmbComPort").Text);
            }
        }

        [Fact]
        public void TestTypedAsPortAndRefreshShowsTheTestButton()
        {
            using (frmMain f = new frmMain())
            {
                f.Show();
                TestPool.get<ToolStripComboBox>(f, "cmbComPort").Text = "TEST";
                TestPool.get<ToolStripButton>(f, "cmdRefreshPorts").PerformClick();
                Assert.True(TestPool.get<Button>(f, "button1").Visible);
            }
        }

        [Fact]
        public void NewOpensADefaultWindowForTheSelectedModuleAndCloseHidesIt()
        {
            using (frmMain f = new frmMain())
            {
                f.Show();
                TestPool.get<ToolStripComboBox>(f, "cmbModules").SelectedIndex = 5;
                TestPool.get<ToolStripButton>(f, "cmdNew").PerformClick();
                Module m = f.getModule();
                Assert.IsType<SQ1>(m);
                Assert.True(m.getGUI().Visible);
                Assert.Equal(new LMControlV3.shared.SQ_DataModel_v1(new SQ1()).getRaw(), m.giveConfig());

                TestPool.get<ToolStripButton>(f, "cmdClose").PerformClick();
                Assert.False(m.getGUI().Visible);
                Assert.Null(f.getModule());
            }
        }
    }
}
