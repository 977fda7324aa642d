namespace BravaFen
{
    partial class GSMainForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GSMainForm));
            BravaFen.ConfigData.GSPortraitConfig gsPortraitConfig1 = new BravaFen.ConfigData.GSPortraitConfig();
            BravaFen.ConfigData.GSCostumeConfig gsCostumeConfig1 = new BravaFen.ConfigData.GSCostumeConfig();
            this.m_tabControl = new System.Windows.Forms.TabControl();
            this.m_ControlsTabPage = new System.Windows.Forms.TabPage();
            this.m_graphicsTabPage = new System.Windows.Forms.TabPage();
            this.m_audioTabPage = new System.Windows.Forms.TabPage();
            this.m_gameOptionsPage = new System.Windows.Forms.TabPage();
            this.m_portraitPage = new System.Windows.Forms.TabPage();
            this.m_costumesPage = new System.Windows.Forms.TabPage();
            this.m_controlsUserControl = new BravaFen.UI.GSControlsUserControl();
            this.m_graphicsUserControl = new BravaFen.UI.GSGraphicsUserControl();
            this.m_audioUserControl = new BravaFen.UI.GSAudioUserControl();
            this.m_portraitConfigUserControl = new BravaFen.UI.GSPortraitsConfigUserControl();
            this.m_costumesUserControl = new BravaFen.UI.GSCostumesUserControl();
            this.m_gameOptionsUserControl = new BravaFen.UI.GSGameOptionsSelectionDlg();
            this.m_saveButton = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonSaveClose = new System.Windows.Forms.Button();
            this.buttonRegisterKey = new System.Windows.Forms.Button();
            this.m_tabControl.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_tabControl
            // 
            this.m_tabControl.AccessibleDescription = null;
            this.m_tabControl.AccessibleName = null;
            resources.ApplyResources(this.m_tabControl, "m_tabControl");
            this.m_tabControl.BackgroundImage = null;
            this.m_tabControl.Controls.Add(this.m_ControlsTabPage);
            this.m_tabControl.Controls.Add(this.m_graphicsTabPage);
            this.m_tabControl.Controls.Add(this.m_audioTabPage);
            this.m_tabControl.Controls.Add(this.m_gameOptionsPage);
            this.m_tabControl.Controls.Add(this.m_portraitPage);
            this.m_tabControl.Controls.Add(this.m_costumesPage);
            this.m_tabControl.Font = null;
            this.m_tabControl.Name = "m_tabControl";
            this.m_tabControl.SelectedIndex = 0;
            // 
            // m_ControlsTabPage
            // 
            this.m_ControlsTabPage.AccessibleDescription = null;
            this.m_ControlsTabPage.AccessibleName = null;
            resources.ApplyResources(this.m_ControlsTabPage, "m_ControlsTabPage");
            this.m_ControlsTabPage.BackgroundImage = null;
            this.m_ControlsTabPage.Font = null;
            this.m_ControlsTabPage.Name = "m_ControlsTabPage";
            this.m_ControlsTabPage.UseVisualStyleBackColor = true;
            // 
            // m_graphicsTabPage
            // 
            this.m_graphicsTabPage.AccessibleDescription = null;
            this.m_graphicsTabPage.AccessibleName = null;
            resources.ApplyResources(this.m_graphicsTabPage, "m_graphicsTabPage");
            this.m_graphicsTabPage.BackgroundImage = null;
            this.m_graphicsTabPage.Font = null;
            this.m_graphicsTabPage.Name = "m_graphicsTabPage";
            this.m_graphicsTabPage.UseVisualStyleBackColor = true;
            // 
            // m_audioTabPage
            // 
            this.m_audioTabPage.AccessibleDescription = null;
            this.m_audioTabPage.AccessibleName = null;
            resources.ApplyResources(this.m_audioTabPage, "m_audioTabPage");
            this.m_audioTabPage.BackgroundImage = null;
            this.m_audioTabPage.Font = null;
            this.m_audioTabPage.Name = "m_audioTabPage";
            this.m_audioTabPage.UseVisualStyleBackColor = true;
            // 
            // m_gameOptionsPage
            // 
            this.m_gameOptionsPage.AccessibleDescription = null;
            this.m_gameOptionsPage.AccessibleName = null;
            resources.ApplyResources(this.m_gameOptionsPage, "m_gameOptionsPage");
            this.m_gameOptionsPage.BackgroundImage = null;
            this.m_gameOptionsPage.Font = null;
            this.m_gameOptionsPage.Name = "m_gameOptionsPage";
            this.m_gameOptionsPage.UseVisualStyleBackColor = true;
            // 
            // m_portraitPage
            // 
            this.m_portraitPage.AccessibleDescription = null;
            this.m_portraitPage.AccessibleName = null;
            resources.ApplyResources(this.m_portraitPage, "m_portraitPage");
            this.m_portraitPage.BackgroundImage = null;
            this.m_portraitPage.Font = null;
            this.m_portraitPage.Name = "m_portraitPage";
            this.m_portraitPage.UseVisualStyleBackColor = true;
            // 
            // m_costumesPage
            // 
            this.m_costumesPage.AccessibleDescription = null;
            this.m_costumesPage.AccessibleName = null;
            resources.ApplyResources(this.m_costumesPage, "m_costumesPage");
            this.m_costumesPage.BackgroundImage = null;
            this.m_costumesPage.Font = null;
            this.m_costumesPage.Name = "m_costumesPage";
            this.m_costumesPage.UseVisualStyleBackColor = true;
            // 
            // m_controlsUserControl
            // 
            this.m_controlsUserControl.AccessibleDescription = null;
            this.m_controlsUserControl.AccessibleName = null;
            resources.ApplyResources(this.m_controlsUserControl, "m_controlsUserControl");
            this.m_controlsUserControl.BackColor = System.Drawing.SystemColors.Control;
            this.m_controlsUserControl.BackgroundImage = null;
            this.m_controlsUserControl.Config = null;
            this.m_controlsUserControl.DuplicatesAllowed = false;
            this.m_controlsUserControl.Font = null;
            this.m_controlsUserControl.ForceFeedbackEnabled = false;
            this.m_controlsUserControl.HasValidSettings = false;
            this.m_controlsUserControl.InputGameMode = BravaFen.ConfigData.GSControlsConfig.eInputGameMode.AUTO_TWO;
            this.m_controlsUserControl.InputLayoutsPath = "C:\\Program Files (x86)\\Microsoft Visual Studio 9.0\\Common7\\IDE";
            this.m_controlsUserControl.Modified = false;
            this.m_controlsUserControl.Name = "m_controlsUserControl";
            this.m_controlsUserControl.UserInputLayoutPath = "C:\\Program Files (x86)\\Microsoft Visual Studio 9.0\\Common7\\IDE";
            // 
            // m_graphicsUserControl
            // 
            this.m_graphicsUserControl.AccessibleDescription = null;
            this.m_graphicsUserControl.AccessibleName = null;
            resources.ApplyResources(this.m_graphicsUserControl, "m_graphicsUserControl");
            this.m_graphicsUserControl.BackColor = System.Drawing.SystemColors.Control;
            this.m_graphicsUserControl.Config = null;
            this.m_graphicsUserControl.Font = null;
            this.m_graphicsUserControl.Modified = false;
            this.m_graphicsUserControl.Name = "m_graphicsUserControl";
            // 
            // m_audioUserControl
            // 
            this.m_audioUserControl.AccessibleDescription = null;
            this.m_audioUserControl.AccessibleName = null;
            resources.ApplyResources(this.m_audioUserControl, "m_audioUserControl");
            this.m_audioUserControl.BackColor = System.Drawing.SystemColors.Control;
            this.m_audioUserControl.Config = null;
            this.m_audioUserControl.Font = null;
            this.m_audioUserControl.MinimumSize = new System.Drawing.Size(547, 486);
            this.m_audioUserControl.Modified = false;
            this.m_audioUserControl.Name = "m_audioUserControl";
            // 
            // m_portraitConfigUserControl
            // 
            this.m_portraitConfigUserControl.AccessibleDescription = null;
            this.m_portraitConfigUserControl.AccessibleName = null;
            resources.ApplyResources(this.m_portraitConfigUserControl, "m_portraitConfigUserControl");
            this.m_portraitConfigUserControl.BackColor = System.Drawing.SystemColors.Control;
            gsPortraitConfig1.WorkingDirectory = "C:\\Users\\player\\Documents\\Giana Sisters - Twisted Dreams\\Portrait";
            this.m_portraitConfigUserControl.Config = gsPortraitConfig1;
            this.m_portraitConfigUserControl.Font = null;
            this.m_portraitConfigUserControl.Modified = false;
            this.m_portraitConfigUserControl.Name = "m_portraitConfigUserControl";
            // 
            // m_costumesUserControl
            // 
            this.m_costumesUserControl.AccessibleDescription = null;
            this.m_costumesUserControl.AccessibleName = null;
            resources.ApplyResources(this.m_costumesUserControl, "m_costumesUserControl");
            this.m_costumesUserControl.BackgroundImage = null;
            gsCostumeConfig1.Costumes = ((System.Collections.Generic.List<string>)(resources.GetObject("gsCostumeConfig1.Costumes")));
            this.m_costumesUserControl.Config = gsCostumeConfig1;
            this.m_costumesUserControl.Font = null;
            this.m_costumesUserControl.Modified = false;
            this.m_costumesUserControl.Name = "m_costumesUserControl";
            // 
            // m_gameOptionsUserControl
            // 
            this.m_gameOptionsUserControl.AccessibleDescription = null;
            this.m_gameOptionsUserControl.AccessibleName = null;
            resources.ApplyResources(this.m_gameOptionsUserControl, "m_gameOptionsUserControl");
            this.m_gameOptionsUserControl.Font = null;
            this.m_gameOptionsUserControl.Modified = true;
            this.m_gameOptionsUserControl.Name = "m_gameOptionsUserControl";
            // 
            // m_saveButton
            // 
            this.m_saveButton.AccessibleDescription = null;
            this.m_saveButton.AccessibleName = null;
            resources.ApplyResources(this.m_saveButton, "m_saveButton");
            this.m_saveButton.BackgroundImage = null;
            this.m_saveButton.Font = null;
            this.m_saveButton.Name = "m_saveButton";
            this.m_saveButton.UseVisualStyleBackColor = true;
            this.m_saveButton.Click += new System.EventHandler(this.OnSaveButton_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.AccessibleDescription = null;
            this.buttonCancel.AccessibleName = null;
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.BackgroundImage = null;
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Font = null;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // buttonSaveClose
            // 
            this.buttonSaveClose.AccessibleDescription = null;
            this.buttonSaveClose.AccessibleName = null;
            resources.ApplyResources(this.buttonSaveClose, "buttonSaveClose");
            this.buttonSaveClose.BackgroundImage = null;
            this.buttonSaveClose.Font = null;
            this.buttonSaveClose.Name = "buttonSaveClose";
            this.buttonSaveClose.UseVisualStyleBackColor = true;
            this.buttonSaveClose.Click += new System.EventHandler(this.OnSaveClose_Click);
            // 
            // buttonRegisterKey
            // 
            this.buttonRegisterKey.AccessibleDescription = null;
            this.buttonRegisterKey.AccessibleName = null;
            resources.ApplyResources(this.buttonRegisterKey, "buttonRegisterKey");
            this.buttonRegisterKey.BackgroundImage = null;
            this.buttonRegisterKey.Font = null;
            this.buttonRegisterKey.Name = "buttonRegisterKey";
            this.buttonRegisterKey.UseVisualStyleBackColor = true;
            this.buttonRegisterKey.Click += new System.EventHandler(this.UI_OnRegisterKeyButton_Click);
            // 
            // GSMainForm
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.BackgroundImage = null;
            this.Controls.Add(this.buttonRegisterKey);
            this.Controls.Add(this.buttonSaveClose);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.m_saveButton);
            this.Controls.Add(this.m_tabControl);
            this.Font = null;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "GSMainForm";
            this.m_tabControl.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TabControl m_tabControl;
        private System.Windows.Forms.TabPage m_ControlsTabPage;
        private System.Windows.Forms.TabPage m_graphicsTabPage;
        private System.Windows.Forms.TabPage m_audioTabPage;
        private BravaFen.UI.GSGraphicsUserControl m_graphicsUserControl;
        private BravaFen.UI.GSControlsUserControl m_controlsUserControl;
        private System.Windows.Forms.Button m_saveButton;
        private BravaFen.UI.GSAudioUserControl m_audioUserControl;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonSaveClose;
        private System.Windows.Forms.Button buttonRegisterKey;
        private System.Windows.Forms.TabPage m_portraitPage;
        private BravaFen.UI.GSPortraitsConfigUserControl m_portraitConfigUserControl;
        private System.Windows.Forms.TabPage m_costumesPage;
        private BravaFen.UI.GSCostumesUserControl m_costumesUserControl;
        private System.Windows.Forms.TabPage m_gameOptionsPage;
        private BravaFen.UI.GSGameOptionsSelectionDlg m_gameOptionsUserControl;
    }
}
