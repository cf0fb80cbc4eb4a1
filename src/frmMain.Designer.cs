namespace LMControlV3
{
    partial class frmMain
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
            this.mainStrip = new System.Windows.Forms.ToolStrip();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.cmbComPort = new System.Windows.Forms.ToolStripComboBox();
            this.cmdRefreshPorts = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.cmdPortOpen = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.cmdReadConfig = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.cmdWriteConfig = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.cmdNew = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this.cmdSave = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.cmdLoad = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripLabel2 = new System.Windows.Forms.ToolStripLabel();
            this.cmbModules = new System.Windows.Forms.ToolStripComboBox();
            this.cmdClose = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.drpCommands = new System.Windows.Forms.ToolStripDropDownButton();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.lblMessage = new System.Windows.Forms.ToolStripStatusLabel();
            this.tmrMessage = new System.Windows.Forms.Timer(this.components);
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.cmdTest = new System.Windows.Forms.Button();
            this.tmrTest = new System.Windows.Forms.Timer(this.components);
            this.cmdAutoModule = new System.Windows.Forms.Button();
            this.mainStrip.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainStrip
            // 
            this.mainStrip.AutoSize = false;
            this.mainStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabel1,
            this.cmbComPort,
            this.cmdRefreshPorts,
            this.toolStripSeparator7,
            this.cmdPortOpen,
            this.toolStripSeparator1,
            this.cmdReadConfig,
            this.toolStripSeparator4,
            this.cmdWriteConfig,
            this.toolStripSeparator5,
            this.cmdNew,
            this.toolStripSeparator9,
            this.cmdSave,
            this.toolStripSeparator8,
            this.cmdLoad,
            this.toolStripSeparator2,
            this.toolStripLabel2,
            this.cmbModules,
            this.cmdClose,
            this.toolStripSeparator3,
            this.drpCommands,
            this.toolStripSeparator6});
            this.mainStrip.Location = new System.Drawing.Point(0, 0);
            this.mainStrip.Name = "mainStrip";
            this.mainStrip.Size = new System.Drawing.Size(905, 29);
            this.mainStrip.TabIndex = 1;
            this.mainStrip.Text = "toolStrip1";
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Size = new System.Drawing.Size(36, 26);
            this.toolStripLabel1.Text = "Com:";
            // 
            // cmbComPort
            // 
            this.cmbComPort.AutoSize = false;
            this.cmbComPort.Name = "cmbComPort";
            this.cmbComPort.Size = new System.Drawing.Size(75, 23);
            // 
            // cmdRefreshPorts
            // 
            this.cmdRefreshPorts.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.cmdRefreshPorts.Image = ((System.Drawing.Image)(resources.GetObject("cmdRefreshPorts.Image")));
            this.cmdRefreshPorts.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdRefreshPorts.Name = "cmdRefreshPorts";
            this.cmdRefreshPorts.Size = new System.Drawing.Size(23, 26);
            this.cmdRefreshPorts.Text = "R";
            this.cmdRefreshPorts.Click += new System.EventHandler(this.cmdRefreshPorts_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(6, 29);
            // 
            // cmdPortOpen
            // 
            this.cmdPortOpen.BackColor = System.Drawing.Color.Red;
            this.cmdPortOpen.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.cmdPortOpen.Image = ((System.Drawing.Image)(resources.GetObject("cmdPortOpen.Image")));
            this.cmdPortOpen.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdPortOpen.Name = "cmdPortOpen";
            this.cmdPortOpen.Size = new System.Drawing.Size(40, 26);
            this.cmdPortOpen.Text = "Open";
            this.cmdPortOpen.ToolTipText = "Open Port";
            this.cmdPortOpen.Click += new System.EventHandler(this.cmdPortOpen_Click);
            this.cmdPortOpen.MouseDown += new System.Windows.Forms.MouseEventHandler(this.cmdPortOpenMouseDown);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 29);
            // 
            // cmdReadConfig
            // 
            this.cmdReadConfig.Image = global::LMControlV3.Properties.Resources.download;
            this.cmdReadConfig.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdReadConfig.Name = "cmdReadConfig";
            this.cmdReadConfig.Size = new System.Drawing.Size(81, 26);
            this.cmdReadConfig.Text = "Download";
            this.cmdReadConfig.ToolTipText = "Download from Module";
            this.cmdReadConfig.Click += new System.EventHandler(this.cmdReadConfig_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 29);
            // 
            // cmdWriteConfig
            // 
            this.cmdWriteConfig.Enabled = false;
            this.cmdWriteConfig.Image = global::LMControlV3.Properties.Resources.upload;
            this.cmdWriteConfig.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdWriteConfig.Name = "cmdWriteConfig";
            this.cmdWriteConfig.Size = new System.Drawing.Size(65, 26);
            this.cmdWriteConfig.Text = "Upload";
            this.cmdWriteConfig.ToolTipText = "Upload to Module";
            this.cmdWriteConfig.Click += new System.EventHandler(this.cmdWriteConfig_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(6, 29);
            // 
            // cmdNew
            // 
            this.cmdNew.Image = global::LMControlV3.Properties.Resources._new;
            this.cmdNew.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdNew.Name = "cmdNew";
            this.cmdNew.Size = new System.Drawing.Size(51, 26);
            this.cmdNew.Text = "New";
            this.cmdNew.Click += new System.EventHandler(this.cmdNew_Click);
            // 
            // toolStripSeparator9
            // 
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            this.toolStripSeparator9.Size = new System.Drawing.Size(6, 29);
            // 
            // cmdSave
            // 
            this.cmdSave.Enabled = false;
            this.cmdSave.Image = global::LMControlV3.Properties.Resources.save;
            this.cmdSave.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdSave.Name = "cmdSave";
            this.cmdSave.Size = new System.Drawing.Size(51, 26);
            this.cmdSave.Text = "Save";
            this.cmdSave.ToolTipText = "Save config to file";
            this.cmdSave.Click += new System.EventHandler(this.cmdSave_Click);
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            this.toolStripSeparator8.Size = new System.Drawing.Size(6, 29);
            // 
            // cmdLoad
            // 
            this.cmdLoad.Image = global::LMControlV3.Properties.Resources.open;
            this.cmdLoad.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdLoad.Name = "cmdLoad";
            this.cmdLoad.Size = new System.Drawing.Size(56, 26);
            this.cmdLoad.Text = "Open";
            this.cmdLoad.ToolTipText = "Open config file";
            this.cmdLoad.Click += new System.EventHandler(this.cmdLoad_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 29);
            // 
            // toolStripLabel2
            // 
            this.toolStripLabel2.Name = "toolStripLabel2";
            this.toolStripLabel2.Size = new System.Drawing.Size(51, 26);
            this.toolStripLabel2.Text = "Module:";
            // 
            // cmbModules
            // 
            this.cmbModules.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbModules.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmbModules.Name = "cmbModules";
            this.cmbModules.Size = new System.Drawing.Size(121, 29);
            this.cmbModules.SelectedIndexChanged += new System.EventHandler(this.module_selected);
            this.cmbModules.Click += new System.EventHandler(this.cmbModules_Click);
            // 
            // cmdClose
            // 
            this.cmdClose.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdClose.Image = global::LMControlV3.Properties.Resources.close;
            this.cmdClose.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdClose.Name = "cmdClose";
            this.cmdClose.Size = new System.Drawing.Size(23, 26);
            this.cmdClose.Text = "Close Module";
            this.cmdClose.Click += new System.EventHandler(this.cmdClose_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 29);
            // 
            // drpCommands
            // 
            this.drpCommands.Image = global::LMControlV3.Properties.Resources.Executable;
            this.drpCommands.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.drpCommands.Name = "drpCommands";
            this.drpCommands.Size = new System.Drawing.Size(98, 26);
            this.drpCommands.Text = "Commands";
            this.drpCommands.Click += new System.EventHandler(this.drpCommands_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(6, 29);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.lblMessage});
            this.statusStrip1.Location = new System.Drawing.Point(0, 591);
            this.statusStrip1.MinimumSize = new System.Drawing.Size(0, 30);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(905, 30);
            this.statusStrip1.SizingGrip = false;
            this.statusStrip1.Stretch = false;
            this.statusStrip1.TabIndex = 2;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // lblMessage
            // 
            this.lblMessage.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(0, 25);
            // 
            // tmrMessage
            // 
            this.tmrMessage.Interval = 2500;
            this.tmrMessage.Tick += new System.EventHandler(this.tmrMessage_Tick);
            // 
            // cmdTest
            // 
            this.cmdTest.Location = new System.Drawing.Point(764, 32);
            this.cmdTest.Name = "cmdTest";
            this.cmdTest.Size = new System.Drawing.Size(75, 23);
            this.cmdTest.TabIndex = 4;
            this.cmdTest.Text = "&Test";
            this.cmdTest.UseVisualStyleBackColor = true;
            this.cmdTest.Visible = false;
            this.cmdTest.Click += new System.EventHandler(this.cmdTest_Click);
            // 
            // tmrTest
            // 
            this.tmrTest.Interval = 250;
            this.tmrTest.Tick += new System.EventHandler(this.tmrTest_Tick);
            // 
            // cmdAutoModule
            // 
            this.cmdAutoModule.Location = new System.Drawing.Point(764, 61);
            this.cmdAutoModule.Name = "cmdAutoModule";
            this.cmdAutoModule.Size = new System.Drawing.Size(75, 23);
            this.cmdAutoModule.TabIndex = 6;
            this.cmdAutoModule.Text = "Find Module";
            this.cmdAutoModule.UseVisualStyleBackColor = true;
            this.cmdAutoModule.Visible = false;
            this.cmdAutoModule.Click += new System.EventHandler(this.cmdAutoModule_Click);
            // 
            // frmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(905, 621);
            this.Controls.Add(this.cmdAutoModule);
            this.Controls.Add(this.cmdTest);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.mainStrip);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.IsMdiContainer = true;
            this.MaximizeBox = false;
            this.Name = "frmMain";
            this.Text = "LM-Control 3 - lightmodules.example";
            this.Load += new System.EventHandler(this.frmMain_Load);
            this.mainStrip.ResumeLayout(false);
            this.mainStrip.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
        private System.Windows.Forms.ToolStrip mainStrip;
        private System.Windows.Forms.ToolStripLabel toolStripLabel1;
        private System.Windows.Forms.ToolStripComboBox cmbComPort;
        private System.Windows.Forms.ToolStripButton cmdRefreshPorts;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton cmdReadConfig;
        private System.Windows.Forms.ToolStripButton cmdWriteConfig;
        private System.Windows.Forms.ToolStripButton cmdSave;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripLabel toolStripLabel2;
        private System.Windows.Forms.ToolStripButton cmdPortOpen;
        private System.Windows.Forms.ToolStripComboBox cmbModules;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel lblMessage;
        private System.Windows.Forms.Timer tmrMessage;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;       
        private System.Windows.Forms.ToolStripDropDownButton drpCommands;     
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        private System.Windows.Forms.ToolStripButton cmdLoad;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
        private System.Windows.Forms.ToolStripButton cmdClose;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.ToolStripButton cmdNew;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator9;
        private System.Windows.Forms.Button cmdTest;
        private System.Windows.Forms.Timer tmrTest;
        private System.Windows.Forms.Button cmdAutoModule;
       
      
    }
}
