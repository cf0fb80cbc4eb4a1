using System;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

// The module windows are static and shared, and forms built on two test threads at once crash
// Mono's text drawing, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LMControlV3.Tests
{
    static class TestPool
    {
        const BindingFlags ANY = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance;

        /// <summary>
        /// The module pool exactly as frmMain fills it.
        /// </summary>
        public static ModulePool create()
        {
            frmMain f = new frmMain();
            call(f, "fillModulePool");
            return get<ModulePool>(f, "modulePool");
        }

        public static T get<T>(object o, string field)
        {
            return (T)o.GetType().GetField(field, ANY).GetValue(o);
        }

        /// <summary>
        /// Answers the next modal box the way a user would: types the text into its text box (a
        /// file dialog's name box), if one is given, and clicks the button with the caption.
        /// </summary>
        public static void answer(string button, string text = null)
        {
            System.Windows.Forms.Timer t = new System.Windows.Forms.Timer();
            t.Interval = 100;
            t.Tick += delegate
            {
                foreach (Form f in Application.OpenForms)
                {
                    if (!f.Modal) continue;
                    t.Stop();
                    foreach (Control c in f.Controls)
                    {
                        if ((c is TextBox || c is ComboBox) && text != null) c.Text = text;
                    }
                    foreach (Control c in f.Controls)
                    {
                        if (c is Button && c.Text == button) ((Button)c).PerformClick();
                    }
                    return;
                }
            };
            t.Start();
        }

        /// <summary>
        /// Runs the window's timers and events until the condition holds or the time is up.
        /// </summary>
        public static bool waitFor(Func<bool> done, int ms)
        {
            DateTime end = DateTime.Now.AddMilliseconds(ms);
            while (!done() && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            return done();
        }

        public static object call(object o, string method, params object[] args)
        {
            return o.GetType().GetMethod(method, ANY).Invoke(o, args);
        }
    }
}

namespace LMControlV3.Tests
{
    /// <summary>
    /// Tests that use the main window, started as a user starts it, optionally with the
    /// stand-in on its port.
    /// </summary>
    public abstract class MainWindowTest : IDisposable
    {
        protected static readonly byte[] sqConfig = new LMControlV3.shared.SQ_DataModel_v1(new LMControlV3.modules.SQ1()).getRaw();
        protected frmMain f;
        protected StubDevice dev;

        /// <summary>
        /// Starts the SQ1 stand-in with the options and frmMain with its port typed in and the
        /// module chosen; a null options string starts no stand-in.
        /// </summary>
        protected frmMain start(string options, string module)
        {
            return start(options, module, new LMControlV3.modules.SQ1(), sqConfig);
        }

        protected frmMain start(string options, string module, LMControlV3.modules.Module device, byte[] config)
        {
            Dispose();
            f = new frmMain();
            f.Show();
            if (options != null)
            {
                dev = new StubDevice(device, config, options);
                TestPool.get<ToolStripComboBox>(f, "cmbComPort").Text = dev.link;
            }
            ToolStripComboBox modules = TestPool.get<ToolStripComboBox>(f, "cmbModules");
            modules.SelectedIndex = modules.Items.IndexOf(module);
            return f;
        }

        /// <summary>
        /// Opens the port for the device's stand-in and downloads its config, as a user does;
        /// returns the module's window.
        /// </summary>
        protected Form download(string options, string module, LMControlV3.modules.Module device, byte[] config)
        {
            start(options, module, device, config);
            get<ToolStripButton>("cmdPortOpen").PerformClick();
            get<ToolStripButton>("cmdReadConfig").PerformClick();
            return f.getModule().getGUI();
        }

        protected T get<T>(string field)
        {
            return TestPool.get<T>(f, field);
        }

        protected string message()
        {
            return get<ToolStripStatusLabel>("lblMessage").Text;
        }

        public void Dispose()
        {
            if (f != null)
            {
                // The window is only hidden: disposing it would dispose the module windows, which
                // are static and shown in the next main window, as the program has only one.
                f.Hide();
                TestPool.get<ModuleControl>(f, "mod").closePort();
                f = null;
            }
            if (dev != null)
            {
                dev.Dispose();
                dev = null;
            }
        }
    }
}
