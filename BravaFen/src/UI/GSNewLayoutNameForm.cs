using System;
using System.Windows.Forms;

namespace BravaFen.UI
{
    /// <summary>
    /// Asks for the name of a new input layout. An empty name is refused.
    /// </summary>
    public class GSNewLayoutNameForm : GSTextInputForm
    {
        public GSNewLayoutNameForm()
            : base("New layout", "Name of the new layout:")
        {
        }

        /// <summary>
        /// The typed name, never null.
        /// </summary>
        public string GetLayoutName()
        {
            return InputText.Trim();
        }

        protected override bool IsInputValid()
        {
            if (String.IsNullOrEmpty(GetLayoutName()))
            {
                MessageBox.Show(Properties.Resources.Layout_Name_Invalid, GSMainForm.DEFAULT_GAME_NAME, MessageBoxButtons.OK);
                return false;
            }

            return true;
        }
    }
}
