/*
 * Builds a fixed-size dialog with a prompt, a text box and OK and Cancel buttons. The constructor
 * sets the title and the prompt. Subclasses override IsInputValid to keep the dialog open on text
 * they refuse. OK closes only after that check passes, while Cancel closes through its own
 * DialogResult.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace BravaFen.UI
{
    /// <summary>
    /// A small dialog asking for one line of text, with OK and Cancel. GSNewLayoutNameForm and
    /// GSEnterKeyDlg are built on it.
    /// </summary>
    public class GSTextInputForm : Form
    {
        #region Private

        private Label m_promptLabel;
        private TextBox m_textBox;
        private Button m_okButton;
        private Button m_cancelButton;

        #endregion

        #region Constructors

        public GSTextInputForm(string _title, string _prompt)
        {
            InitializeComponent();

            // The title is the game name, a space and _title, so a dialog given "New layout" shows
            // DEFAULT_GAME_NAME followed by " New layout".
            Text = GSMainForm.DEFAULT_GAME_NAME + " " + _title;
            m_promptLabel.Text = _prompt;
        }

        #endregion

        #region Properties

        /// <summary>
        /// The typed text, never null.
        /// </summary>
        protected string InputText
        {
            get { return m_textBox.Text; }
        }

        #endregion

        #region Event handlers

        /// <summary>
        /// Closes with OK unless IsInputValid refuses the text.
        /// </summary>
        private void OnOkButton_Click(object sender, EventArgs e)
        {
            // Pressing Enter also comes here, since the OK button is the AcceptButton; refused
            // text leaves the dialog open with the text kept.
            if (IsInputValid())
            {
                DialogResult = DialogResult.OK;
                Close();
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Any text is accepted unless a dialog says otherwise.
        /// </summary>
        protected virtual bool IsInputValid()
        {
            return true;
        }

        private void InitializeComponent()
        {
            m_promptLabel = new Label();
            m_textBox = new TextBox();
            m_okButton = new Button();
            m_cancelButton = new Button();
            SuspendLayout();

            m_promptLabel.AutoSize = true;
            m_promptLabel.Location = new Point(12, 15);
            m_promptLabel.Name = "m_promptLabel";

            m_textBox.Location = new Point(12, 40);
            m_textBox.Name = "m_textBox";
            m_textBox.Size = new Size(300, 20);

            m_okButton.Location = new Point(156, 75);
            m_okButton.Name = "m_okButton";
            m_okButton.Size = new Size(75, 25);
            m_okButton.Text = "OK";
            m_okButton.Click += new EventHandler(OnOkButton_Click);

            m_cancelButton.DialogResult = DialogResult.Cancel;
            m_cancelButton.Location = new Point(237, 75);
            m_cancelButton.Name = "m_cancelButton";
            m_cancelButton.Size = new Size(75, 25);
            m_cancelButton.Text = "Cancel";

            AcceptButton = m_okButton;
            CancelButton = m_cancelButton;
            ClientSize = new Size(324, 112);
            Controls.Add(m_promptLabel);
            Controls.Add(m_textBox);
            Controls.Add(m_okButton);
            Controls.Add(m_cancelButton);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "GSTextInputForm";
            StartPosition = FormStartPosition.CenterParent;
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
    }
}
