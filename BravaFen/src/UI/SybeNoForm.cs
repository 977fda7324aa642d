/*
 * Runs a launcher window with a play and a settings button. On load it creates the settings form
 * and reads the chosen DirectX version from it, and it reads the version again after each settings
 * dialog. On play it may ask for a version and save it, then maps the version to an executable in
 * the parent directory and starts it. The application exits after a play click whether or not the
 * game started. Mouse handlers swap button images between normal, hover and pressed states.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using System.Threading;
using System.IO;

namespace BravaFen.UI
{
    public partial class SybeNoForm : Form
    {
        #region Private
        /// <summary>
        /// Relative path, resolved against the launcher process's current directory when
        /// Path.GetFullPath is called.
        /// </summary>
        private static string GAME_DIRECTORY = "..\\";
        private static string GAME_PROJECT_NAME = "Giana Sisters - Twisted Dreams";
        /// <summary>
        /// Starts as DX9 and is replaced in OnLoad, after the settings dialog and after the DirectX
        /// selection dialog.
        /// </summary>
        private BravaFen.ConfigData.GSGraphicsConfig.eDirectX m_launchingDirectX;
        private GSMainForm m_configForm;
        /// <summary>
        /// Filled by SetupGameExecutables; a DirectX value with no entry makes the lookup in the
        /// play handler throw KeyNotFoundException.
        /// </summary>
        private Dictionary<BravaFen.ConfigData.GSGraphicsConfig.eDirectX, string> m_gameExecutables = new Dictionary<ConfigData.GSGraphicsConfig.eDirectX, string>();
        #endregion

        #region Properties

        /// <summary>
        /// Set in the constructor and cleared on a play click or when the form closes.
        /// </summary>
        internal static SybeNoForm Instance{get;private set;}

        #endregion

        #region Constructors

        public SybeNoForm()
        {
            // The InitializeComponent() call is required for Windows Forms designer support.
            InitializeComponent();

            this.Text =  GAME_PROJECT_NAME + " Launcher";

            SybeNoForm.Instance = this;
            m_launchingDirectX = ConfigData.GSGraphicsConfig.eDirectX.DX9;
            m_configForm = null;

            // Must run before any play click, because the play handler looks executables up in
            // this map.
            SetupGameExecutables();

            Color transparentColor = Color.FromArgb(0, 0, 0, 0);
            m_playGameButton.FlatAppearance.BorderColor = transparentColor;
            m_settingsButton.FlatAppearance.BorderColor = transparentColor;
        }
        #endregion

        #region PrivateMethods
        /// <summary>
        /// Clearing first means repeated calls leave exactly the two entries below.
        /// </summary>
        private void SetupGameExecutables()
        {
            m_gameExecutables.Clear();
            m_gameExecutables[ConfigData.GSGraphicsConfig.eDirectX.DX9] = "GSGameExe_DX9.exe";
            m_gameExecutables[ConfigData.GSGraphicsConfig.eDirectX.DX11] = "GSGameExe.exe";
        }
        /// <summary>
        /// Returns true only if a process was returned and was still running two seconds after it
        /// started.
        /// </summary>
        private bool LaunchGame(string _gameExePath, string _workingDirectory, string _arguments)
        {
            ProcessStartInfo processInfo = new ProcessStartInfo(_gameExePath);
            processInfo.WorkingDirectory = _workingDirectory;
            processInfo.Arguments = _arguments;

            String processName = Path.GetFileNameWithoutExtension(_gameExePath);

            Process[] localByName = Process.GetProcessesByName(processName);

            var process = Process.Start(processInfo);
            // Joining the current thread with a timeout always waits the full 2000 ms and blocks
            // the UI thread meanwhile.
            System.Threading.Thread.CurrentThread.Join(2000);
            if (process == null || process.HasExited)
            {
                return false;            }
            return true;
        }
        #endregion

        #region Event handlers
        #region Overriden From Form

        /// <summary>
        /// The settings form is created here, so the button handlers rely on OnLoad having run
        /// first.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
           
            m_configForm = new GSMainForm();
            m_launchingDirectX = m_configForm.GraphicsConfig.SelectedDirectX;
        }

        #endregion

        private void OnSettingsButton_Click(object sender, EventArgs e)
        {
            m_settingsButton.Image = Properties.Resources.settings;
            m_configForm.ShowDialog();
            // Reads the version again after the modal dialog closes, so the next play click uses
            // what the user chose.
            m_launchingDirectX = m_configForm.GraphicsConfig.SelectedDirectX;
            
        }

        private void OnPlayGameButton_Click(object sender, EventArgs e)
        {
            m_playGameButton.Image = Properties.Resources.EN_PLAY_NORMAL;
            
            GSDirectXSelectForm directXSelect = new GSDirectXSelectForm(m_launchingDirectX);
            // Checked before the dialog because it decides whether to save the whole graphics
            // config or only the DirectX choice.
            bool hasUserConfigFile = File.Exists(m_configForm.UserGraphicsConfigFile);
            // The selection dialog is shown only when the version cannot be determined; otherwise
            // the stored value is used unchanged.
            if (directXSelect.IsDirectXUndetermined())
            {
                directXSelect.ShowDialog();

                m_launchingDirectX = directXSelect.SelectedDirectX;
                m_configForm.GraphicsConfig.SelectedDirectX = m_launchingDirectX;

                // Save the default directX
                if (hasUserConfigFile)
                {
                    m_configForm.GraphicsConfig.Save(m_configForm.UserGraphicsConfigFile);
                }
                else
                {
                    m_configForm.GraphicsConfig.SaveOnlyDirectX(m_configForm.UserGraphicsConfigFile);
                }
            }

            // Example: DX11 maps to "GSGameExe.exe", giving "..\GSGameExe.exe" relative to the
            // current directory.
            string gameExecutable = m_gameExecutables[m_launchingDirectX];
            string gameExePath = Path.Combine(GAME_DIRECTORY, gameExecutable);
            // If the executable is missing, nothing is launched, but the launcher still exits
            // below.
            if (File.Exists(gameExePath))
            {
                    string arguments = "";
                    string workingDirectory = Path.GetFullPath(GAME_DIRECTORY);  // The actual working directory containing the game and its resources
                    // The full path is passed: shell execute does not look a bare file name up
                    // in the working directory on every platform (Mono does not).
                    LaunchGame(Path.Combine(workingDirectory, gameExecutable), workingDirectory, arguments);
             }

            // Runs whatever the launch result was, since the return value of LaunchGame is not
            // checked.
            SybeNoForm.Instance = null;
            Application.Exit();  
        }
        #endregion

        #region Button event handlers
        private void m_settingsButton_MouseEnter(object sender, EventArgs e)
        {
            m_settingsButton.Image = Properties.Resources.EN_SETTINGS_MOUSEOVER;
        }

        private void m_settingsButton_MouseLeave(object sender, EventArgs e)
        {
            m_settingsButton.Image = Properties.Resources.EN_SETTINGS_NORMAL;
        }

        private void m_settingsButton_MouseDown(object sender, MouseEventArgs e)
        {
            m_settingsButton.Image = Properties.Resources.EN_SETTINGS_CLIC;
        }

        private void m_playGameButton_MouseDown(object sender, MouseEventArgs e)
        {
            m_playGameButton.Image = Properties.Resources.EN_PLAY_CLIC;
        }

        private void m_playGameButton_MouseEnter(object sender, EventArgs e)
        {
            m_playGameButton.Image = Properties.Resources.EN_PLAY_MOUSEOVER;
        }

        private void m_playGameButton_MouseLeave(object sender, EventArgs e)
        {
            m_playGameButton.Image = Properties.Resources.EN_PLAY_NORMAL;
        }
        #endregion

        /// <summary>
        /// Clears both static instances so nothing refers to the closing forms.
        /// </summary>
        private void SybeNoForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            GSMainForm.Instance = null;
            SybeNoForm.Instance = null;
        }
    }
}
