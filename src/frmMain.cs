/*
 * A main window lets the user choose a serial port and a module type, open the port, download a
 * module's config into an editing window, upload it back, and save or load it as a file. On load
 * it builds a ModulePool of known module types and a ModuleControl (mod) that does the port and
 * protocol work. currentModule holds the module whose config window is shown. Combo entry 0 stands
 * for auto-detection, so combo index i maps to pool index i-1. Most handlers end in showPortState
 * or enableButtons, which recompute which toolbar items are usable. The form also serves as the
 * ModuleInterface that config windows use to reach mod and the status bar.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using LMControlV3.modules;
using LMControlV3.gui;
using LMControlV3.Properties;

namespace LMControlV3
{
    public partial class frmMain : Form,ModuleInterface
    {
        /// <summary>
        /// Known module types, filled once in frmMain_Load; combo entries 1..n follow its order.
        /// </summary>
        private ModulePool modulePool;
        private ModuleControl mod;
        /// <summary>
        /// Module whose config window is shown, or null when none is; Upload, Save and Close depend
        /// on it.
        /// </summary>
        private Module currentModule;

        public frmMain()
        {
            InitializeComponent();

            // Each clicked item's position in the menu is used as an index into the selected
            // module's command list.
            drpCommands.DropDownItemClicked += new ToolStripItemClickedEventHandler(drpCommands_DropDownItemClicked);
           
        }

        private void frmMain_Load(object sender, EventArgs e)
        {
            // Order matters: mod must exist before fillComPorts calls enumPorts, the pool before
            // fillModuleList, and the list before loadSettings applies a stored combo index.
            mod = new ModuleControl();
            
            fillModulePool();
            fillComPorts();
            fillModuleList();

            loadSettings();
          
            showPortState();
        }

        private void loadSettings()
        {
            // The stored port name is written as text, so it can name a port that the scan did not
            // list.
            cmbComPort.Text =Settings.Default.comport;
            int m = Settings.Default.module;
            // The stored value is a combo index (0 = AUTO) written by saveSettings; with 7 modules
            // there are 8 entries, so a stored 9 is ignored and the selection is left as it was.
            if (m < cmbModules.Items.Count)
            {
                cmbModules.SelectedIndex = m;
            }
           
        }

        void drpCommands_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // fillCommandsMenu added the items in getCommands order, so item i matches command i.
            int i = drpCommands.DropDownItems.IndexOf(e.ClickedItem);
            StandaloneCommand c= getSelectedModule().getCommands()[i];
            try
            {
                if (c.needConfirmation())
                {                
                    DialogResult r= MessageBox.Show("Execute \""+c.getName()+"\". Confirm?", "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    // Answering No returns without executing anything or showing a message.
                    if (r != DialogResult.Yes) return;
                }
                mod.executeSimpleCommand(c);
                showSuccess(c.getSuccessMessage());
            }
            catch (ModuleException ex)
            {
                showError(ex.Message);
            }
        }

        private void fillModuleList()
        {
            cmbModules.Items.Clear();
            // This placeholder entry is why getSelectedModule and selectModule shift indexes by
            // one.
            cmbModules.Items.Add("-AUTO-");
            foreach(Module m in modulePool.listModules())
            {
                cmbModules.Items.Add(m.getName());
            }
        }

        private void fillComPorts()
        {
            string[] ports = mod.enumPorts();
            cmbComPort.Items.Clear();
            foreach (string cp in ports)
            {
                cmbComPort.Items.Add(cp);
            }
            // With no ports the text is left as it was; loadSettings later replaces it with the
            // stored port anyway.
            if (ports.Length > 0) { cmbComPort.SelectedIndex = 0; }
        }

        private void fillModulePool()
        {
            // The order of addModule calls fixes each type's combo index (LM5 is 1, LM4v3 is 2,
            // and so on), and saved settings store that index, so reordering shifts what a stored
            // index means.
            modulePool= new ModulePool();
            modulePool.addModule(new LM5());
            modulePool.addModule(new LM4v3());
            modulePool.addModule(new LM5Nano());
            modulePool.addModule(new LM6());
            modulePool.addModule(new SQ1());
            modulePool.addModule(new LM7Plus500());
            modulePool.addModule(new LM7Plus700());
        }

        private void enableButtons()
        {
            // Download also works with the port closed while AUTO is selected, because
            // auto-detection is given the port name. Example: port closed, AUTO, no window:
            // Download is enabled, while New, Upload, Save, Close and Commands are disabled.
            cmdReadConfig.Enabled = mod.portIsOpen() || getSelectedModule()==null;
            cmdWriteConfig.Enabled = mod.portIsOpen() && currentModule!=null;
            cmdNew.Enabled = getSelectedModule() != null;
            cmdSave.Enabled = currentModule != null;
            drpCommands.Enabled = mod.portIsOpen();
            cmdRefreshPorts.Enabled = !mod.portIsOpen();
            // The module type is locked while the port is open or a config window is shown.
            cmbModules.Enabled = !mod.portIsOpen() && currentModule == null;
            cmbComPort.Enabled = !mod.portIsOpen();
            cmdClose.Enabled = currentModule != null;
        }

        private void showPortState()
        {
            // The button text names the action a click will perform, not the current state.
            if (mod.portIsOpen())
            {
                cmdPortOpen.Text = "Close";
                cmdPortOpen.BackColor = Color.DarkGreen;              
            }
            else
            {
                cmdPortOpen.Text = "Open";
                cmdPortOpen.BackColor = Color.Red;                
            }
            enableButtons();

        }

        private void cmdPortOpen_Click(object sender, EventArgs e)
        {
            
            // A click toggles the port; the finally block makes the button match the real port
            // state even after a failed open.
            try
            {
                if (mod.portIsOpen())
                {
                    mod.closePort();
                }
                else
                {
                    // module_selected keeps this button disabled while AUTO is selected.
                    mod.openPort(cmbComPort.Text, getSelectedModule()); //open as assigned module
                    fillCommandsMenu(getSelectedModule());
                }
            }
            catch (ModuleException ex)
            {
                showError(ex.Message);
            }
            catch (GUIException gex)
            {
                showError(gex.Message);
            }
            finally
            {
                showPortState();
            }
           
        }

        private void fillCommandsMenu(Module m)
        {
            // Clearing first stops repeated opens from duplicating entries.
            drpCommands.DropDownItems.Clear();
            foreach (StandaloneCommand sc in m.getCommands())
            {
                drpCommands.DropDownItems.Add(sc.getName());
            }
        }

        private Module getSelectedModule()
        {
            // Example: combo index 3 gives pool index 2 (LM5Nano). Both -1 (nothing selected) and
            // 0 (AUTO) give null, which callers treat as auto-detect.
            int i = cmbModules.SelectedIndex;

            if (i < 0) return null;
            if (i == 0) return null; //autodetect
            return modulePool.getModule(i - 1);
        }

        private Module getCurrentModule()
        {
            return currentModule;
        }

        private void showError(String err)
        {
            lblMessage.ForeColor = Color.DarkRed;
            lblMessage.Text = err;
            // Errors stay 4 s and successes 1.5 s, overriding the designer's 2500 ms. Stop then
            // Start restarts the countdown so a new message gets its full time.
            tmrMessage.Interval = 4000;
            tmrMessage.Stop();
            tmrMessage.Start();
            System.Media.SystemSounds.Beep.Play();
        }

        private void showSuccess(String message)
        {
            lblMessage.ForeColor = Color.DarkGreen;
            lblMessage.Text = message;
            tmrMessage.Interval = 1500;
            tmrMessage.Stop();
            tmrMessage.Start();
        }
        private void clearMessage()
        {
            lblMessage.Text = "";
        }

        private void cmdRefreshPorts_Click(object sender, EventArgs e)
        {
            // Typing TEST into the port box and pressing R reloads the saved settings and shows
            // the hidden Test button instead of rescanning ports.
            if (cmbComPort.Text.Equals("TEST"))
            {
                loadSettings();
                cmdTest.Visible = true;
            }
            else { fillComPorts(); }
          
        }

        private void tmrMessage_Tick(object sender, EventArgs e)
        {
            clearMessage();
            // The timer is stopped after one tick, so each message is cleared once.
            tmrMessage.Stop();
        }

        private Form currentForm()
        {
            if (currentModule != null)
            {
                return currentModule.getGUI();
            }
            return null;
        }

        private void closeConfigWindow()
        {
            if (currentModule != null)
            {
                // The module's form is hidden, not disposed; clearing currentModule disables
                // Upload, Save and Close.
                currentForm().Hide();              
                currentModule = null;

                enableButtons();
            }
        }



        private void showConfigWindow(Module m) //creates new
        {
            // Hides any previous module's window before the new one becomes current.
            closeConfigWindow();
            currentModule = m;
            // The form becomes a borderless MDI child with no control box, so it is closed from
            // the toolbar Close button.
            currentForm().MdiParent = this;
            currentForm().FormBorderStyle = FormBorderStyle.None;
            currentForm().Text = m.getName();
            currentForm().MaximizeBox = false;
            currentForm().ControlBox =  false;
            currentForm().MinimizeBox = false;
            currentForm().Visible = true;

            currentForm().Location = new Point(10, 10);

            // Passes this form as the ModuleInterface the window uses for commands and messages.
            m.showConfig(this);

            enableButtons();
        }

        private void fillConfigWindow(byte[] config)//uses current
        {
            // Does nothing when no window is shown.
            if (currentModule == null) return;
            currentModule.showConfig(config,this);
        }

        private void showConfigWindow(Module m, byte[] config)//creates new with config
        {
            showConfigWindow(m);
            fillConfigWindow(config);
        }

        private void readConfig()
        {
            Module m= getSelectedModule();
            byte[] config;

            // Auto-detect path: the detected type is selected in the combo, which also raises
            // module_selected, and its commands fill the menu.
            if (m == null)                                        //autodetection
            {
                ModuleDetectionResult res = mod.detectModule(cmbComPort.Text, modulePool);
                m=res.foundModule;
                config = res.config;
                selectModule(m);
                fillCommandsMenu(getSelectedModule());                    
            }
            else
            { 
                config = mod.readConfig(m);
            }

            // The window is rebuilt even for the same module type. Exceptions from the steps above
            // are not caught here; cmdReadConfig_Click and tmrTest_Tick handle them.
            showConfigWindow(m, config);
            showSuccess("Config received");
            // Stores the port and combo index so the next start restores them.
            saveSettings();
            showPortState();
            enableButtons();
        }

        private void cmdReadConfig_Click(object sender, EventArgs e)
        {
            try
            {
                readConfig();
            }

            catch (ModuleException mex)
            {
                showError(mex.Message);
            }
            catch (GUIException gex)
            {
                showError(gex.Message);
            }
        }

        private void cmdLoad_Click(object sender, EventArgs e)
        {
            try
            {
                OpenFileDialog d = new OpenFileDialog();
                d.Filter = "Light Module Config (*.lmc)|*.lmc|All files (*.*)|*.*";
                d.Multiselect = false; 
                DialogResult r= d.ShowDialog(this);
                // Only Cancel stops here; any other result goes on to load the file.
                if (r == System.Windows.Forms.DialogResult.Cancel) return;

                String fileName = d.FileName;
                // The module type comes from the file via the pool, not from the combo.
                AutoModuleConfig amc= mod.loadConfigFromFile(fileName,modulePool);

                byte[] config = amc.config;
                Module m = amc.m;
                // The module type is locked while the port is open, as enableButtons describes.
                if (mod.portIsOpen() && m != getSelectedModule())
                {
                    throw new GUIException("Close the port to load a config for " + m.getName());
                }
            
                showConfigWindow(m, config);
                selectModule(m);
                showSuccess("Config loaded");
                saveSettings();
            }
           catch (ModuleException mex)
            {
                showError(mex.Message);
            }
            catch (GUIException gex)
            {
                showError(gex.Message);
            }
        }

        private void selectModule(Module m)
        {
            int index = modulePool.findModuleIndex(m);
            // Inverse of getSelectedModule: pool index 2 gives combo index 3. A result of -1 from
            // findModuleIndex would select AUTO.
            cmbModules.SelectedIndex = index + 1;
        }

        private void saveSettings()
        {
            Settings.Default.comport = cmbComPort.Text;
            // Stored as a combo index, matching what loadSettings reads back.
            Settings.Default.module = cmbModules.SelectedIndex;
            Settings.Default.Save();
        }

        /*****************ModuleInterface****************/

        public byte[] executeCommand(Command c)
        {
            // The ModuleInterface methods below let config windows reach the port. This one and
            // sendReceiveDirect let exceptions reach their caller.
            return mod.executeCommand(c);
        }

        public byte[] sendReceiveDirect(byte[] data, int delay)
        {
            return mod.sendReceive(data, delay);
        }
        public bool executeStandaloneCommand(StandaloneCommand c)
        {
            try
            {
                // Unlike the two methods above, a ModuleException here becomes a status message
                // and a false result.
                mod.executeSimpleCommand(c);
                return true;
            }
            catch (ModuleException mex)
            {
                showError(mex.Message);
                return false;
            }
        }

        public void showErrorOnGUI(String s)
        {
            showError(s);
        }
        public void showSuccessOnGUI(String s)
        {
            showSuccess(s);
        }

        private void drpCommands_Click(object sender, EventArgs e)
        {

        }

        private void writeConfig()
        {
            Module m = getCurrentModule();
            // giveConfig takes the edited values from the shown window, so this needs
            // currentModule; the Upload button is enabled only when it is set and the port is
            // open.
            byte[] config = m.giveConfig();
            mod.writeConfig(config, m);
            showSuccess("Config sent to module");
        }

        private void cmdWriteConfig_Click(object sender, EventArgs e)
        {
            try
            {
                writeConfig();
            }
            catch (ModuleException mex)
            {
                showError(mex.Message);
            }
            catch (GUIException gex)
            {
                showError(gex.Message);
            }
        }

        private void cmdSave_Click(object sender, EventArgs e)
        {
            try
            {

                SaveFileDialog d = new SaveFileDialog();
                d.Filter = "Light Module Config (*.lmc)|*.lmc|All files (*.*)|*.*";
                DialogResult r = d.ShowDialog(this);
                if (r == System.Windows.Forms.DialogResult.Cancel) return;

                String fileName = d.FileName;
                // Save is enabled only while currentModule is set.
                Module m = getCurrentModule();
                byte[] config= m.giveConfig();
                mod.saveConfigToFile(config, m, fileName);
                showSuccess("Config saved");
            }
            catch (ModuleException mex)
            {
                showError(mex.Message);
            }
            catch (GUIException gex)
            {
                showError(gex.Message);
            }
 
        }

        private void cmdClose_Click(object sender, EventArgs e)
        {
            closeConfigWindow();
        }

        private void cmdNew_Click(object sender, EventArgs e)
        {
            // Confirmation is asked only when a config window is shown.
            if (currentModule != null)
            {
                DialogResult r = MessageBox.Show("Create a new config and overwrite the current one?", "New Config", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);
                if (r != DialogResult.Yes) return;
            }
            try
            {
                // New is disabled while AUTO is selected; the window is shown without config data.
                Module m = getSelectedModule();       
                showConfigWindow(m);  
            }

            catch (GUIException gex)
            {
                showError(gex.Message);
            }
        }

        /// <summary>
        /// Step that the next tmrTest_Tick will run.
        /// </summary>
        private TestState testState = TestState.READ;
        /// <summary>
        /// True when the test opened the port itself and so must close it at the end.
        /// </summary>
        private bool testClosePort=false;

        private void cmdTest_Click(object sender, EventArgs e)
        {
            // With the port already open, the OPEN step is skipped.
            if (mod.portIsOpen())
            {
                testState = TestState.READ;
                testClosePort = false;
            }
            else
            {
                testState = TestState.OPEN;
                testClosePort = true;//close after test
            }
            
            tmrTest.Start();
        }
        /// <summary>
        /// for testing
        /// </summary>
        enum TestState { OPEN, READ, WRITE, RESET, READ2 };

        private void cmdPortOpenMouseDown(object sender, MouseEventArgs e)
        {
            // A middle click reveals the hidden Test and Find Module buttons.
            if (e.Button == MouseButtons.Middle)
            {
                cmdTest.Visible = true;
                cmdAutoModule.Visible = true;
            }
        }

        private void tmrTest_Tick(object sender, EventArgs e)
        {
            // Each tick stops the timer, runs one step and restarts it, so steps run 250 ms apart.
            // A slow step does not overlap the next one.
            tmrTest.Stop();
            try
            {
                switch (testState)
                {
                    case TestState.OPEN:
                        mod.openPort(cmbComPort.Text, getSelectedModule());
                        showPortState();
                        testState = TestState.READ;
                        break;
                    case TestState.READ:
                        // In AUTO mode readConfig selects the detected type in the combo, so the
                        // RESET step finds a selected module.
                        readConfig();
                        testState = TestState.WRITE;
                        break;
                    case TestState.WRITE:
                        // Sends back the config just read into the window.
                        writeConfig();
                        testState = TestState.RESET;
                        break;
                    case TestState.RESET:
                        mod.executeCommand(getSelectedModule().resetCommand());
                        testState = TestState.READ2;
                        break;
                    case TestState.READ2:
                        // Reads the config again after the reset but does not compare it with the
                        // earlier read.
                        readConfig();
                        showSuccess("Test OK");
                        statusStrip1.BackColor = Color.LightGreen;
                        if (testClosePort)
                        {
                            mod.closePort();
                            showPortState();
                        }
                        tmrTest.Stop();
                        return; //stop
                }
                tmrTest.Start();
            }
            catch (ModuleException mex)
            {
                // Only ModuleException aborts the sequence here; the status bar turns orange-red
                // and a port the test opened is closed.
                showError(mex.Message);
                System.Media.SystemSounds.Beep.Play();
                statusStrip1.BackColor = Color.OrangeRed;
                tmrTest.Stop();
                if (testClosePort)
                {
                    mod.closePort();
                    showPortState();
                }
            }
        }

        /// <summary>
        /// Unlike readConfig, this does not select the module in the combo or fill the commands
        /// menu.
        /// </summary>
        private void cmdAutoModule_Click(object sender, EventArgs e)
        {
            try
            {
                // detectModule takes the port name and the pool and returns the found type
                // together with its config.
                ModuleDetectionResult res = mod.detectModule(cmbComPort.Text, modulePool);
                // showConfigWindow hides the open window before it sets currentModule.
                showConfigWindow(res.foundModule, res.config);
                showSuccess("Config received");
                saveSettings();
            }
            catch (ModuleException mex)
            {
                showError(mex.Message);
            }
            catch (GUIException gex)
            {
                showError(gex.Message);
            }
            // Runs after both success and failure, so the button state is updated either way.
            showPortState();
        }

        private void cmbModules_Click(object sender, EventArgs e)
        {

        }

        private void module_selected(object sender, EventArgs e)
        {
            // Open is disabled while AUTO or nothing is selected; auto-detection goes through
            // Download instead.
            cmdPortOpen.Enabled = (getSelectedModule()!=null); 
            enableButtons();
        }

      


        public Module getModule()
        {
            // Part of ModuleInterface; returns null when no config window is shown.
            return currentModule;
        }
    }
}
