namespace BravaFen.UI
{
    partial class GSPortraitsConfigUserControl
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

        #region Code généré par le Concepteur de composants

        /// <summary>
        /// Méthode requise pour la prise en charge du concepteur - ne modifiez pas
        /// le contenu de cette méthode avec l'éditeur de code.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GSPortraitsConfigUserControl));
            this.buttonChangeCute = new System.Windows.Forms.Button();
            this.buttonChangeDark = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonChangeCute
            // 
            this.buttonChangeCute.AccessibleDescription = null;
            this.buttonChangeCute.AccessibleName = null;
            resources.ApplyResources(this.buttonChangeCute, "buttonChangeCute");
            this.buttonChangeCute.BackgroundImage = null;
            this.buttonChangeCute.Font = null;
            this.buttonChangeCute.Name = "buttonChangeCute";
            this.buttonChangeCute.UseVisualStyleBackColor = true;
            this.buttonChangeCute.MouseLeave += new System.EventHandler(this.buttonPicture_MouseLeave);
            this.buttonChangeCute.Click += new System.EventHandler(this.buttonChangeCute_Click);
            this.buttonChangeCute.MouseEnter += new System.EventHandler(this.buttonPicture_MouseEnter);
            // 
            // buttonChangeDark
            // 
            this.buttonChangeDark.AccessibleDescription = null;
            this.buttonChangeDark.AccessibleName = null;
            resources.ApplyResources(this.buttonChangeDark, "buttonChangeDark");
            this.buttonChangeDark.BackgroundImage = null;
            this.buttonChangeDark.Font = null;
            this.buttonChangeDark.Name = "buttonChangeDark";
            this.buttonChangeDark.UseVisualStyleBackColor = true;
            this.buttonChangeDark.MouseLeave += new System.EventHandler(this.buttonPicture_MouseLeave);
            this.buttonChangeDark.Click += new System.EventHandler(this.buttonChangeDark_Click);
            this.buttonChangeDark.MouseEnter += new System.EventHandler(this.buttonPicture_MouseEnter);
            // 
            // label1
            // 
            this.label1.AccessibleDescription = null;
            this.label1.AccessibleName = null;
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // label2
            // 
            this.label2.AccessibleDescription = null;
            this.label2.AccessibleName = null;
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // groupBox1
            // 
            this.groupBox1.AccessibleDescription = null;
            this.groupBox1.AccessibleName = null;
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.BackgroundImage = null;
            this.groupBox1.Controls.Add(this.buttonChangeDark);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.buttonChangeCute);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // GSPortraitsConfigUserControl
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = global::BravaFen.Properties.Resources.Portrait_backg;
            this.Controls.Add(this.groupBox1);
            this.Font = null;
            this.Name = "GSPortraitsConfigUserControl";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button buttonChangeCute;
        private System.Windows.Forms.Button buttonChangeDark;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.GroupBox groupBox1;
    }
}
