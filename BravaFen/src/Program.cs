using System;
using System.Windows.Forms;

using BravaFen.UI;

namespace BravaFen
{
    static class Program
    {
        /// <summary>
        /// The launcher window is the program's start; it opens the settings window.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new SybeNoForm());
        }
    }
}
