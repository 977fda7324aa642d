namespace BravaFen.UI
{
    partial class GSDirectXSelectForm
    {
        /// <summary>
        /// Variable nécessaire au concepteur.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Nettoyage des ressources utilisées.
        /// </summary>
        /// <param name="disposing">true si les ressources managées doivent être supprimées ; sinon, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Code généré par le Concepteur Windows Form

        /// <summary>
        /// Méthode requise pour la prise en charge du concepteur - ne modifiez pas
        /// le contenu de cette méthode avec l'éditeur de code.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GSDirectXSelectForm));
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.buttonDX11 = new System.Windows.Forms.Button();
            this.buttonDX9 = new System.Windows.Forms.Button();
            this.SuspendLayout();

            // 
            // label1
            // 
            this.label1.AccessibleDescription = null;
            this.label1.AccessibleName = null;
            resources.ApplyResources(this.label1, "label1");
            this.label1.Font = null;
            this.label1.Name = "label1";
            // 
            // label2
            // 
            this.label2.AccessibleDescription = null;
            this.label2.AccessibleName = null;
            resources.ApplyResources(this.label2, "label2");
            this.label2.Font = null;
            this.label2.Name = "label2";
            // 
            // buttonDX11
            // 
            this.buttonDX11.AccessibleDescription = null;
            this.buttonDX11.AccessibleName = null;
            resources.ApplyResources(this.buttonDX11, "buttonDX11");
            this.buttonDX11.BackgroundImage = global::BravaFen.Properties.Resources.directx_right;
            this.buttonDX11.FlatAppearance.BorderSize = 0;
            this.buttonDX11.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.buttonDX11.FlatAppearance.MouseOverBackColor = System.Drawing.Color.White;
            this.buttonDX11.ForeColor = System.Drawing.Color.FromArgb(135, 205, 31);
            this.buttonDX11.Name = "buttonDX11";
            this.buttonDX11.UseVisualStyleBackColor = true;
            this.buttonDX11.MouseLeave += new System.EventHandler(this.buttonDX11_MouseLeave);
            this.buttonDX11.Click += new System.EventHandler(this.buttonDX11_Click);
            this.buttonDX11.MouseEnter += new System.EventHandler(this.buttonDX11_MouseEnter);
            // 
            // buttonDX9
            // 
            this.buttonDX9.AccessibleDescription = null;
            this.buttonDX9.AccessibleName = null;
            resources.ApplyResources(this.buttonDX9, "buttonDX9");
            this.buttonDX9.BackgroundImage = global::BravaFen.Properties.Resources.directx_left;
            this.buttonDX9.FlatAppearance.BorderSize = 0;
            this.buttonDX9.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.buttonDX9.FlatAppearance.MouseOverBackColor = System.Drawing.Color.White;
            this.buttonDX9.ForeColor = System.Drawing.Color.FromArgb(135, 205, 31);
            this.buttonDX9.Name = "buttonDX9";
            this.buttonDX9.UseVisualStyleBackColor = true;
            this.buttonDX9.MouseLeave += new System.EventHandler(this.buttonDX9_MouseLeave);
            this.buttonDX9.Click += new System.EventHandler(this.buttonDX9_Click);
            this.buttonDX9.MouseEnter += new System.EventHandler(this.buttonDX9_MouseEnter);
            // 
            // GSDirectXSelectForm
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Black;
            this.BackgroundImage = null;
            this.ControlBox = false;
            this.Controls.Add(this.buttonDX11);
            this.Controls.Add(this.buttonDX9);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label2);
            this.ForeColor = System.Drawing.Color.White;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "GSDirectXSelectForm";
            this.ShowInTaskbar = false;
            this.TopMost = true;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.GSDirectXSelectForm_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button buttonDX11;
        private System.Windows.Forms.Button buttonDX9;
    }
}
