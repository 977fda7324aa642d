/*
 * Runs a tabbed settings editor for a game. The constructor builds per-user file paths under the
 * Documents folder and loads the controls, graphics, audio, portrait and costume configs, falling
 * back to defaults where no file exists; OnLoad then binds each config to its tab's user control.
 * Switching tabs rebinds the incoming page from the form's config objects and, if the outgoing
 * page is marked modified, offers to save just that page. Save, Save & Close and closing the
 * window all go through TrySaveSettings. The portrait and costume tabs stay hidden until a key
 * from the unlock file or from the key dialog passes GSKeyCheck for the matching unlock bit.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

using BravaFen.ConfigData;
using BravaFen.Keys;
using BravaFen.UI;

namespace BravaFen
{
    public partial class GSMainForm : Form
    {
        #region Constants

        /// <summary>
        /// Static so the static DEFAULT_GAME_NAME property can return it; it names the per-user
        /// folder under Documents and also titles the form and every message box.
        /// </summary>
        private static string m_gameProjectName = "Giana Sisters - Twisted Dreams";

        /// <summary>
        /// Subfolders that InitFilenames creates inside the user folder; "portrait" is the parent
        /// of DEFAULT_PORTRAIT_FILE_PATH, so that folder exists before the portrait XML is first
        /// saved.
        /// </summary>
        private string[] DEFAULT_USER_FOLDERS =
        {
            "portrait"
        };

        /// <summary>
        /// The two "..\" paths resolve against the process's current directory, not the user
        /// folder. Player.xml is both the fallback when no user input file exists and the source of
        /// GSControlsConfig.DefaultConfig.
        /// </summary>
        private const string DEFAULT_INPUT_FILE_PATH            = @"..\data_common\Configuration\Input\Player.xml";
        private const string DEFAULT_INPUT_LAYOUTS_PATH         = @"..\data_common\Configuration\Input";
        private const string DEFAULT_INPUT_CONFIG_FILE_PATH     = @"inputconfig.ini";
        /// <summary>
        /// Written as the InputConfig value in inputconfig.ini when no predefined layout is
        /// selected; ControlsUIInitializeFromInputConfigFile reads that value as "custom layout"
        /// and selects no predefined one.
        /// </summary>
        private const string USER_INPUT_FILE_NAME               = @"user_input.xml";
        private const string USER_INPUT_CONTROLLER_MAPPING_FILE_NAME = @"user_controller_mapping.xml";

        private const string DEFAULT_GRAPHICS_FILE_PATH         = @"config.ini";

        private const string DEFAULT_AUDIO_FILE_PATH            = @"audioconfig.ini";

        private const string DEFAULT_PORTRAIT_PATH              = @"portrait";
        private const string DEFAULT_PORTRAIT_FILE_PATH         = @"portrait\portrait.xml";

        /// <summary>
        /// Plain tag=value text file in the user folder holding the portrait_key, costume_key and
        /// giana_costume lines; AddUnlockedControls reads it and WriteInfoToUnlockFile rewrites it.
        /// </summary>
        private const string DEFAULT_UNLOCK_FILE_PATH           = @"unlockconfig.ini";

        private const string USER_LOCALIZATION_FILE_PATH        = @"locale.ini";
        

        /// <summary>
        /// These two values are passed unchanged to every GSKeyCheck.CheckKey call in this class;
        /// only the unlock bits below vary between calls.
        /// </summary>
        private const uint KICKSTARTER_KEY_MASK                 = 0xB548ADD8;
        private const uint KICKSTARTER_SECURITY_KEY             = 0xB5002898;

        /// <summary>
        /// Single-bit unlock flags; CheckGeneratedKeys also tests their bitwise OR to cover keys
        /// that grant both features.
        /// </summary>
        private const uint KICKSTARTER_KEY_UNLOCK_COSTUMES      = 0x0008_0000;
        private const uint KICKSTARTER_KEY_UNLOCK_PORTRAIT      = 0x0000_0400;

        private const uint KICKSTARTER_KEY_GIFT_VERSION         = 0x00000040;

        #endregion

        /// <summary>
        /// Both start true, so OnLoad removes the portrait and costume tabs unless
        /// AddUnlockedControls has activated them first. They also decide which pages
        /// TrySaveSettings updates and saves.
        /// </summary>
        private bool m_disablePortrait = true;
        private bool m_disableCostumes = true;

        /// <summary>
        /// Set by InitFilenames to Documents plus the game name. It is empty until the constructor
        /// calls that method, so anything that builds user paths must run afterwards.
        /// </summary>
        private string m_ProjectGianaFolder = "";

        /// <summary>
        /// Set only by Save &amp; Close just before Close(), so OnClosing skips the unsaved-changes
        /// prompt that TrySaveSettings has just handled.
        /// </summary>
        private bool m_savedBeforeClosing = false;

        /// <summary>
        /// While false, AddControls hides and disables the register-key button and never reads the
        /// unlock file, so the portrait and costume tabs stay hidden.
        /// </summary>
        private bool m_keyEnabled = false;


        /// <summary>
        /// Showing the page attaches the user control once and adds the tab only if it is absent,
        /// so repeated calls with true are harmless. Hiding only removes the tab; the control stays
        /// parented to the page for a later reactivation.
        /// </summary>
        private void ActivatePortraitPage(bool _activate)
        {
            if (_activate)
            {
                m_disablePortrait = false;

                if (!m_portraitPage.Controls.Contains(m_portraitConfigUserControl))
                {
                    m_portraitPage.Controls.Add(m_portraitConfigUserControl);
                    m_portraitConfigUserControl.Dock = DockStyle.Fill;
                }

                if (!m_tabControl.TabPages.Contains(m_portraitPage))
                {
                    m_tabControl.TabPages.Add(m_portraitPage);
                    // Rebinds the control from PortraitConfig only when the tab is newly added.
                    // Modified is reset afterwards so the loaded values are not counted as a user
                    // edit.
                    m_portraitConfigUserControl.Config = null;
                    m_portraitConfigUserControl.Config = this.PortraitConfig;
                    m_portraitConfigUserControl.Modified = false;
                }
            }
            else
            {
                m_disablePortrait = true;

                if (m_tabControl.TabPages.Contains(m_portraitPage))
                {
                    m_tabControl.TabPages.Remove(m_portraitPage);
                }
            }
        }

        /// <summary>
        /// Mirrors ActivatePortraitPage, except that the flag is set from the argument before
        /// branching rather than inside each branch.
        /// </summary>
        private void ActivateCostumePage(bool _bActivate)
        {
            m_disableCostumes = !_bActivate;

            if (_bActivate)
            {
                if (!m_costumesPage.Controls.Contains(m_costumesUserControl))
                {
                    m_costumesPage.Controls.Add(m_costumesUserControl);
                    m_costumesUserControl.Dock = DockStyle.Fill;
                }
                if (!m_tabControl.TabPages.Contains(m_costumesPage))
                {
                    m_tabControl.TabPages.Add(m_costumesPage);
                    m_costumesUserControl.Config = null;
                    m_costumesUserControl.Config = this.CostumesConfig;
                    m_costumesUserControl.Modified = false;
                }
            }
            else
            {
                if (m_tabControl.TabPages.Contains(m_costumesPage))
                {
                    m_tabControl.TabPages.Remove(m_costumesPage);
                }
            }
        }

        /// <summary>
        /// Order matters here: InitializeComponent creates the controls, InitFilenames fills
        /// m_ProjectGianaFolder and the User*File paths that SafeLoadConfigs reads, and the tab
        /// handlers are hooked last so that no save prompts fire during construction.
        /// </summary>
        public GSMainForm()
        {
            InitializeComponent();

            this.Text = DEFAULT_GAME_NAME + " Configuration";

            // Static handle so other classes can reach this form; each new form overwrites it.
            GSMainForm.Instance = this;

            InitFilenames();

            // Initialise the control layouts
            GSControlsConfig.Initialize();
            // Runs before SafeLoadConfigs, which may call SetDefaultVideoMode on a fresh graphics
            // config.
            GSGraphicsConfig.InitializeResolutions();
            
            SafeLoadConfigs();

            // Control the order to save before changing tab pages
            m_tabControl.Deselecting += OnTabControl_DeSelecting;
            m_tabControl.Selecting += OnTabControl_Selecting;
        }

        internal static GSMainForm Instance { get; set; }
        /// <summary>
        /// Read-only accessor for the static game name used in titles and paths.
        /// </summary>
        internal static string DEFAULT_GAME_NAME { get { return m_gameProjectName; } }

        //////////////////////////////////////////////////////////////////////////

        internal GSControlsConfig ControlsConfig { get; private set; }
        internal GSGraphicsConfig GraphicsConfig { get; private set; }
        internal GSAudioConfig    AudioConfig { get; private set; }
        internal GSPortraitConfig PortraitConfig { get; private set; }
        internal GSCostumeConfig  CostumesConfig { get; private set; }

        #region Routes
        /// <summary>
        /// Full paths inside the user folder, all assigned by InitFilenames; each stays null until
        /// that method runs.
        /// </summary>
        internal string UserInputFile { get; private set; }
        internal string UserInputConfigFile { get; private set; }
        internal string UserGraphicsConfigFile { get; private set; }
        internal string UserAudioConfigFile { get; private set; }
        internal string UserPortraitConfigFile { get; private set; }
        #endregion

        #region overrides
        /// <summary>
        /// Prompts only when Save &amp; Close has not just saved and at least one page reports
        /// Modified; the costume page counts only while it is enabled. Cancel, or a Cancel returned
        /// by TrySaveSettings, keeps the form open. No closes without saving.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            if (!m_savedBeforeClosing)
            {
                // Ask if you want to save the config settings before closing
                if (m_graphicsUserControl.Modified ||
                    m_audioUserControl.Modified ||
                    m_controlsUserControl.Modified ||
                    m_portraitConfigUserControl.Modified ||
                    m_gameOptionsUserControl.Modified ||
                    (m_costumesUserControl.Modified && !m_disableCostumes))
                {
                    DialogResult result = MessageBox.Show(Properties.Resources.Save_Before_Close, DEFAULT_GAME_NAME, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);
                    if (result == DialogResult.Cancel)
                    {
                        e.Cancel = true;
                    }
                    else if (result == DialogResult.Yes)
                    {
                        // Save
                        DialogResult saveResult = TrySaveSettings(true);
                        // TrySaveSettings returns Cancel only when the user backs out at its
                        // invalid-controls or invalid-video prompt. Any other outcome lets closing
                        // continue, even if some writes failed.
                        if (saveResult == DialogResult.Cancel)
                        {
                            e.Cancel = true;
                        }
                    }
                }
            }

            // Runs in every case so that Closing subscribers still see the final e.Cancel.
            base.OnClosing(e);
        }

        /// <summary>
        /// Delegates to GraphicsConfig.IsValidVideoMode and returns its result unchanged.
        /// </summary>
        private bool VideoModeIsValid(SBVideoMode _videoMode)
        {
            if (GraphicsConfig.IsValidVideoMode(_videoMode) == true)
            {
                return true;
            }
            return false;
        }

        #endregion

        #region Initialisation

        /// <summary>
        /// AddControls runs first because reading the unlock file may clear m_disablePortrait or
        /// m_disableCostumes, and the checks below remove whichever tabs are still disabled.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            AddControls();
            
            m_savedBeforeClosing = false;

            m_controlsUserControl.Config = null;
            m_controlsUserControl.Config = this.ControlsConfig;
            // Predefined layouts are looked up relative to the install directory, while the user
            // layout path is the per-user folder.
            m_controlsUserControl.InputLayoutsPath = DEFAULT_INPUT_LAYOUTS_PATH;
            m_controlsUserControl.UserInputLayoutPath = m_ProjectGianaFolder;

            // Must follow the Config assignment, since it selects a layout and sets force feedback
            // and input mode on the control that was just bound.
            ControlsUIInitializeFromInputConfigFile();

            m_graphicsUserControl.InitializeControls();
            m_graphicsUserControl.Config = this.GraphicsConfig;

            m_audioUserControl.InitializeControls();
            m_audioUserControl.Config = this.AudioConfig;

            // Setting an empty path before the real one follows the rebinding pattern used for
            // Config elsewhere; the game options control loads from locale.ini in the user folder.
            m_gameOptionsUserControl.IniFilePath = "";
            m_gameOptionsUserControl.IniFilePath = Path.Combine(m_ProjectGianaFolder, USER_LOCALIZATION_FILE_PATH);
            m_gameOptionsUserControl.Modified = false;

            // The designer adds both optional pages to the tab control, so they are removed here
            // unless an unlock key has enabled them.
            if (m_disablePortrait)
            {
                m_tabControl.TabPages.Remove(m_portraitPage);
            }
            else
            {
                m_portraitConfigUserControl.Config = this.PortraitConfig;
            }

            if(m_disableCostumes)
            {
                m_tabControl.TabPages.Remove(m_costumesPage);
            }
            else
            {
                m_costumesUserControl.Config = this.CostumesConfig;
            }

            // Cleared last so that the values loaded above start out as unmodified.
            m_graphicsUserControl.Modified = false;
            m_controlsUserControl.Modified = false;
            m_audioUserControl.Modified = false;
        }

        /// <summary>
        /// The designer leaves every tab page empty; the user controls are parented and docked to
        /// fill here. The register button and the unlock file are only used while m_keyEnabled is
        /// set.
        /// </summary>
        void AddControls()
        {
            m_graphicsTabPage.Controls.Add(m_graphicsUserControl);
            m_graphicsUserControl.Dock = DockStyle.Fill;

            m_ControlsTabPage.Controls.Add(m_controlsUserControl);
            m_controlsUserControl.Dock = DockStyle.Fill;

            m_audioTabPage.Controls.Add(m_audioUserControl);
            m_audioUserControl.Dock = DockStyle.Fill;

            m_gameOptionsPage.Controls.Add(m_gameOptionsUserControl);
            m_gameOptionsUserControl.Dock = DockStyle.Fill;

            if (m_keyEnabled)
            {
                buttonRegisterKey.Visible = true;
                buttonRegisterKey.Enabled = true;
                
                AddUnlockedControls();
            }
            else
            {
                buttonRegisterKey.Visible = false;
                buttonRegisterKey.Enabled = false;
            }
        }

        /// <summary>
        /// Reads the unlock file once and checks portrait_key against the portrait bit and
        /// costume_key against the costume bit, each independently. A missing file or an empty tag
        /// leaves that page hidden.
        /// </summary>
        private void AddUnlockedControls()
        {
            string currentKeyFile = Path.Combine(m_ProjectGianaFolder, DEFAULT_UNLOCK_FILE_PATH);
            if(File.Exists(currentKeyFile))
            {
                GSKeyCheck keyCheck = new GSKeyCheck();

                string[] keyLines = File.ReadAllLines(currentKeyFile);

                string keyDigits = ReadTaggedValue(keyLines, "portrait_key");
                if(!String.IsNullOrEmpty(keyDigits))
                {
                    if(keyCheck.CheckKey(keyDigits
                                        , KICKSTARTER_KEY_MASK
                                        , KICKSTARTER_SECURITY_KEY
                                        , KICKSTARTER_KEY_UNLOCK_PORTRAIT))
                    {
                        ActivatePortraitPage(true);
                    }
                }

                keyDigits = ReadTaggedValue(keyLines, "costume_key");
                if (!String.IsNullOrEmpty(keyDigits) 
                    && keyCheck.CheckKey(keyDigits
                                        , KICKSTARTER_KEY_MASK
                                        , KICKSTARTER_SECURITY_KEY
                                        , KICKSTARTER_KEY_UNLOCK_COSTUMES))
                {
                    // The stored costume name is put on CostumesConfig before the config is bound
                    // to the costume control, which happens in ActivateCostumePage or later in
                    // OnLoad.
                    this.CostumesConfig.SelectedCostume = ReadTaggedValue(keyLines, "giana_costume");
                    ActivateCostumePage(true);
                }
            }
        }

        /// <summary>
        /// Returns the second '='-separated piece of the first "tag=" line that has one. Matching
        /// is case-sensitive and needs the tag at the very start of the line. Because empty pieces
        /// are dropped, "costume_key=AB=CD" yields "AB" and "tag==x" yields "x". A bare "tag=" is
        /// skipped in favour of later lines, and the result is "" (never null) when nothing
        /// matches.
        /// </summary>
        private string ReadTaggedValue(string[] _lines, string _tag)
        {
            foreach(string line in _lines)
            {
                if(line.StartsWith(_tag + "="))
                {
                    string[] splitted = line.Split(new char[] { '=' }, StringSplitOptions.RemoveEmptyEntries);
                    if (splitted.Length > 1)
                    {
                        return splitted[1];
                    }
                }
            }

            return "";
        }

        private bool IsKeySubmitRequired()
        {
            return true;
        }
        #endregion

        #region Input
        /// <summary>
        /// Defaults are no layout name, force feedback off and AUTO_TWO, used when the file or a
        /// tag is missing. InputMode is parsed case-insensitively, and an unrecognised name makes
        /// Enum.Parse throw ArgumentException. An unparsable ForceFeedback value keeps the default.
        /// </summary>
        private void ControlsUIInitializeFromInputConfigFile()
        {
            string inputConfig = ""; // "Player" is the first ui control
            bool forceFeedback = false;
            GSControlsConfig.eInputGameMode inputMode = GSControlsConfig.eInputGameMode.AUTO_TWO;

            if (File.Exists(UserInputConfigFile))
            {
                const string INPUT_CONFIG_TAG = "InputConfig";
                const string FORCE_FEEDBACK_TAG = "ForceFeedback";
                const string INPUT_MODE_TAG = "InputMode";
                string[] fileLines = File.ReadAllLines(UserInputConfigFile);
                string tagValue = ReadTaggedValue(fileLines, INPUT_CONFIG_TAG);
                if (!String.IsNullOrEmpty(tagValue))
                {
                    tagValue = tagValue.Trim();
                    inputConfig = tagValue;
                }

                tagValue = ReadTaggedValue(fileLines, FORCE_FEEDBACK_TAG);
                if (!String.IsNullOrEmpty(tagValue))
                {
                    bool parsedForceFeedback = false;
                    if (bool.TryParse(tagValue, out parsedForceFeedback))
                    {
                        forceFeedback = parsedForceFeedback;
                    }
                }

                tagValue = ReadTaggedValue(fileLines, INPUT_MODE_TAG);
                if (!String.IsNullOrEmpty(tagValue))
                {
                    inputMode = (GSControlsConfig.eInputGameMode)Enum.Parse(typeof(GSControlsConfig.eInputGameMode), tagValue, true);
                }
            }

            // "InputConfig=Pad.xml" selects "Pad.xml", while "InputConfig=user_input.xml" or a
            // missing tag selects "", meaning no predefined layout, so the custom config bound to
            // the control is what gets shown.
            if (inputConfig != USER_INPUT_FILE_NAME)
            {
                m_controlsUserControl.SelectLayout(inputConfig);
            }
            else
            {
                m_controlsUserControl.SelectLayout("");
            }

            m_controlsUserControl.ForceFeedbackEnabled = forceFeedback;
            m_controlsUserControl.InputGameMode        = inputMode;
        }
        #endregion

        #region Config Loading
        /// <summary>
        /// Enables or disables both Save and Save &amp; Close together.
        /// </summary>
        internal void SetSaveEnabled(bool _enabled)
        {
            m_saveButton.Enabled = _enabled;
            buttonSaveClose.Enabled = _enabled;
        }

        /// <summary>
        /// Controls come from the user file if present, otherwise from the install default, and the
        /// controller mapping is always loaded from the user folder. DefaultConfig always comes
        /// from the install file. Graphics and audio use the user ini or a new object. The costume
        /// config is always new, and its selection comes only from the unlock file.
        /// </summary>
        void SafeLoadConfigs()
        {
            // Load user config file if exists
            ControlsConfig = GSControlsConfig.FromXml(File.Exists(UserInputFile) ? UserInputFile : DEFAULT_INPUT_FILE_PATH);
            ControlsConfig.LoadControllerMapping(Path.Combine(m_ProjectGianaFolder, USER_INPUT_CONTROLLER_MAPPING_FILE_NAME));

            // Load the default control mapping from the installation dir
            GSControlsConfig.DefaultConfig = GSControlsConfig.FromXml(DEFAULT_INPUT_FILE_PATH);

            if (File.Exists(UserGraphicsConfigFile))
            {
                GraphicsConfig = GSGraphicsConfig.FromIniFile(UserGraphicsConfigFile);
            }
            else
            {
                GraphicsConfig = new GSGraphicsConfig();

                // Use the default (highest) supported video mode
                if (!GraphicsConfig.SetDefaultVideoMode())
                {
                    // Only reached for a new graphics config: the warning shows when
                    // SetDefaultVideoMode finds no supported mode, and loading continues
                    // regardless.
                    MessageBox.Show(Properties.Resources.Failed_Find_VideoMode, "Video Mode", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }

            if (File.Exists(UserAudioConfigFile))
            {
                AudioConfig = GSAudioConfig.FromIniFile(UserAudioConfigFile);
            }
            else
            {
                AudioConfig = new GSAudioConfig();
            }

            if (File.Exists(UserPortraitConfigFile))
            {
                PortraitConfig = GSPortraitConfig.FromXml(UserPortraitConfigFile);
            }

            // Checked outside the File.Exists branch, so both a missing file and a null from
            // FromXml fall back to a new portrait config.
            if (PortraitConfig == null)
            {
                PortraitConfig = new GSPortraitConfig();
            }

            CostumesConfig = new GSCostumeConfig();
        }

        // E.g. Your Documents/Giana Sisters - Twisted Dreams
        private void InitFilenames()
        {
            // The folder is <Documents>\<game name>; it and each DEFAULT_USER_FOLDERS entry are
            // created if missing so that later writes have a parent directory.
            m_ProjectGianaFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), DEFAULT_GAME_NAME);
            if (!Directory.Exists(m_ProjectGianaFolder))
            {
                Directory.CreateDirectory(m_ProjectGianaFolder);
            }

            for (int f = 0; f < DEFAULT_USER_FOLDERS.Length; ++f)
            {
                string path = Path.Combine(m_ProjectGianaFolder, DEFAULT_USER_FOLDERS[f]);
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }
            }
            
            // For example, UserPortraitConfigFile becomes <Documents>\<game
            // name>\portrait\portrait.xml and UserInputConfigFile becomes <Documents>\<game
            // name>\inputconfig.ini.
            UserInputFile = Path.Combine(m_ProjectGianaFolder, USER_INPUT_FILE_NAME);
            UserInputConfigFile = Path.Combine(m_ProjectGianaFolder, DEFAULT_INPUT_CONFIG_FILE_PATH);
            UserGraphicsConfigFile = Path.Combine(m_ProjectGianaFolder, DEFAULT_GRAPHICS_FILE_PATH);
            UserAudioConfigFile = Path.Combine(m_ProjectGianaFolder, DEFAULT_AUDIO_FILE_PATH);
            UserPortraitConfigFile = Path.Combine(m_ProjectGianaFolder, DEFAULT_PORTRAIT_FILE_PATH);
        }

        #endregion

        #region Keys

        /// <summary>
        /// Checks four key-list files from a fixed folder, each against its own unlock bits. Using
        /// &amp;= rather than &amp;&amp; makes every file get checked even after a failure; the
        /// result is true only if all four pass.
        /// </summary>
        private bool CheckGeneratedKeys()
        {
            string installationKeyFolder = @"D:\Work\KeyGeneration";
            string portraitKeyFile = System.IO.Path.Combine(installationKeyFolder, "PortraitKeys.txt");
            string costumesKeyFile = System.IO.Path.Combine(installationKeyFolder, "CostumesKeys.txt");
            string giftVersionKeyFile = System.IO.Path.Combine(installationKeyFolder, "GiftVersionKey.txt");
            string costumesAndPortraitKeyFile = System.IO.Path.Combine(installationKeyFolder, "CostumesAndPortraitKeys.txt");

            bool success = true;

            success &= EnsureKeysAreAllValid(KICKSTARTER_KEY_UNLOCK_PORTRAIT, portraitKeyFile);
            success &= EnsureKeysAreAllValid(KICKSTARTER_KEY_UNLOCK_COSTUMES, costumesKeyFile);
            success &= EnsureKeysAreAllValid(KICKSTARTER_KEY_GIFT_VERSION, giftVersionKeyFile);
            success &= EnsureKeysAreAllValid(KICKSTARTER_KEY_UNLOCK_COSTUMES | KICKSTARTER_KEY_UNLOCK_PORTRAIT, costumesAndPortraitKeyFile); // Also test multiple bit unlocks

            return success;
        }

        /// <summary>
        /// In an existing file, every line, blank ones included, must pass CheckKey; the first
        /// failing key is shown in a message box and false is returned. It then runs one million
        /// random trials through the CheckKey overload that takes an extra number, tallying passes.
        /// A missing file returns false.
        /// </summary>
        private bool EnsureKeysAreAllValid(uint _keyToTest, string _keyFilePath)
        {
            GSKeyCheck keyCheck = new GSKeyCheck();

            if (System.IO.File.Exists(_keyFilePath))
            {
                string[] keyLines = System.IO.File.ReadAllLines(_keyFilePath);
                foreach(string keyDigits in keyLines)
                {
                    // Test format of key
                    if (!keyCheck.CheckKey(keyDigits, GSMainForm.KICKSTARTER_KEY_MASK, GSMainForm.KICKSTARTER_SECURITY_KEY, _keyToTest))
                    {
                        System.Windows.Forms.MessageBox.Show("Wrong key : " + keyDigits);
                        return false;
                    }
                }

                // Test brute forcing with really random keys
                System.Random rand = new Random();
                int keyCount = 0;
                int bruteSuccessCount = 0;
                for (int i = 0; i < 1000000; ++i)
                {
                    keyCount++;

                    // Each factor lies in [0, Int32.MaxValue), so the product stays below about
                    // 4.6e18 and fits in a long without overflow.
                    long number1 = rand.Next(Int32.MaxValue);
                    long number2 = rand.Next(Int32.MaxValue);

                    long secretKey = number1 * number2;
                    if (keyCheck.CheckKey("", KICKSTARTER_KEY_MASK, KICKSTARTER_SECURITY_KEY, _keyToTest, secretKey))
                    {
                        bruteSuccessCount++;
                    }
                }

                return true;
            }

            return false;
        }
        
        #endregion Keys

        #region Callbacks
        /// <summary>
        /// Each page is rebound from the form's config objects every time it is selected, and
        /// Modified is cleared so that the rebinding does not count as an edit.
        /// </summary>
        private void OnTabControl_Selecting(object sender, TabControlCancelEventArgs e)
        {
            TabPage newTabPage = e.TabPage;
            if (m_graphicsTabPage == newTabPage)
            {
                m_graphicsUserControl.Config = null;
                m_graphicsUserControl.Config = GraphicsConfig;
                m_graphicsUserControl.Modified = false;
            }
            else if (m_audioTabPage == newTabPage)
            {
                m_audioUserControl.Config = null;
                m_audioUserControl.Config = AudioConfig;
                m_audioUserControl.Modified = false;
            }
            else if (m_ControlsTabPage == newTabPage)
            {
                m_controlsUserControl.Config = null;
                m_controlsUserControl.Config = this.ControlsConfig;
                // The controls page also rereads inputconfig.ini, so its layout, force feedback
                // and input mode match the file last written by SaveControlsConfig.
                ControlsUIInitializeFromInputConfigFile();
                m_controlsUserControl.Modified = false;
            }
            else if (m_gameOptionsPage == newTabPage)
            {
                m_gameOptionsUserControl.IniFilePath = "";
                m_gameOptionsUserControl.IniFilePath = Path.Combine(m_ProjectGianaFolder, USER_LOCALIZATION_FILE_PATH);
                m_gameOptionsUserControl.Modified = false;
            }
            else if (m_portraitPage == newTabPage)
            {
                // Optional pages are only rebound while they are enabled.
                if (!m_disablePortrait)
                {
                    m_portraitConfigUserControl.Config = null;
                    m_portraitConfigUserControl.Config = this.PortraitConfig;
                    m_portraitConfigUserControl.Modified = false;
                }
            }
            else if (m_costumesPage == newTabPage)
            {
                if (!m_disableCostumes)
                {
                    m_costumesUserControl.Config = null;
                    m_costumesUserControl.Config = this.CostumesConfig;
                    m_costumesUserControl.Modified = false;
                }
            }
        }

        /// <summary>
        /// Runs before the old page is left, and only a modified page prompts. Cancel keeps the
        /// user on the page, and Yes writes just that page's file. No moves on without saving and
        /// leaves Modified set until the page is selected again, so the close prompt can still
        /// count it.
        /// </summary>
        private void OnTabControl_DeSelecting(object sender, TabControlCancelEventArgs e)
        {
            TabPage oldTabPage = e.TabPage;

            String askSaveText = Properties.Resources.TabChange_AskSave;

            if (m_graphicsTabPage == oldTabPage)
            {
                if (m_graphicsUserControl.Modified)
                {
                    DialogResult result = TabPageChangingAskSaveSettings(askSaveText);
                    if (result == DialogResult.Cancel)
                    {
                        e.Cancel = true;
                        return;
                    }

                    if (result == DialogResult.Yes)
                    {
                        m_graphicsUserControl.UpdateConfig();
                        GraphicsConfig.Save(UserGraphicsConfigFile);
                        m_graphicsUserControl.Modified = false;
                    }
                }
            }
            else if (m_audioTabPage == oldTabPage)
            {
                if (m_audioUserControl.Modified)
                {
                    DialogResult result = TabPageChangingAskSaveSettings(askSaveText);
                    if (result == DialogResult.Cancel)
                    {
                        e.Cancel = true;
                        return;
                    }

                    if (result == DialogResult.Yes)
                    {
                        m_audioUserControl.UpdateConfig();
                        AudioConfig.Save(UserAudioConfigFile);
                        m_audioUserControl.Modified = false;
                    }
                }
            }
            else if (m_ControlsTabPage == oldTabPage)
            {
                if (m_controlsUserControl.Modified)
                {
                    DialogResult result = TabPageChangingAskSaveSettings(askSaveText);
                    if (result == DialogResult.Cancel)
                    {
                        e.Cancel = true;
                        return;
                    }

                    if (result == DialogResult.Yes)
                    {
                        m_controlsUserControl.UpdateConfig();
                        // Invalid settings only matter when no predefined layout is selected,
                        // since a layout is saved by filename alone. In that case a second prompt
                        // follows: Yes clears Modified and leaves without saving, while No or
                        // Cancel keeps the user on the page.
                        if (!m_controlsUserControl.HasValidSettings)
                        {
                            if (m_controlsUserControl.SelectedPredefinedLayout == null)
                            {
                                String invalidControlsText = Properties.Resources.TabChange_ControlsInvalid;
                                DialogResult invalidControlsResult = MessageBox.Show(invalidControlsText, GSMainForm.DEFAULT_GAME_NAME, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);
                                if (invalidControlsResult == DialogResult.Cancel || invalidControlsResult == DialogResult.No)
                                {
                                    e.Cancel = true;
                                }
                                else
                                {
                                    m_controlsUserControl.Modified = false;
                                }
                                return;
                            }
                        }
                        // Adopts the control's config object as the form's, so SaveControlsConfig
                        // writes what the user edited.
                        this.ControlsConfig = m_controlsUserControl.Config;

                        SaveControlsConfig();
                        m_controlsUserControl.Modified = false;
                    }
                }
            }
            else if (m_gameOptionsPage == oldTabPage)
            {
                if (m_gameOptionsUserControl.Modified)
                {
                    DialogResult result = TabPageChangingAskSaveSettings(askSaveText);
                    if (result == DialogResult.Cancel)
                    {
                        e.Cancel = true;
                        return;
                    }

                    if (result == DialogResult.Yes)
                    {
                        m_gameOptionsUserControl.Save();
                        m_gameOptionsUserControl.Modified = false;
                    }
                }
            }
            else if (m_portraitPage == oldTabPage)
            {
                if (!m_disablePortrait)
                {
                    if (m_portraitConfigUserControl.Modified)
                    {
                        DialogResult result = TabPageChangingAskSaveSettings(askSaveText);
                        if (result == DialogResult.Cancel)
                        {
                            e.Cancel = true;
                            return;
                        }

                        if (result == DialogResult.Yes)
                        {
                            m_portraitConfigUserControl.UpdateConfig();
                            PortraitConfig.Save(UserPortraitConfigFile);
                            m_portraitConfigUserControl.Modified = false;
                        }
                    }
                }
            }
            else if (m_costumesPage == oldTabPage)
            {
                if (m_costumesUserControl.Modified && !m_disableCostumes)
                {
                    DialogResult result = TabPageChangingAskSaveSettings(askSaveText);
                    if (result == DialogResult.Cancel)
                    {
                        e.Cancel = true;
                        return;
                    }

                    if (result == DialogResult.Yes)
                    {
                        m_costumesUserControl.UpdateConfig();
                        // For the costume page only the selected costume name is persisted, as the
                        // giana_costume line of the unlock file.
                        WriteCostumInfo(CostumesConfig.SelectedCostume);
                        m_costumesUserControl.Modified = false;
                    }
                }
            }
        }

        /// <summary>
        /// Shared Yes/No/Cancel prompt for every tab switch, titled with the game name.
        /// </summary>
        private DialogResult TabPageChangingAskSaveSettings(string _text)
        {
            DialogResult result = MessageBox.Show(_text, DEFAULT_GAME_NAME, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);
            return result;
        }

        #endregion

        #region Save
        
        /// <summary>
        /// The entered key is tested against each unlock bit separately, so one key can unlock both
        /// pages. Each passing check stores the key under its own tag and shows the page, and a key
        /// that passes neither check changes nothing.
        /// </summary>
        private void UI_OnRegisterKeyButton_Click(object sender, EventArgs e)
        {
            GSEnterKeyDlg keyDlg = new GSEnterKeyDlg();
            DialogResult result = keyDlg.ShowDialog();
            if (result == DialogResult.OK)
            {
                string keyDigits = keyDlg.UserKey;
                GSKeyCheck keyCheck = new GSKeyCheck();
                if (keyCheck.CheckKey(keyDigits, KICKSTARTER_KEY_MASK, KICKSTARTER_SECURITY_KEY, KICKSTARTER_KEY_UNLOCK_PORTRAIT))
                {
                    WritePortraitKeyToUnlockFile(keyDigits);
                    ActivatePortraitPage(true);
                }

                if (keyCheck.CheckKey(keyDigits, KICKSTARTER_KEY_MASK, KICKSTARTER_SECURITY_KEY, KICKSTARTER_KEY_UNLOCK_COSTUMES))
                {
                    WriteCostumeKeyToUnlockFile(keyDigits);
                    ActivateCostumePage(true);
                }
            }
        }

        /// <summary>
        /// The tag names in these wrappers must match the ones ReadTaggedValue looks up in
        /// AddUnlockedControls.
        /// </summary>
        void WriteCostumeKeyToUnlockFile(string _costumeKey)
        {
            WriteInfoToUnlockFile("costume_key", _costumeKey);
        }

        void WriteCostumInfo(string _costumeName)
        {
            WriteInfoToUnlockFile("giana_costume", _costumeName);
        }


        void WritePortraitKeyToUnlockFile(string _portrait_key)
        {
            WriteInfoToUnlockFile("portrait_key", _portrait_key);
        }

        /// <summary>
        /// Replaces only the first line that starts with "tag=", keeps every other line in order,
        /// and appends a new line when none matches or the file does not exist. For example, a file
        /// holding only portrait_key=A gains a second line, costume_key=B.
        /// </summary>
        private void WriteInfoToUnlockFile(string _lineTag, string _info)
        {
            List<string> lines = new List<string>();
            string currentKeyFile = Path.Combine(m_ProjectGianaFolder, DEFAULT_UNLOCK_FILE_PATH);
            bool bFound = false;

            if (File.Exists(currentKeyFile))
            {
                string[] keyLines = File.ReadAllLines(currentKeyFile);

                for (int i = 0; i < keyLines.Length; ++i)
                {
                    string line = keyLines[i];
                    if (line.StartsWith(_lineTag + "="))
                    {
                        // The tag is concatenated into the format string while the value is passed
                        // as an argument, so braces in _info are written literally.
                        keyLines[i] = string.Format(_lineTag + "={0}", _info);
                        bFound = true;
                        break;
                    }
                }

                lines.AddRange(keyLines);

            }

            if (!bFound)
            {
                lines.Add(string.Format(_lineTag + "={0}", _info));
            }

            // Written as ASCII, so any non-ASCII character in a key or costume name is stored as
            // '?'.
            File.WriteAllLines(currentKeyFile, lines.ToArray(), System.Text.Encoding.ASCII);
        }

        /// <summary>
        /// Saves without closing; the result is ignored because there is nothing to cancel.
        /// </summary>
        private void OnSaveButton_Click(object sender, EventArgs e)
        {
            TrySaveSettings(false);
        }

        /// <summary>
        /// Cancel leaves the form open; otherwise the flag lets OnClosing skip its own save prompt.
        /// </summary>
        private void OnSaveClose_Click(object sender, EventArgs e)
        {
            DialogResult result = TrySaveSettings(true);
            if (result == DialogResult.Cancel)
            {
                return;
            }
            m_savedBeforeClosing = true;
            Close();
        }

        /// <summary>
        /// Pushes every page's UI into its config, then saves in this order: controls, graphics,
        /// audio, options, portrait and costumes. It returns Cancel only from the two validation
        /// prompts, and at that point the sections before the prompt may already be written. A
        /// skipped section or a failed write clears bSucceed, which suppresses the success message.
        /// _bClosing changes the prompt text and buttons from OK/Cancel to Yes/No/Cancel.
        /// </summary>
        private DialogResult TrySaveSettings(bool _bClosing)
        {
            bool bSucceed = true;

            m_graphicsUserControl.UpdateConfig();
            m_controlsUserControl.UpdateConfig();
            m_audioUserControl.UpdateConfig();
            if (!m_disablePortrait)
            {
                // Only the portrait control's UpdateConfig result feeds bSucceed.
                bSucceed &= m_portraitConfigUserControl.UpdateConfig();
            }
            if (!m_disableCostumes)
            {
                m_costumesUserControl.UpdateConfig();
            }

            bool saveControls = true;
            bool saveGraphics = true;

            // Controls
            ControlsConfig = m_controlsUserControl.Config;
            // With no valid custom settings and no predefined layout, OK (when staying) or Yes
            // (when closing) skips the controls save but continues with the other sections, while
            // No or Cancel aborts the whole save.
            if (!m_controlsUserControl.HasValidSettings && m_controlsUserControl.SelectedPredefinedLayout == null)
            {
                string invalidControlsText = Properties.Resources.Controls_Settings_Invalid_Not_Saved;
                MessageBoxButtons requiredButtons = MessageBoxButtons.OKCancel;
                if (_bClosing)
                {
                    invalidControlsText = Properties.Resources.Controls_Settings_Invalid_Ask_Close;
                    requiredButtons = MessageBoxButtons.YesNoCancel;
                }

                DialogResult invalidControlsResult = MessageBox.Show(invalidControlsText, GSMainForm.DEFAULT_GAME_NAME, requiredButtons, MessageBoxIcon.Warning);
                if (invalidControlsResult == DialogResult.Cancel || invalidControlsResult == DialogResult.No)
                {
                    return DialogResult.Cancel;
                }
                saveControls = false;
                bSucceed = false;
            }

            if(saveControls)
            {
                bSucceed &= SaveControlsConfig();
                m_controlsUserControl.Modified = false;
            }
            
            // Graphics
            if (!VideoModeIsValid(GraphicsConfig.VideoMode))
            {
                string invalidGraphicsText = Properties.Resources.Video_Settings_Invalid_Not_Saved;
                MessageBoxButtons requiredButtons = MessageBoxButtons.OKCancel;
                if (_bClosing)
                {
                    invalidGraphicsText = Properties.Resources.Video_Settings_Invalid_Ask_Close;
                    requiredButtons = MessageBoxButtons.YesNoCancel;
                }
                DialogResult invalidGraphicsResult = MessageBox.Show(invalidGraphicsText, GSMainForm.DEFAULT_GAME_NAME, requiredButtons, MessageBoxIcon.Warning);
                if (invalidGraphicsResult == DialogResult.Cancel || invalidGraphicsResult == DialogResult.No)
                {
                    return DialogResult.Cancel;
                }
                saveGraphics = false;
                bSucceed = false;
            }
            
            if(saveGraphics)
            {
                bSucceed &= GraphicsConfig.Save(UserGraphicsConfigFile);
                m_graphicsUserControl.Modified = false;
            }

            // Audio
            bSucceed &= AudioConfig.Save(UserAudioConfigFile);
            m_audioUserControl.Modified = false;

            // Options
            m_gameOptionsUserControl.Save();
            m_gameOptionsUserControl.Modified = false;

            // Optional pages are saved only while enabled, so a hidden page's settings are never
            // written.
            if (!m_disablePortrait)
            {
                // Portrait
                PortraitConfig.Save(UserPortraitConfigFile);
                m_portraitConfigUserControl.Modified = false;
            }
            if (!m_disableCostumes)
            {
                WriteCostumInfo(CostumesConfig.SelectedCostume);
                m_costumesUserControl.Modified = false;
            }

            if (bSucceed == true)
            {
                MessageBox.Show(Properties.Resources.Settings_Saved_Successfull, DEFAULT_GAME_NAME);
            }
            return DialogResult.OK;
        }

        /// <summary>
        /// Rewrites inputconfig.ini as three ASCII lines, for example "InputMode=AUTO_TWO",
        /// "ForceFeedback=False" and "InputConfig=user_input.xml"; bool.TryParse reads the "False"
        /// back when the file is loaded.
        /// </summary>
        private bool SaveControlsConfig()
        {
            bool succeed = false;
            string inputConfigFile = UserInputConfigFile;

            List<string> allFileLines = new List<string>();

            // input mode
            string newLine = string.Format("InputMode={0}", m_controlsUserControl.InputGameMode.ToString());
            allFileLines.Add(newLine);

            // Force toggle
            newLine = string.Format("ForceFeedback={0}", m_controlsUserControl.ForceFeedbackEnabled);
            allFileLines.Add(newLine);

            // Input Config
            GSControlLayout selectedLayout = m_controlsUserControl.SelectedPredefinedLayout;
            // A predefined layout is recorded by filename only and counts as success without
            // touching user_input.xml. A custom layout is saved to user_input.xml, that save's
            // result is returned, and its name is recorded.
            if (selectedLayout != null)
            {
                newLine = string.Format("InputConfig={0}", selectedLayout.Filename);
                succeed = true;
            }
            else
            {
                succeed = ControlsConfig.Save(UserInputFile);
                newLine = string.Format("InputConfig={0}", USER_INPUT_FILE_NAME);
            }
            allFileLines.Add(newLine);

            // The ini file is written even when saving user_input.xml failed.
            File.WriteAllLines(inputConfigFile, allFileLines.ToArray(), System.Text.Encoding.ASCII);

            // The controller mapping is written only when a controller is present, to the same
            // user-folder file that SafeLoadConfigs loads from.
            if (GSControlsConfig.HasController())
            {
                ControlsConfig.SaveControllerMapping(Path.Combine(m_ProjectGianaFolder, USER_INPUT_CONTROLLER_MAPPING_FILE_NAME));
            }

            return succeed;
        }

        #endregion Save
    }
}
