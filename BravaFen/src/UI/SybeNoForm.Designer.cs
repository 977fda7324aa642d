namespace BravaFen.UI
{
    partial class SybeNoForm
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
            // components exists only when the designer adds non-visual components; the buttons are
            // disposed by base.Dispose through the Controls collection.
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SybeNoForm));
            this.m_playGameButton = new System.Windows.Forms.Button();
            this.m_settingsButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // m_playGameButton
            // 
            this.m_playGameButton.AccessibleDescription = null;
            this.m_playGameButton.AccessibleName = null;
            resources.ApplyResources(this.m_playGameButton, "m_playGameButton");
            this.m_playGameButton.BackColor = System.Drawing.Color.Transparent;
            this.m_playGameButton.BackgroundImage = null;
            this.m_playGameButton.FlatAppearance.BorderSize = 0;
            this.m_playGameButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.m_playGameButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.m_playGameButton.ForeColor = System.Drawing.Color.White;
            this.m_playGameButton.Image = global::BravaFen.Properties.Resources.EN_PLAY_NORMAL;
            this.m_playGameButton.Name = "m_playGameButton";
            this.m_playGameButton.UseVisualStyleBackColor = false;
            this.m_playGameButton.MouseLeave += new System.EventHandler(this.m_playGameButton_MouseLeave);
            this.m_playGameButton.Click += new System.EventHandler(this.OnPlayGameButton_Click);
            this.m_playGameButton.MouseDown += new System.Windows.Forms.MouseEventHandler(this.m_playGameButton_MouseDown);
            this.m_playGameButton.MouseEnter += new System.EventHandler(this.m_playGameButton_MouseEnter);
            // 
            // m_settingsButton
            // 
            this.m_settingsButton.AccessibleDescription = null;
            this.m_settingsButton.AccessibleName = null;
            resources.ApplyResources(this.m_settingsButton, "m_settingsButton");
            this.m_settingsButton.BackColor = System.Drawing.Color.Transparent;
            this.m_settingsButton.BackgroundImage = null;
            this.m_settingsButton.FlatAppearance.BorderSize = 0;
            this.m_settingsButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.m_settingsButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.m_settingsButton.ForeColor = System.Drawing.Color.White;
            this.m_settingsButton.Image = global::BravaFen.Properties.Resources.EN_SETTINGS_NORMAL;
            this.m_settingsButton.Name = "m_settingsButton";
            this.m_settingsButton.UseVisualStyleBackColor = false;
            this.m_settingsButton.MouseLeave += new System.EventHandler(this.m_settingsButton_MouseLeave);
            this.m_settingsButton.Click += new System.EventHandler(this.OnSettingsButton_Click);
            this.m_settingsButton.MouseDown += new System.Windows.Forms.MouseEventHandler(this.m_settingsButton_MouseDown);
            this.m_settingsButton.MouseEnter += new System.EventHandler(this.m_settingsButton_MouseEnter);
            // 
            // SybeNoForm
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Black;
            this.BackgroundImage = global::BravaFen.Properties.Resources.Launcher_Background_Release;
            this.Controls.Add(this.m_settingsButton);
            this.Controls.Add(this.m_playGameButton);
            this.DoubleBuffered = true;
            this.Font = null;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "SybeNoForm";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SybeNoForm_FormClosing);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Button m_settingsButton;
        #endregion

        private System.Windows.Forms.Button m_playGameButton;
    }
}
