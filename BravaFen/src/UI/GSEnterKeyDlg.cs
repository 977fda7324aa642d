using System;

namespace BravaFen.UI
{
    /// <summary>
    /// Asks for a key that unlocks pages of the settings window. The key is checked by the caller.
    /// </summary>
    public class GSEnterKeyDlg : GSTextInputForm
    {
        public GSEnterKeyDlg()
            : base("Register key", "Enter your key:")
        {
        }

        /// <summary>
        /// The typed key.
        /// </summary>
        public string UserKey
        {
            get { return InputText.Trim(); }
        }
    }
}
