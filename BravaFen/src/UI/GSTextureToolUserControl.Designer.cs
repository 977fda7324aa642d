using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace BravaFen.UI {

    public partial class GSTextureToolUserControl : Form {

        private IContainer components;

        private Button buttonSelectImage;

        private PictureBox pictureBox1;

        private Button button1;

        private Button cancelButton;

        private GroupBox groupBox1;

        private Button buttonClearPicture;

        private GroupBox groupBox2;

        protected override void Dispose(bool disposing) {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(GSTextureToolUserControl));
            buttonSelectImage = new Button();
            pictureBox1 = new PictureBox();
            button1 = new Button();
            cancelButton = new Button();
            groupBox1 = new GroupBox();
            buttonClearPicture = new Button();
            groupBox2 = new GroupBox();
            ((ISupportInitialize)pictureBox1).BeginInit();
            groupBox1.SuspendLayout();
            groupBox2.SuspendLayout();
            SuspendLayout();
            buttonSelectImage.AccessibleDescription = null;
            buttonSelectImage.AccessibleName = null;
            componentResourceManager.ApplyResources(buttonSelectImage, "buttonSelectImage");
            buttonSelectImage.BackgroundImage = null;
            buttonSelectImage.Font = null;
            buttonSelectImage.Name = "buttonSelectImage";
            buttonSelectImage.UseVisualStyleBackColor = true;
            buttonSelectImage.Click += new EventHandler(buttonSelectImage_Click);
            pictureBox1.AccessibleDescription = null;
            pictureBox1.AccessibleName = null;
            componentResourceManager.ApplyResources(pictureBox1, "pictureBox1");
            pictureBox1.BackColor = Color.Black;
            pictureBox1.BackgroundImage = null;
            pictureBox1.BorderStyle = BorderStyle.Fixed3D;
            pictureBox1.Font = null;
            pictureBox1.ImageLocation = null;
            pictureBox1.Name = "pictureBox1";
            pictureBox1.TabStop = false;
            pictureBox1.MouseMove += new MouseEventHandler(pictureBox1_MouseMove);
            pictureBox1.MouseDown += new MouseEventHandler(pictureBox1_MouseDown);
            pictureBox1.Paint += new PaintEventHandler(pictureBox1_Paint);
            pictureBox1.MouseUp += new MouseEventHandler(pictureBox1_MouseUp);
            button1.AccessibleDescription = null;
            button1.AccessibleName = null;
            componentResourceManager.ApplyResources(button1, "button1");
            button1.BackgroundImage = null;
            button1.DialogResult = DialogResult.OK;
            button1.Font = null;
            button1.Name = "button1";
            button1.UseVisualStyleBackColor = true;
            button1.Click += new EventHandler(buttonOnOk);
            cancelButton.AccessibleDescription = null;
            cancelButton.AccessibleName = null;
            componentResourceManager.ApplyResources(cancelButton, "cancelButton");
            cancelButton.BackgroundImage = null;
            cancelButton.DialogResult = DialogResult.Cancel;
            cancelButton.Font = null;
            cancelButton.Name = "cancelButton";
            cancelButton.UseVisualStyleBackColor = true;
            groupBox1.AccessibleDescription = null;
            groupBox1.AccessibleName = null;
            componentResourceManager.ApplyResources(groupBox1, "groupBox1");
            groupBox1.BackgroundImage = null;
            groupBox1.Controls.Add(buttonClearPicture);
            groupBox1.Controls.Add(buttonSelectImage);
            groupBox1.Font = null;
            groupBox1.Name = "groupBox1";
            groupBox1.TabStop = false;
            buttonClearPicture.AccessibleDescription = null;
            buttonClearPicture.AccessibleName = null;
            componentResourceManager.ApplyResources(buttonClearPicture, "buttonClearPicture");
            buttonClearPicture.BackgroundImage = null;
            buttonClearPicture.Font = null;
            buttonClearPicture.Name = "buttonClearPicture";
            buttonClearPicture.UseVisualStyleBackColor = true;
            buttonClearPicture.Click += new EventHandler(buttonClearPicture_Click);
            groupBox2.AccessibleDescription = null;
            groupBox2.AccessibleName = null;
            componentResourceManager.ApplyResources(groupBox2, "groupBox2");
            groupBox2.BackgroundImage = null;
            groupBox2.Controls.Add(cancelButton);
            groupBox2.Controls.Add(button1);
            groupBox2.Font = null;
            groupBox2.Name = "groupBox2";
            groupBox2.TabStop = false;
            AccessibleDescription = null;
            AccessibleName = null;
            componentResourceManager.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            BackgroundImage = null;
            Controls.Add(groupBox2);
            Controls.Add(groupBox1);
            Controls.Add(pictureBox1);
            Font = null;
            FormBorderStyle = FormBorderStyle.Fixed3D;
            Name = "GSTextureToolUserControl";
            SizeGripStyle = SizeGripStyle.Hide;
            ((ISupportInitialize)pictureBox1).EndInit();
            groupBox1.ResumeLayout(false);
            groupBox2.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
