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
            buttonSelectImage.AccessibleDescription = (string)null;
            buttonSelectImage.AccessibleName = (string)null;
            componentResourceManager.ApplyResources((object)buttonSelectImage, "buttonSelectImage");
            buttonSelectImage.BackgroundImage = (Image)null;
            buttonSelectImage.Font = (Font)null;
            buttonSelectImage.Name = "buttonSelectImage";
            buttonSelectImage.UseVisualStyleBackColor = true;
            buttonSelectImage.Click += new EventHandler(buttonSelectImage_Click);
            pictureBox1.AccessibleDescription = (string)null;
            pictureBox1.AccessibleName = (string)null;
            componentResourceManager.ApplyResources((object)pictureBox1, "pictureBox1");
            pictureBox1.BackColor = Color.Black;
            pictureBox1.BackgroundImage = (Image)null;
            pictureBox1.BorderStyle = BorderStyle.Fixed3D;
            pictureBox1.Font = (Font)null;
            pictureBox1.ImageLocation = (string)null;
            pictureBox1.Name = "pictureBox1";
            pictureBox1.TabStop = false;
            pictureBox1.MouseMove += new MouseEventHandler(pictureBox1_MouseMove);
            pictureBox1.MouseDown += new MouseEventHandler(pictureBox1_MouseDown);
            pictureBox1.Paint += new PaintEventHandler(pictureBox1_Paint);
            pictureBox1.MouseUp += new MouseEventHandler(pictureBox1_MouseUp);
            button1.AccessibleDescription = (string)null;
            button1.AccessibleName = (string)null;
            componentResourceManager.ApplyResources((object)button1, "button1");
            button1.BackgroundImage = (Image)null;
            button1.DialogResult = DialogResult.OK;
            button1.Font = (Font)null;
            button1.Name = "button1";
            button1.UseVisualStyleBackColor = true;
            button1.Click += new EventHandler(buttonOnOk);
            cancelButton.AccessibleDescription = (string)null;
            cancelButton.AccessibleName = (string)null;
            componentResourceManager.ApplyResources((object)cancelButton, "cancelButton");
            cancelButton.BackgroundImage = (Image)null;
            cancelButton.DialogResult = DialogResult.Cancel;
            cancelButton.Font = (Font)null;
            cancelButton.Name = "cancelButton";
            cancelButton.UseVisualStyleBackColor = true;
            groupBox1.AccessibleDescription = (string)null;
            groupBox1.AccessibleName = (string)null;
            componentResourceManager.ApplyResources((object)groupBox1, "groupBox1");
            groupBox1.BackgroundImage = (Image)null;
            groupBox1.Controls.Add((Control)buttonClearPicture);
            groupBox1.Controls.Add((Control)buttonSelectImage);
            groupBox1.Font = (Font)null;
            groupBox1.Name = "groupBox1";
            groupBox1.TabStop = false;
            buttonClearPicture.AccessibleDescription = (string)null;
            buttonClearPicture.AccessibleName = (string)null;
            componentResourceManager.ApplyResources((object)buttonClearPicture, "buttonClearPicture");
            buttonClearPicture.BackgroundImage = (Image)null;
            buttonClearPicture.Font = (Font)null;
            buttonClearPicture.Name = "buttonClearPicture";
            buttonClearPicture.UseVisualStyleBackColor = true;
            buttonClearPicture.Click += new EventHandler(buttonClearPicture_Click);
            groupBox2.AccessibleDescription = (string)null;
            groupBox2.AccessibleName = (string)null;
            componentResourceManager.ApplyResources((object)groupBox2, "groupBox2");
            groupBox2.BackgroundImage = (Image)null;
            groupBox2.Controls.Add((Control)cancelButton);
            groupBox2.Controls.Add((Control)button1);
            groupBox2.Font = (Font)null;
            groupBox2.Name = "groupBox2";
            groupBox2.TabStop = false;
            AccessibleDescription = (string)null;
            AccessibleName = (string)null;
            componentResourceManager.ApplyResources((object)this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            BackgroundImage = (Image)null;
            Controls.Add((Control)groupBox2);
            Controls.Add((Control)groupBox1);
            Controls.Add((Control)pictureBox1);
            Font = (Font)null;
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
