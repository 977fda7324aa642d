/*
 * Lets the user choose or edit the game's input bindings. The choice is either a predefined layout
 * read from input_*.xml files in two folders, or a custom layout whose per-control input views are
 * stacked on the panel and edited in place. A host sets the layout folders and then a
 * GSControlsConfig through Config, which hands it to the custom layout and draws its views. The
 * host later calls UpdateConfig to fold custom edits back into Config, and reads Modified,
 * HasValidSettings and the other properties. A 50 ms timer writes pressed pad buttons into the
 * text box awaiting input. A 3 s timer re-detects controllers and resets the device, force
 * feedback and configure controls when detection changes. Many assignments here fire this
 * control's own handlers, which set m_modified and refill or redraw views, so the order of steps
 * matters.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Drawing;
using System.Runtime.InteropServices;
using BravaFen.ConfigData;

namespace BravaFen.UI
{
    public class GSControlsUserControl : UserControl
    {
        /// <summary>
        /// Win32 import that fills a 256-byte array with the state of every virtual key.
        /// </summary>
        [DllImport("user32.dll", CharSet=CharSet.Auto)]
        public static extern int GetKeyboardState(byte[] lpKeyState);

        /// <summary>
        /// Win32 import that returns the state of one virtual key; the high bit is set while the
        /// key is down.
        /// </summary>
        [DllImport("user32.dll", CharSet=CharSet.Auto)]
        public static extern short GetKeyState(int _key);

        /// <summary>
        /// Derived by UpdateControllerStatus. The 360 check is made first, so a device passing both
        /// checks counts as HasController360.
        /// </summary>
        public enum eControllerStatus
        {
            HasController360,      // Cross platform api detect 360 compatible controler
            HasControllerDInput,   // a controller is detected but it is not a 360 controller
            NoController           // no controller detected
        };

        /// <summary>
        /// The configuration being edited. The Config setter assigns it, and UpdateConfig replaces
        /// it with a copy of the custom layout's config.
        /// </summary>
        private BravaFen.ConfigData.GSControlsConfig m_config = null;

        /// <summary>
        /// Polls pressed inputs every 50 ms, about 20 times a second, while a config is set.
        /// </summary>
        private Timer     m_timer = new Timer();
        /// <summary>
        /// AND of every shown input view's HasValidSettings, recomputed by UpdateValidStatusFlag
        /// and RemoveDuplicatedInputs.
        /// </summary>
        private bool      m_hasValidSettings = false;

        /// <summary>
        /// Rebuilt from GSControlsConfig.DefaultConfig on each RetrieveLayouts; the
        /// reset-to-default button copies it into the custom layout.
        /// </summary>
        private GSControlLayout          m_defaultLayout = null;

        /// <summary>
        /// Layout configs keyed by display name. The combo box lists these keys, filtered by input
        /// device.
        /// </summary>
        private Dictionary<string, BravaFen.ConfigData.GSControlsConfig> m_layouts = new Dictionary<string, BravaFen.ConfigData.GSControlsConfig>();
        /// <summary>
        /// Holds the same keys as m_layouts, each mapped to its layout with file name, full path
        /// and user-defined flag. Both dictionaries are cleared and filled together.
        /// </summary>
        private Dictionary<string, GSControlLayout> m_controlLayouts = new Dictionary<string, GSControlLayout>();
        /// <summary>
        /// The editable layout. Its views are the ones edited when the custom radio is checked.
        /// </summary>
        private GSControlLayout m_customLayout = new GSControlLayout(null, false);

        private bool m_duplcatesAllowed = false;

        /// <summary>
        /// The input views currently placed on the panel, keyed by game control. FillView rebuilds
        /// it, so Dash is absent in MANUAL_ONE mode.
        /// </summary>
        private Dictionary<BravaFen.ConfigData.GSControlsConfig.eGameControls, GSInputSetUserControl> m_controlInputViews = new Dictionary<BravaFen.ConfigData.GSControlsConfig.eGameControls, GSInputSetUserControl>();

        /// <summary>
        /// Set by nearly every user-facing handler. The Config setter clears it after loading, so a
        /// freshly assigned config does not count as edited.
        /// </summary>
        private bool                     m_modified = false;

        /// <summary>
        /// Folder for layouts read alongside the user's own. Setting either path property re-reads
        /// layouts from both folders.
        /// </summary>
        private string                   m_inputLayoutsPath = Environment.SpecialFolder.Personal.ToString();
        private string                   m_userInputLayoutPath = Environment.SpecialFolder.Personal.ToString();

        /// <summary>
        /// Re-detects controllers every 3 s; see On_ControllerStatusTimer_Tick.
        /// </summary>
        private Timer                    m_controllerStatusTimer = new Timer();
        private eControllerStatus        m_controllerStatus      = eControllerStatus.NoController;

        private BravaFen.ConfigData.GSControlsConfig.eInputGameMode m_inputGameMode = BravaFen.ConfigData.GSControlsConfig.eInputGameMode.AUTO_TWO;

        /// <summary>
        /// Maps each game mode to its display string. The combo box holds the strings, and
        /// comboBoxInputGameMode_SelectedIndexChanged maps a string back by reverse lookup.
        /// </summary>
        private Dictionary<BravaFen.ConfigData.GSControlsConfig.eInputGameMode, string> m_gameInputModes = new Dictionary<BravaFen.ConfigData.GSControlsConfig.eInputGameMode, string>();

        private ToolTip   m_editToolTip = new ToolTip();
        private ToolTip   m_saveToolTip = new ToolTip();
        private ToolTip   m_removeToolTip = new ToolTip();

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button m_resetDefaultButton;
        private System.Windows.Forms.TextBox m_microsoftTrademarkMessage;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.ComboBox comboBoxPredefinedLayouts;
        private System.Windows.Forms.Button buttonCustomizeLayout;
        private System.Windows.Forms.Button buttonResetToLastSaved;
        private System.Windows.Forms.Button buttonConfigureGameController;
        private System.Windows.Forms.Label labelCompatibleControlerDetected;
        private System.Windows.Forms.Label labelCustomizeInfo;
        private System.Windows.Forms.CheckBox checkBoxGameController;
        private System.Windows.Forms.CheckBox checkBoxKeyboard;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.Button buttonSaveAsNewLayout;
        private System.Windows.Forms.RadioButton radioButtonCustomLayout;
        private System.Windows.Forms.RadioButton radioButtonPredefinedLayout;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.CheckBox checkBoxForceFeedback;
        private System.Windows.Forms.ComboBox comboBoxInputGameMode;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button buttonRemoveLayout;

        public GSControlsUserControl()
        {
            InitializeComponent();

            // The capture timer starts at once, but OnTimer_Tick returns until a config is
            // assigned.
            m_timer.Interval = 50;
            m_timer.Tick    += new System.EventHandler(this.OnTimer_Tick);
            m_timer.Enabled  = true;

            m_controllerStatusTimer.Interval = 3000;
            m_controllerStatusTimer.Tick += new EventHandler(On_ControllerStatusTimer_Tick);
            // The status timer runs only outside design mode; its tick handler checks DesignMode
            // again.
            if (this.DesignMode == true)
            {
                m_controllerStatusTimer.Enabled = false;
            }
            else
            {
                m_controllerStatusTimer.Enabled = true;
            }

            m_gameInputModes.Add(BravaFen.ConfigData.GSControlsConfig.eInputGameMode.AUTO_TWO, Properties.Resources.AutomaticSwitch_TwoButtons);
            m_gameInputModes.Add(BravaFen.ConfigData.GSControlsConfig.eInputGameMode.MANUAL_TWO, Properties.Resources.ManualSwitch_TwoButtons);
            m_gameInputModes.Add(BravaFen.ConfigData.GSControlsConfig.eInputGameMode.MANUAL_ONE, Properties.Resources.ManualSwitch_OneButton);

            // Only the display strings go into the combo box; the enum value is recovered from the
            // string when read back.
            List<string> values = new List<string>(m_gameInputModes.Values);
            comboBoxInputGameMode.Items.AddRange(values.ToArray());
            
            m_editToolTip.SetToolTip(buttonCustomizeLayout, Properties.Resources.Click_To_Edit_Layout);
            m_editToolTip.ShowAlways = true;
            
            m_saveToolTip.SetToolTip(buttonSaveAsNewLayout, Properties.Resources.Click_To_Save_Layout);
            m_saveToolTip.ShowAlways = true;
            
            m_removeToolTip.SetToolTip(buttonRemoveLayout, Properties.Resources.Click_To_Remove_Layout);
            m_removeToolTip.ShowAlways = true;
        }

        public bool DuplicatesAllowed
        {
            set
            {
                m_duplcatesAllowed = value;
            }
            get
            {
                return (m_duplcatesAllowed);
            }
        }

        public BravaFen.ConfigData.GSControlsConfig Config
        {
            set
            {
                // Reference comparison: assigning the same config object again does not redraw the
                // views.
                if (m_config != value)
                {
                    m_config = value;
                    // UpdateControls changes check boxes whose handlers set m_modified, so the
                    // flag is cleared only after it returns.
                    UpdateControls();

                    m_modified = false;
                }
            }
            get
            {
                return (m_config);
            }
        }

        public bool HasValidSettings
        {
            set
            {
                m_hasValidSettings = value;
            }
            get
            {
                return (m_hasValidSettings);
            }
        }

        public string InputLayoutsPath
        {
            get
            {
                return (m_inputLayoutsPath);
            }
            set
            {
                if (m_inputLayoutsPath != value)
                {
                    m_inputLayoutsPath = value;

                    // Both folders are re-scanned and the combo box is refilled with the current
                    // device filter. Refilling selects the first entry and fires its selection
                    // handler.
                    RetrieveLayouts();

                    FillLayoutComboBox(GetSelectedInputDevices());
                }
            }
        }
        
        public string UserInputLayoutPath
        {
            get
            {
                return (m_userInputLayoutPath);
            }
            set
            {
                if (m_userInputLayoutPath != value)
                {
                    m_userInputLayoutPath = value;
                    RetrieveLayouts();

                    FillLayoutComboBox(GetSelectedInputDevices());
                }
            }
        }

        public GSControlLayout SelectedPredefinedLayout
        {
            get
            {
                // Returns null in custom mode, and also in predefined mode when nothing is
                // selected.
                if (radioButtonPredefinedLayout.Checked == false)
                {
                    return null;
                }

                GSControlLayout selectedLayout = GetSelectedLayout();
                return selectedLayout;
            }
        }

        public bool ForceFeedbackEnabled
        {
            get
            {
                return checkBoxForceFeedback.Checked;
            }
            set
            {
                // The box is enabled only for a 360-compatible controller, so the value is ignored
                // otherwise. Setting Checked also fires checkBoxForceFeedback_CheckedChanged.
                if (checkBoxForceFeedback.Enabled == true && checkBoxForceFeedback.Checked != value)
                {
                    checkBoxForceFeedback.Checked = value;
                    m_modified = true;
                }
            }
        }

        public BravaFen.ConfigData.GSControlsConfig.eInputGameMode  InputGameMode
        {
            get
            {
                return (m_inputGameMode);
            }
            set
            {
                if (m_inputGameMode != value)
                {
                    m_modified = true;
                    // SetInputGameMode redraws the views when the switch enters or leaves
                    // MANUAL_ONE.
                    SetInputGameMode(value);

                    // Set the value in argument
                    m_inputGameMode = value;
                    UpdateInputGameModeUI();
                }
            }
        }

        /// <summary>
        /// Selects the combo entry matching m_inputGameMode, or the first entry when the mode has
        /// no string. A changed selection fires comboBoxInputGameMode_SelectedIndexChanged.
        /// </summary>
        void UpdateInputGameModeUI()
        {
            string inputGameMode = "";

            if (m_gameInputModes.ContainsKey(m_inputGameMode))
            {
                inputGameMode = m_gameInputModes[m_inputGameMode];
                comboBoxInputGameMode.SelectedItem = inputGameMode;
            }
            else
            {
                comboBoxInputGameMode.SelectedIndex = 0;
            }
        }

        public bool Modified
        {
            get
            {
                return (m_modified);
            }
            set
            {
                m_modified = value;
            }
        }

        /// <summary>
        /// Validation runs first. With invalid settings or no config, nothing is written. Only in
        /// custom mode are edits pushed; in predefined mode m_config is left as it was.
        /// </summary>
        public void UpdateConfig()
        {
            UpdateValidStatusFlag();
            if (HasValidSettings == false || m_config == null)
            {
                return;
            }

            if (radioButtonCustomLayout.Checked == true)
            {
                // Set values only in the appropriate object
                List<BravaFen.ConfigData.GSControlsConfig.eGameControls> controlKeys = new List<BravaFen.ConfigData.GSControlsConfig.eGameControls>(m_config.Controls.Keys);
                // Iterates the config's controls, not the shown views. A control without a view,
                // such as Dash in MANUAL_ONE mode, is skipped.
                foreach (BravaFen.ConfigData.GSControlsConfig.eGameControls control in controlKeys)
                {
                    if (m_controlInputViews.ContainsKey(control))
                    {
                        // Each view writes its edited inputs into its layout's config.
                        m_controlInputViews[control].UpdateConfig();
                    }
                }

                // Apply all valid modification in our config object
                m_config = BravaFen.ConfigData.GSControlsConfig.FromConfig(m_customLayout.Config);
            }
        }

        /// <summary>
        /// After a new value lands in _source, every view drops matching inputs elsewhere.
        /// m_hasValidSettings is recomputed as the AND of all views afterwards. A null or empty
        /// source returns without touching the flag.
        /// </summary>
        internal void RemoveDuplicatedInputs(TextBox _source)
        {
            if (_source == null)
            {
                return;
            }

            string sourceText = _source.Text;
            if (string.IsNullOrEmpty(sourceText) == true)
            {
                return;
            }

            m_hasValidSettings = true;

            // Remove all Textbox that has the same value as the one in argument
            foreach (BravaFen.UI.GSInputSetUserControl inputView in m_controlInputViews.Values)
            {
                inputView.RemoveDuplicateInputs(_source);
                m_hasValidSettings &= inputView.HasValidSettings;
            }
        }

        /// <summary>
        /// The layout is matched by file name, ignoring case, and an empty name only clears the
        /// predefined radio. The device boxes are adjusted first so that the refilled combo box
        /// lists the layout. The entry is then looked up by the layout's combo key.
        /// </summary>
        internal void SelectLayout(string _layoutFilename)
        {
            if (string.IsNullOrEmpty(_layoutFilename))
            {
                // reset the previous selection
                radioButtonPredefinedLayout.Checked = false;
                return;
            }

            foreach (GSControlLayout layout in m_controlLayouts.Values)
            {
                if (string.Compare(layout.Filename, _layoutFilename, true) == 0) // case insensitive comparison
                {
                    // Automatically select the Input Device on the layout
                    BravaFen.ConfigData.GSControlsConfig.eInputDevice inputDevice = layout.Config.InputDevice;
                    // The device boxes are set to match the layout. Each change fires the check
                    // box handlers, which refill the combo box.
                    switch (inputDevice)
                    {
                        // Both keyboard and game controller
                        case BravaFen.ConfigData.GSControlsConfig.eInputDevice.Both:
                            {
                                checkBoxKeyboard.Checked = true;
                                // The controller box is checked only when a controller is present;
                                // otherwise only the keyboard stays checked.
                                if (GSControlsConfig.HasController() == true || GSControlsConfig.HasControllerXBox360() == true)
                                {
                                    checkBoxGameController.Checked = true;
                                }
                            }
                            break;

                        // Only keyboard
                        case BravaFen.ConfigData.GSControlsConfig.eInputDevice.Keyboard:
                            {
                                checkBoxKeyboard.Checked = true;
                                checkBoxGameController.Checked = false;
                            }
                            break;

                        // Only game controller
                        case BravaFen.ConfigData.GSControlsConfig.eInputDevice.GameController:
                            {
                                // Without any controller the boxes are left unchanged, and the
                                // refilled list is filtered to keyboard layouts by
                                // GetSelectedInputDevices.
                                if (GSControlsConfig.HasController() == true || GSControlsConfig.HasControllerXBox360() == true)
                                {
                                    checkBoxGameController.Checked = true;
                                    checkBoxKeyboard.Checked = false;
                                }
                            }
                            break;
                    }

                    // Update the visible layout depending on the selected input device
                    FillLayoutComboBox(GetSelectedInputDevices());

                    // Now force the layout selection
                    int index = 0;
                    // Combo keys also key m_controlLayouts, so the lookup succeeds, and entries
                    // are compared by reference to the found layout. If the layout is filtered
                    // out, nothing is selected and the search moves on to the remaining layouts.
                    foreach (string dateEntry in comboBoxPredefinedLayouts.Items)
                    {
                        if (m_controlLayouts[dateEntry] == layout)
                        {
                            comboBoxPredefinedLayouts.SelectedIndex = index;
                            radioButtonPredefinedLayout.Checked = true;
                            return;
                        }
                        index++;
                    }
                }
            }
        }

        /// <summary>
        /// Called when a new config is assigned. A null config leaves the current views on screen
        /// but disabled.
        /// </summary>
        private void UpdateControls()
        {
            m_customLayout.Config = m_config;

            if (m_config == null)
            {
                DisableGameControlTextboxes();
                return;
            }
            else
            {
                FillView(m_customLayout);
            }

            // Detection is refreshed so that simply opening the panel shows the current controller
            // state.
            GSControlsConfig.UpdateControllerStatus(); // If a user simply opens the Input config menu 
            UpdateControllerStatus();
            // Runs after FillView so that a configurable controller's mapping is applied to the
            // config now shown.
            UpdateControlsFromControllerStatus();
            UpdateInputGameModeUI();
        }

        private void UpdateControllerStatus()
        {
            if (GSControlsConfig.HasControllerXBox360() == true)
            {
                m_controllerStatus = eControllerStatus.HasController360;
            }
            else
            {
                if (GSControlsConfig.HasController() == true)
                {
                    m_controllerStatus = eControllerStatus.HasControllerDInput;
                }
                else
                {
                    m_controllerStatus = eControllerStatus.NoController;
                }
            }
        }

        /// <summary>
        /// Resets device check boxes, labels, buttons and force feedback from m_controllerStatus.
        /// Each Checked change fires its handler, which refills the layout list.
        /// </summary>
        private void UpdateControlsFromControllerStatus()
        {
            bool                      hasCompatibleController = (m_controllerStatus == eControllerStatus.HasControllerDInput);
            bool                      hasCompatibleController360 = (m_controllerStatus == eControllerStatus.HasController360);
            String                    buttonText = Properties.Resources.Configure_Game_Controller;

            switch (m_controllerStatus)
            {
                // With no controller, keyboard-only input is forced and both boxes are locked.
                case eControllerStatus.NoController:
                    {
                        buttonText = Properties.Resources.No_Controller_Detected;
                        checkBoxGameController.Checked            = false;
                        checkBoxGameController.Enabled            = false;
                        checkBoxKeyboard.Checked = true;
                        checkBoxKeyboard.Enabled = false;
                    }
                    break;
                // With any controller, controller input is preselected and keyboard is unchecked;
                // both boxes stay enabled.
                default:
                    {
                        checkBoxGameController.Checked = true;
                        checkBoxGameController.Enabled = true;
                        checkBoxKeyboard.Checked = false;
                        checkBoxKeyboard.Enabled = true;
                    }
                    break;
            }

            // For a 360-compatible pad the label and picture replace the configure button; for
            // other controllers the button shows and is enabled.
            labelCompatibleControlerDetected.Visible = hasCompatibleController360;
            buttonConfigureGameController.Visible = !hasCompatibleController360;
            pictureBox2.Visible = hasCompatibleController360;

            buttonConfigureGameController.Text = buttonText;
            // Enabled only for HasControllerDInput; for no controller it shows the no-controller
            // text while disabled.
            buttonConfigureGameController.Enabled    = hasCompatibleController;

            checkBoxForceFeedback.Enabled      = hasCompatibleController360;
            if (hasCompatibleController360 == false)
            {
                checkBoxForceFeedback.Checked      = false;
            }

            // Update the control Mapping on change on gamecontroller only if we have a configurable gamecontroller
            if (m_config != null && buttonConfigureGameController.Enabled == true)
            {
                m_config.ApplyControlMapping();
            }
        }

        /// <summary>
        /// Replaces the shown views with _layout's views, stacked top to bottom from y = 190 at x =
        /// 0. With views 30 px high, they land at 190, 220, 250 and so on. The layout must contain
        /// a Swirl view, or the indexer below throws KeyNotFoundException.
        /// </summary>
        private void FillView(GSControlLayout _layout)
        {
            SuspendLayout();
            RemoveAllInputSetViews();

            int startX = 0;
            int startY = 190;

            // First add all Views
            foreach (BravaFen.ConfigData.GSControlsConfig.eGameControls control in _layout.Views.Keys)
            {
                // In MANUAL_ONE mode the Dash view is not shown.
                if (control == BravaFen.ConfigData.GSControlsConfig.eGameControls.Dash && m_inputGameMode == BravaFen.ConfigData.GSControlsConfig.eInputGameMode.MANUAL_ONE)
                {
                    continue;
                }

                BravaFen.UI.GSInputSetUserControl inputView = _layout.Views[control];
                m_controlInputViews[control] = inputView;
                Point newLocation = new Point(startX, startY);

                inputView.Location = newLocation;

                startY += inputView.Height;
                // Every shown view reports edits through this handler so that Modified becomes
                // true.
                inputView.InputValueChanged += new System.EventHandler(this.OnInputSetView_InputValueChanged);

                Controls.Add(inputView);
            }

           // The Swirl view's CopyToSlavesEnabled is on only in MANUAL_ONE mode.
           bool enableSwirldCompanionCopy = (m_inputGameMode == GSControlsConfig.eInputGameMode.MANUAL_ONE);

           _layout.Views[BravaFen.ConfigData.GSControlsConfig.eGameControls.Swirl].CopyToSlavesEnabled = enableSwirldCompanionCopy;

           // Validity is recomputed for the newly shown views.
           UpdateValidStatusFlag();

           ResumeLayout();
        }

        /// <summary>
        /// Unsubscribing with a new delegate works because delegates compare equal by target and
        /// method. Focus is moved to the layout combo box and the view map is emptied for the next
        /// FillView.
        /// </summary>
        private void RemoveAllInputSetViews()
        {
            foreach (BravaFen.UI.GSInputSetUserControl inputView in m_controlInputViews.Values)
            {
                if (Controls.Contains(inputView) == true)
                {
                    Controls.Remove(inputView);
                }
                inputView.InputValueChanged -= new System.EventHandler(this.OnInputSetView_InputValueChanged);
            }

            m_microsoftTrademarkMessage.SelectionLength = 0;
            comboBoxPredefinedLayouts.Focus();
            m_controlInputViews.Clear();
        }

        /// <summary>
        /// Only the views from the last FillView are disabled; they stay on the panel.
        /// </summary>
        private void DisableGameControlTextboxes()
        {
            foreach (GSInputSetUserControl inputView in m_controlInputViews.Values)
            {
                inputView.Enabled = false;
            }
        }

        /// <summary>
        /// True when no view is shown, since the AND starts at true.
        /// </summary>
        private void UpdateValidStatusFlag()
        {
            m_hasValidSettings = true;

            foreach (GSInputSetUserControl inputView in m_controlInputViews.Values)
            {
                m_hasValidSettings &= inputView.HasValidSettings;
            }
        }

        /// <summary>
        /// Rebuilds both layout dictionaries from input_*.xml files. The layout folder is scanned
        /// first, then the user folder, so on a name clash the first file keeps the name.
        /// </summary>
        private void RetrieveLayouts()
        {
            m_defaultLayout = new GSControlLayout(GSControlsConfig.DefaultConfig, true);

            // Retrieve each input layout available on user computer (legal doc folder)
            m_controlLayouts.Clear();
            m_layouts.Clear();

            // Create the list of layout files found in the existing directories
            List<FileInfo> inputLayoutFiles = new List<FileInfo>();

            List<FileInfo> userInputLayoutFiles = new List<FileInfo>();

            if (Directory.Exists(m_inputLayoutsPath) == true)
            {
                DirectoryInfo directory = new DirectoryInfo(m_inputLayoutsPath);
                FileInfo[] filesFoundInDir = directory.GetFiles("input_*.xml");
                inputLayoutFiles.AddRange(filesFoundInDir);
            }

            if (Directory.Exists(m_userInputLayoutPath) == true)
            {
                DirectoryInfo userDirectory = new DirectoryInfo(m_userInputLayoutPath);
                FileInfo[] filesUserFoundInDir = userDirectory.GetFiles("input_*.xml");
                inputLayoutFiles.AddRange(filesUserFoundInDir);
                // Files from the user folder also go into userInputLayoutFiles. The same FileInfo
                // objects are added, so the Contains check below matches by reference.
                userInputLayoutFiles.AddRange(filesUserFoundInDir);
            }
        
            // Parse all input layout file retrieved      
            foreach (FileInfo file in inputLayoutFiles)
            {
                // Files that fail to parse (null) are skipped.
                GSControlsConfig inputConfig = GSControlsConfig.FromXml(file.FullName);
                if (inputConfig != null)
                {
                    // Filter out file with same name
                    string layoutname = inputConfig.Name;
                    // An empty or taken name falls back to the file name without extension. Two
                    // files both named Classic, input_a.xml first, give the keys Classic and
                    // input_b. If the fallback key is taken too, the file is skipped.
                    if (string.IsNullOrEmpty(layoutname) == true ||
                        m_layouts.ContainsKey(layoutname) == true)
                    {
                        layoutname = Path.GetFileNameWithoutExtension(file.Name);
                    }

                    if (m_layouts.ContainsKey(layoutname) == false)
                    {
                        m_layouts.Add(layoutname, inputConfig);

                        GSControlLayout newLayout = new GSControlLayout(inputConfig, true);
                        newLayout.Filename = file.Name;
                        newLayout.FullPath = file.FullName;
                        if (false == m_controlLayouts.ContainsKey(layoutname))
                        {
                            m_controlLayouts.Add(layoutname, newLayout);
                        }

                        if (userInputLayoutFiles.Contains(file) == true)
                        {
                            // Mark this layout as user defined
                            newLayout.IsUserDefined = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// With the Both filter every layout is listed; otherwise only layouts whose InputDevice
        /// equals the filter, so a Keyboard filter hides layouts marked Both.
        /// </summary>
        private void FillLayoutComboBox(BravaFen.ConfigData.GSControlsConfig.eInputDevice _filter)
        {
            // Fill the combobox with the possible layouts
            comboBoxPredefinedLayouts.Items.Clear();
            foreach (string layoutKey in m_layouts.Keys)
            {
                if (_filter == GSControlsConfig.eInputDevice.Both || m_layouts[layoutKey].InputDevice == _filter)
                {
                    comboBoxPredefinedLayouts.Items.Add(layoutKey);
                }
            }
            if (comboBoxPredefinedLayouts.Items.Count > 0)
            {
                // Selecting the first entry fires comboBoxPredefinedLayouts_SelectedIndexChanged.
                // An empty list leaves no selection.
                comboBoxPredefinedLayouts.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Returns the first view's text box that is both current and enabled, in view order, or
        /// null.
        /// </summary>
        private TextBox GetCurrentEnabledControlTextbox()
        {
            foreach (GSInputSetUserControl inputView in m_controlInputViews.Values)
            {
                TextBox textbox = inputView.GetCurrentControlTextbox();
                if (textbox != null && textbox.Enabled == true)
                {
                    return (textbox);
                }
            }
            return null;
        }

        /// <summary>
        /// Null when nothing is selected or the key is unknown.
        /// </summary>
        private GSControlLayout GetSelectedLayout()
        {
            string layoutKey = comboBoxPredefinedLayouts.SelectedItem as string;
            if (string.IsNullOrEmpty(layoutKey) == false && m_controlLayouts.ContainsKey(layoutKey) == true)
            {
                return (m_controlLayouts[layoutKey]);
            }
            return null;
        }

        /// <summary>
        /// If custom is already checked, no CheckedChanged fires, so the view is redrawn here.
        /// Otherwise checking the radio fires the radio handlers, which redraw the custom layout.
        /// </summary>
        private void ActiveCustomLayout()
        {
            if (radioButtonCustomLayout.Checked == true)
            {
                buttonRemoveLayout.Enabled = false;
                FillView(m_customLayout);
            }
            else
            {
                radioButtonCustomLayout.Checked = true;
                buttonSaveAsNewLayout.Enabled = true;
                buttonRemoveLayout.Enabled = HasUserSelectedLayout();
            }
        }
        
        /// <summary>
        /// True only for a user-defined layout whose file exists in the user layout folder. Folders
        /// are compared by exact full-path string. This decides whether the remove button is
        /// enabled.
        /// </summary>
        bool HasUserSelectedLayout()
        {
            GSControlLayout layout = GetSelectedLayout();
            if (layout != null)
            {
                if (false == layout.IsUserDefined)
                {
                    return false; // This is a layout delivered with installer!
                }

                string fullpathUser = layout.FullPath;
                if (System.IO.File.Exists(fullpathUser) == true)
                {
                    FileInfo currentFileInfo = new FileInfo(fullpathUser);
                    DirectoryInfo userDirInfo = new DirectoryInfo(m_userInputLayoutPath);
                    if (currentFileInfo.Directory.FullName == userDirInfo.FullName)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// When disabling, the remove button is left to the caller. When enabling, the selected
        /// layout also adjusts the game mode.
        /// </summary>
        private void EnableControlsForPredefinedLayouts(bool _enable)
        {
            comboBoxPredefinedLayouts.Enabled = _enable;
            buttonCustomizeLayout.Enabled = _enable;

            labelCustomizeInfo.Visible = _enable;

            if (_enable == true)
            {
                buttonRemoveLayout.Enabled = HasUserSelectedLayout();
            }

            if (_enable == true)
            {
                SetCompatibleGameModeForLayout(GetSelectedLayout());
            }
        }

        /// <summary>
        /// A layout flagged for one-button swirl/dash forces MANUAL_ONE. A layout without the flag
        /// moves MANUAL_ONE to MANUAL_TWO and leaves AUTO_TWO or MANUAL_TWO alone. The combo box is
        /// then synced.
        /// </summary>
        private void SetCompatibleGameModeForLayout(GSControlLayout _layout)
        {
            if (_layout == null)
            {
                return;
            }

            if (_layout.Config.SwirldDashOneButtonEnabled == true)
            {
                SetInputGameMode(BravaFen.ConfigData.GSControlsConfig.eInputGameMode.MANUAL_ONE);
            }
            else
            {
                // layout doesn't support the one button mode while it is the local state
                if (m_inputGameMode == BravaFen.ConfigData.GSControlsConfig.eInputGameMode.MANUAL_ONE)
                {
                    SetInputGameMode(BravaFen.ConfigData.GSControlsConfig.eInputGameMode.MANUAL_TWO);
                }
            }
            UpdateInputGameModeUI();
        }

        /// <summary>
        /// In predefined mode with no selection, the views already shown are kept.
        /// </summary>
        private void UpdateView()
        {
            if (radioButtonCustomLayout.Checked == true)
            {
                FillView(m_customLayout);
            }
            else
            {
                GSControlLayout layout = GetSelectedLayout();
                if (layout != null)
                {
                    FillView(layout);
                }
            }
        }

        /// <summary>
        /// Without any controller the result is always Keyboard. Otherwise: only keyboard checked
        /// gives Keyboard, only controller gives GameController, and both or neither checked give
        /// Both.
        /// </summary>
        private BravaFen.ConfigData.GSControlsConfig.eInputDevice GetSelectedInputDevices()
        {
            if (GSControlsConfig.HasController() == false && GSControlsConfig.HasControllerXBox360() == false)
            {
                return BravaFen.ConfigData.GSControlsConfig.eInputDevice.Keyboard;
            }

            BravaFen.ConfigData.GSControlsConfig.eInputDevice selection = BravaFen.ConfigData.GSControlsConfig.eInputDevice.Both;
            if (checkBoxKeyboard.Checked == true)
            {
                if (checkBoxGameController.Checked == false)
                {
                    selection = BravaFen.ConfigData.GSControlsConfig.eInputDevice.Keyboard;
                }
            }
            else
            {
                // We have selected the game controller
                if (checkBoxGameController.Checked == true && checkBoxKeyboard.Checked == false)
                {
                    selection = BravaFen.ConfigData.GSControlsConfig.eInputDevice.GameController;
                }
            }

            return (selection);
        }

        /// <summary>
        /// Does not set m_modified. Views are redrawn only when the switch crosses MANUAL_ONE,
        /// since only that mode hides Dash and enables Swirl copying. AUTO_TWO to MANUAL_TWO causes
        /// no redraw; MANUAL_TWO to MANUAL_ONE does.
        /// </summary>
        void SetInputGameMode(BravaFen.ConfigData.GSControlsConfig.eInputGameMode newGameMode)
        {
            if (m_inputGameMode != newGameMode)
            {
                bool oldManualModeOne = (m_inputGameMode == BravaFen.ConfigData.GSControlsConfig.eInputGameMode.MANUAL_ONE);

                // Update the member value
                m_inputGameMode = newGameMode;

                // Check if that updates requires a UI update too
                bool newManualModeOne = (m_inputGameMode == BravaFen.ConfigData.GSControlsConfig.eInputGameMode.MANUAL_ONE);
                if (newManualModeOne != oldManualModeOne)
                {
                    UpdateView();
                }
            }
        }

        /// <summary>
        /// Copies the selected predefined layout into the custom layout and switches to custom mode
        /// so it can be edited. Does nothing without a selection.
        /// </summary>
        private void CustomizeSelectedLayout()
        {
            GSControlLayout layout = GetSelectedLayout();
            if (layout != null)
            {
                m_customLayout.Apply(layout);
                ActiveCustomLayout();
            }
        }

        //
        // Event handler
        //
        private void OnResetDefaultButton_Click(object sender, EventArgs e)
        {
            // Without a config there is nothing to edit, so the click is ignored.
            if (m_config != null)
            {
                m_modified = true;
                m_customLayout.Apply(m_defaultLayout);
                ActiveCustomLayout();
            }
        }

        // Update the input "keys" fields with values captured from keyboard and controller
        private void OnTimer_Tick(object sender, EventArgs e)
        {
            if (m_config == null)
            {
                // Nothing to update
                return;
            }

            // Polling uses this control's window handle, which creates the handle if needed.
            BravaFen.ConfigData.GSControlsConfig.UpdateInputsState(this.Handle);

            List<object> inputList = new List<object>();
            // Only the first pressed input is used, and only if it is a pad button with a
            // non-empty input string.
            BravaFen.ConfigData.GSControlsConfig.GetPressedButtons(inputList);

            bool valueAssigned = false;
            if (inputList.Count > 0)
            {
                string inputString = ConfigData.GSInputConverter.GetInputString(inputList[0]);
                if (string.IsNullOrEmpty(inputString) == false && ConfigData.GSInputConverter.IsPadButton(inputList[0]) == true)
                {
                    TextBox currentControl = GetCurrentEnabledControlTextbox();

                    // Set the text box content if content is different
                    string inputFriendlyString = BravaFen.ConfigData.GSInputConverter.InputStringToFriendlyString(inputString);
                    // The text is written only if it differs, so holding a button does not re-mark
                    // the box on every 50 ms tick.
                    if (currentControl != null && currentControl.Text != inputFriendlyString)
                    {
                        currentControl.Text = inputFriendlyString;
                        valueAssigned = true;
                    }
                }
            }

            if (valueAssigned == true)
            {
                m_modified = true;
                // Fetched again because writing the text may have changed which box is current.
                TextBox currentControlValue = GetCurrentEnabledControlTextbox();

                if (DuplicatesAllowed == false)
                {
                    RemoveDuplicatedInputs(currentControlValue);
                }
            }
        }

        /// <summary>
        /// Fired by user picks and by every FillLayoutComboBox or SelectLayout selection. It adapts
        /// the game mode, refreshes the remove button and redraws the selected layout.
        /// </summary>
        private void comboBoxPredefinedLayouts_SelectedIndexChanged(object sender, EventArgs e)
        {
            m_modified = true;
            SetCompatibleGameModeForLayout(GetSelectedLayout());

            buttonRemoveLayout.Enabled = HasUserSelectedLayout();
           
            // Update displayed layout
            UpdateView();
        }

        /// <summary>
        /// The two radios share a group, so a switch fires both radio handlers and this sequence
        /// runs twice.
        /// </summary>
        private void checkBoxCustomize_CheckedChanged(object sender, EventArgs e)
        {
            m_modified = true;

            buttonSaveAsNewLayout.Enabled = radioButtonCustomLayout.Checked;
            EnableControlsForPredefinedLayouts(radioButtonPredefinedLayout.Checked);

            // Update displayed layout
            UpdateView();
        }

        private void checkBoxPredefinedLayout_CheckedChanged(object sender, EventArgs e)
        {
            m_modified = true;

            buttonSaveAsNewLayout.Enabled = radioButtonCustomLayout.Checked;
            EnableControlsForPredefinedLayouts(radioButtonPredefinedLayout.Checked);

            // Update displayed layout
            UpdateView();
        }

        private void buttonCustomizeLayout_Click(object sender, EventArgs e)
        {
            m_modified = true;
            CustomizeSelectedLayout();
        }

        /// <summary>
        /// Rebuilds the custom layout from m_config, which holds the last assigned config or the
        /// last UpdateConfig result. Its mapping is reapplied before showing it.
        /// </summary>
        private void buttonResetToLastSaved_Click(object sender, EventArgs e)
        {
            // As with the reset to default, there is nothing to restore without a config.
            if (m_config == null)
            {
                return;
            }
            m_modified = true;
            m_customLayout = new GSControlLayout(m_config, false);
            m_config.ApplyControlMapping();
            
            ActiveCustomLayout();
        }

        private void buttonConfigureGameController_Click(object sender, EventArgs e)
        {
            // The setup dialog is modal and disposed right after closing. Any result other than
            // Cancel counts as a modification.
            GSControlGameControllerSetup  gamecontrollerConfig = new GSControlGameControllerSetup();
            DialogResult res = gamecontrollerConfig.ShowDialog();
            gamecontrollerConfig.Dispose();
            if (res != DialogResult.Cancel)
            {
                m_modified = true;
            }
        }

        private void checkBoxKeyboard_CheckedChanged(object sender, EventArgs e)
        {
            m_modified = true;
            BravaFen.ConfigData.GSControlsConfig.eInputDevice selectedDevices = GetSelectedInputDevices();
            FillLayoutComboBox(selectedDevices);
        }

        private void checkBoxGameController_CheckedChanged(object sender, EventArgs e)
        {
            m_modified = true;
            // Unchecking the controller forces the keyboard on and locks it, so at least one
            // device stays selected.
            if (checkBoxGameController.Checked == false)
            {
                checkBoxKeyboard.Checked = true;
                checkBoxKeyboard.Enabled = false;
            }
            else
            {
                if (checkBoxGameController.Checked == true)
                {
                    checkBoxKeyboard.Enabled = true;
                }
            }
            // The layout list is refiltered by the new device choice.
            BravaFen.ConfigData.GSControlsConfig.eInputDevice selectedDevices = GetSelectedInputDevices();
            FillLayoutComboBox(selectedDevices);
        }

        /// <summary>
        /// Prompts for a name until a file can be written or the user cancels. The name becomes
        /// input_&lt;name&gt;.xml with spaces turned into underscores, so "My Pad" gives
        /// input_My_Pad.xml and the file matches the pattern RetrieveLayouts scans.
        /// </summary>
        private void buttonSaveAsNewLayout_Click(object sender, EventArgs e)
        {
            GSNewLayoutNameForm newLayoutForm = new GSNewLayoutNameForm();
            DialogResult nameAsked = DialogResult.OK;

            while (nameAsked == DialogResult.OK)
            {
                // Ask for new layout
                nameAsked = newLayoutForm.ShowDialog();

                // If we canceled the layout creation, we stop the layout edition
                if (nameAsked == DialogResult.Cancel)
                {
                    return;
                }

                string newName = newLayoutForm.GetLayoutName();
                string newFilename = newName.Replace(' ', '_');
                newFilename = "input_" + newFilename + ".xml";

                // Ask if we want to write the new layout under this filename
                string fullpath = "";
                try
                {
                    // Path.Combine can throw for characters not allowed in paths. OK asks for a
                    // name again, Cancel stops.
                    fullpath = Path.Combine(UserInputLayoutPath, newFilename);
                }
                catch (Exception)
                {
                    string message = Properties.Resources.Layout_Name_Invalid;
                    DialogResult answser = MessageBox.Show(message, GSMainForm.DEFAULT_GAME_NAME, MessageBoxButtons.OKCancel);
                    if (answser == DialogResult.Cancel)
                    {
                        return;
                    }
                    continue;
                }
              
                // For an existing file, Yes overwrites, No asks for another name, Cancel stops.
                if (System.IO.File.Exists(fullpath) == true)
                {
                    string message = Properties.Resources.Layout_Filename_Already_Exists;
                    DialogResult answser = MessageBox.Show(message, GSMainForm.DEFAULT_GAME_NAME, MessageBoxButtons.YesNoCancel);
                    if (answser == DialogResult.No)
                    {
                        continue;
                    }
                    if (answser == DialogResult.Cancel)
                    {
                        return;
                    }
                }

                // Update the input config data to be sure that we have 
                UpdateConfig();

                if (HasValidSettings == false || m_config == null)
                {
                    string message = Properties.Resources.Layout_Cannot_BeSaved_InvalidSettings;
                    MessageBox.Show(message, GSMainForm.DEFAULT_GAME_NAME, MessageBoxButtons.OK);
                    return;
                }
                // The saved file records the layout name, the current device filter and whether
                // one-button mode is active. Later loads filter and adapt the game mode by these
                // values.
                m_config.Name = newName;
                m_config.InputDevice = GetSelectedInputDevices();
                m_config.SwirldDashOneButtonEnabled = (m_inputGameMode == BravaFen.ConfigData.GSControlsConfig.eInputGameMode.MANUAL_ONE ? true : false);
                m_config.Save(fullpath);

                // Reload the layouts and select the newly saved one
                RetrieveLayouts();
                FillLayoutComboBox(GetSelectedInputDevices());
                SelectLayout(newFilename);

                m_modified = true;
                break;
            }
        }

        /// <summary>
        /// Reapplies the controls only when the detected status changes.
        /// UpdateControlsFromControllerStatus resets the device boxes, and calling it every 3 s
        /// would undo the user's choices.
        /// </summary>
        private void On_ControllerStatusTimer_Tick(object sender, EventArgs e)
        {
            if (DesignMode == true)
            {
                return;
            }

            BravaFen.ConfigData.GSControlsConfig.UpdateControllerStatus();

            eControllerStatus oldStatus = m_controllerStatus;
            UpdateControllerStatus();

            if (oldStatus != m_controllerStatus)
            {
                UpdateControlsFromControllerStatus();
            }
        }
        private void OnInputSetView_InputValueChanged(object sender, EventArgs e)
        {
            m_modified = true;
        }

        private void checkBoxForceFeedback_CheckedChanged(object sender, EventArgs e)
        {
            m_modified = true;
        }

        /// <summary>
        /// Maps the chosen string back to its mode; an unknown string keeps the current mode. In
        /// predefined mode a mode the selected layout does not support asks the user. Yes copies
        /// the layout into custom mode and keeps the chosen mode.
        /// </summary>
        private void comboBoxInputGameMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            m_modified = true;

            // Find the key value matching with UI string
            string selectedValue = comboBoxInputGameMode.SelectedItem as string;
            BravaFen.ConfigData.GSControlsConfig.eInputGameMode inputGameMode = m_inputGameMode;
            if (string.IsNullOrEmpty(selectedValue) == false)
            {
                foreach(BravaFen.ConfigData.GSControlsConfig.eInputGameMode checkMode in m_gameInputModes.Keys)
                {
                    if (m_gameInputModes[checkMode] == selectedValue)
                    {
                        inputGameMode = checkMode;
                        break;
                    }
                }
            }

            if (radioButtonPredefinedLayout.Checked == true)
            {
                GSControlLayout selectedLayout = GetSelectedLayout();
                if (selectedLayout != null)
                {
                    // True when MANUAL_ONE was chosen. It is compared with the layout's one-button
                    // flag to find an unsupported mode.
                    bool manualOneChanged = (inputGameMode == BravaFen.ConfigData.GSControlsConfig.eInputGameMode.MANUAL_ONE);
                    if (manualOneChanged != selectedLayout.Config.SwirldDashOneButtonEnabled)
                    {
                        // Request user opinion
                        string message = Properties.Resources.Layout_Not_Support_GameMode;
                        DialogResult answser = MessageBox.Show(message, GSMainForm.DEFAULT_GAME_NAME, MessageBoxButtons.YesNo);
                        if (answser == DialogResult.Yes)
                        {
                            CustomizeSelectedLayout();
                        }
                        else
                        {
                            // Reverts to a mode the layout supports. MANUAL_ONE on a layout
                            // without the flag becomes MANUAL_TWO. AUTO_TWO or MANUAL_TWO on a
                            // flagged layout becomes MANUAL_ONE.
                            if (manualOneChanged == true)
                            {
                                inputGameMode = BravaFen.ConfigData.GSControlsConfig.eInputGameMode.MANUAL_TWO;
                            }
                            else
                            {
                                inputGameMode = BravaFen.ConfigData.GSControlsConfig.eInputGameMode.MANUAL_ONE;
                            }

                            SetInputGameMode(inputGameMode);
                            // Resetting the combo box re-enters this handler with the supported
                            // mode, which matches the layout and asks nothing.
                            UpdateInputGameModeUI();
                            UpdateView();           // If we don't call update view, all corresponding values will be not updated on UI 
                        }
                    }
                }
            }

            // Applies the final mode. After the revert path it equals the current mode, so nothing
            // changes.
            SetInputGameMode(inputGameMode);
        }

        /// <summary>
        /// Deletes the selected layout's file after confirmation, then re-reads and refilters the
        /// layouts. Any exception from the lookup, the delete or the reload shows the failure
        /// message.
        /// </summary>
        private void buttonRemoveLayout_Click(object sender, EventArgs e)
        {
            string message = "Are you sure you want to remove this layout ?";
            DialogResult answser = MessageBox.Show(message, GSMainForm.DEFAULT_GAME_NAME, MessageBoxButtons.YesNo);
            if (answser == DialogResult.Yes)
            {
                m_modified = true;

                // Delete the layout
                try
                {
                    GSControlLayout selectedLayout = GetSelectedLayout();
                    string fullpathUser = selectedLayout.FullPath;
                    System.IO.File.Delete(fullpathUser);

                    RetrieveLayouts();
                    FillLayoutComboBox(GetSelectedInputDevices());
                }
                catch (Exception)
                {
                    message = "Failed to remove the specified layout.";
                    MessageBox.Show(message, GSMainForm.DEFAULT_GAME_NAME, MessageBoxButtons.OK);
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (disposing)
            {
                // The timers and tooltips are not in components, so they are stopped and released
                // here.
                m_timer.Dispose();
                m_controllerStatusTimer.Dispose();
                m_editToolTip.Dispose();
                m_saveToolTip.Dispose();
                m_removeToolTip.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the child controls, applies their localized layout and text through
        /// ComponentResourceManager, and wires every handler used above. The custom radio and the
        /// keyboard box start checked, so the panel opens in custom, keyboard-only mode until a
        /// config and controller status are applied.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GSControlsUserControl));
            this.m_resetDefaultButton = new System.Windows.Forms.Button();
            this.m_microsoftTrademarkMessage = new System.Windows.Forms.TextBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.buttonRemoveLayout = new System.Windows.Forms.Button();
            this.buttonSaveAsNewLayout = new System.Windows.Forms.Button();
            this.buttonResetToLastSaved = new System.Windows.Forms.Button();
            this.radioButtonCustomLayout = new System.Windows.Forms.RadioButton();
            this.radioButtonPredefinedLayout = new System.Windows.Forms.RadioButton();
            this.checkBoxGameController = new System.Windows.Forms.CheckBox();
            this.checkBoxKeyboard = new System.Windows.Forms.CheckBox();
            this.labelCustomizeInfo = new System.Windows.Forms.Label();
            this.buttonCustomizeLayout = new System.Windows.Forms.Button();
            this.comboBoxPredefinedLayouts = new System.Windows.Forms.ComboBox();
            this.buttonConfigureGameController = new System.Windows.Forms.Button();
            this.labelCompatibleControlerDetected = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.comboBoxInputGameMode = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.checkBoxForceFeedback = new System.Windows.Forms.CheckBox();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_resetDefaultButton
            // 
            this.m_resetDefaultButton.AccessibleDescription = null;
            this.m_resetDefaultButton.AccessibleName = null;
            resources.ApplyResources(this.m_resetDefaultButton, "m_resetDefaultButton");
            this.m_resetDefaultButton.BackgroundImage = null;
            this.m_resetDefaultButton.Font = null;
            this.m_resetDefaultButton.Name = "m_resetDefaultButton";
            this.m_resetDefaultButton.UseVisualStyleBackColor = true;
            this.m_resetDefaultButton.Click += new System.EventHandler(this.OnResetDefaultButton_Click);
            // 
            // m_microsoftTrademarkMessage
            // 
            this.m_microsoftTrademarkMessage.AccessibleDescription = null;
            this.m_microsoftTrademarkMessage.AccessibleName = null;
            resources.ApplyResources(this.m_microsoftTrademarkMessage, "m_microsoftTrademarkMessage");
            this.m_microsoftTrademarkMessage.BackColor = System.Drawing.SystemColors.Control;
            this.m_microsoftTrademarkMessage.BackgroundImage = null;
            this.m_microsoftTrademarkMessage.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_microsoftTrademarkMessage.ForeColor = System.Drawing.SystemColors.WindowFrame;
            this.m_microsoftTrademarkMessage.Name = "m_microsoftTrademarkMessage";
            this.m_microsoftTrademarkMessage.ReadOnly = true;
            // 
            // groupBox1
            // 
            this.groupBox1.AccessibleDescription = null;
            this.groupBox1.AccessibleName = null;
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.BackgroundImage = null;
            this.groupBox1.Controls.Add(this.buttonRemoveLayout);
            this.groupBox1.Controls.Add(this.buttonSaveAsNewLayout);
            this.groupBox1.Controls.Add(this.buttonResetToLastSaved);
            this.groupBox1.Controls.Add(this.radioButtonCustomLayout);
            this.groupBox1.Controls.Add(this.m_resetDefaultButton);
            this.groupBox1.Controls.Add(this.radioButtonPredefinedLayout);
            this.groupBox1.Controls.Add(this.checkBoxGameController);
            this.groupBox1.Controls.Add(this.checkBoxKeyboard);
            this.groupBox1.Controls.Add(this.labelCustomizeInfo);
            this.groupBox1.Controls.Add(this.buttonCustomizeLayout);
            this.groupBox1.Controls.Add(this.comboBoxPredefinedLayouts);
            this.groupBox1.Font = null;
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // buttonRemoveLayout
            // 
            this.buttonRemoveLayout.AccessibleDescription = null;
            this.buttonRemoveLayout.AccessibleName = null;
            resources.ApplyResources(this.buttonRemoveLayout, "buttonRemoveLayout");
            this.buttonRemoveLayout.BackgroundImage = global::BravaFen.Properties.Resources.deletered;
            this.buttonRemoveLayout.Font = null;
            this.buttonRemoveLayout.Name = "buttonRemoveLayout";
            this.buttonRemoveLayout.UseVisualStyleBackColor = true;
            this.buttonRemoveLayout.Click += new System.EventHandler(this.buttonRemoveLayout_Click);
            // 
            // buttonSaveAsNewLayout
            // 
            this.buttonSaveAsNewLayout.AccessibleDescription = null;
            this.buttonSaveAsNewLayout.AccessibleName = null;
            resources.ApplyResources(this.buttonSaveAsNewLayout, "buttonSaveAsNewLayout");
            this.buttonSaveAsNewLayout.BackgroundImage = global::BravaFen.Properties.Resources.save;
            this.buttonSaveAsNewLayout.Name = "buttonSaveAsNewLayout";
            this.buttonSaveAsNewLayout.UseVisualStyleBackColor = true;
            this.buttonSaveAsNewLayout.Click += new System.EventHandler(this.buttonSaveAsNewLayout_Click);
            // 
            // buttonResetToLastSaved
            // 
            this.buttonResetToLastSaved.AccessibleDescription = null;
            this.buttonResetToLastSaved.AccessibleName = null;
            resources.ApplyResources(this.buttonResetToLastSaved, "buttonResetToLastSaved");
            this.buttonResetToLastSaved.BackgroundImage = null;
            this.buttonResetToLastSaved.Font = null;
            this.buttonResetToLastSaved.Name = "buttonResetToLastSaved";
            this.buttonResetToLastSaved.UseVisualStyleBackColor = true;
            this.buttonResetToLastSaved.Click += new System.EventHandler(this.buttonResetToLastSaved_Click);
            // 
            // radioButtonCustomLayout
            // 
            this.radioButtonCustomLayout.AccessibleDescription = null;
            this.radioButtonCustomLayout.AccessibleName = null;
            resources.ApplyResources(this.radioButtonCustomLayout, "radioButtonCustomLayout");
            this.radioButtonCustomLayout.BackgroundImage = null;
            this.radioButtonCustomLayout.Checked = true;
            this.radioButtonCustomLayout.Font = null;
            this.radioButtonCustomLayout.Name = "radioButtonCustomLayout";
            this.radioButtonCustomLayout.TabStop = true;
            this.radioButtonCustomLayout.UseVisualStyleBackColor = true;
            this.radioButtonCustomLayout.CheckedChanged += new System.EventHandler(this.checkBoxCustomize_CheckedChanged);
            // 
            // radioButtonPredefinedLayout
            // 
            this.radioButtonPredefinedLayout.AccessibleDescription = null;
            this.radioButtonPredefinedLayout.AccessibleName = null;
            resources.ApplyResources(this.radioButtonPredefinedLayout, "radioButtonPredefinedLayout");
            this.radioButtonPredefinedLayout.BackgroundImage = null;
            this.radioButtonPredefinedLayout.Font = null;
            this.radioButtonPredefinedLayout.Name = "radioButtonPredefinedLayout";
            this.radioButtonPredefinedLayout.UseVisualStyleBackColor = true;
            this.radioButtonPredefinedLayout.CheckedChanged += new System.EventHandler(this.checkBoxPredefinedLayout_CheckedChanged);
            // 
            // checkBoxGameController
            // 
            this.checkBoxGameController.AccessibleDescription = null;
            this.checkBoxGameController.AccessibleName = null;
            resources.ApplyResources(this.checkBoxGameController, "checkBoxGameController");
            this.checkBoxGameController.BackgroundImage = null;
            this.checkBoxGameController.Font = null;
            this.checkBoxGameController.Name = "checkBoxGameController";
            this.checkBoxGameController.UseVisualStyleBackColor = true;
            this.checkBoxGameController.CheckedChanged += new System.EventHandler(this.checkBoxGameController_CheckedChanged);
            // 
            // checkBoxKeyboard
            // 
            this.checkBoxKeyboard.AccessibleDescription = null;
            this.checkBoxKeyboard.AccessibleName = null;
            resources.ApplyResources(this.checkBoxKeyboard, "checkBoxKeyboard");
            this.checkBoxKeyboard.BackgroundImage = null;
            this.checkBoxKeyboard.Checked = true;
            this.checkBoxKeyboard.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxKeyboard.Font = null;
            this.checkBoxKeyboard.Name = "checkBoxKeyboard";
            this.checkBoxKeyboard.UseVisualStyleBackColor = true;
            this.checkBoxKeyboard.CheckedChanged += new System.EventHandler(this.checkBoxKeyboard_CheckedChanged);
            // 
            // labelCustomizeInfo
            // 
            this.labelCustomizeInfo.AccessibleDescription = null;
            this.labelCustomizeInfo.AccessibleName = null;
            resources.ApplyResources(this.labelCustomizeInfo, "labelCustomizeInfo");
            this.labelCustomizeInfo.Font = null;
            this.labelCustomizeInfo.Name = "labelCustomizeInfo";
            // 
            // buttonCustomizeLayout
            // 
            this.buttonCustomizeLayout.AccessibleDescription = null;
            this.buttonCustomizeLayout.AccessibleName = null;
            resources.ApplyResources(this.buttonCustomizeLayout, "buttonCustomizeLayout");
            this.buttonCustomizeLayout.BackgroundImage = global::BravaFen.Properties.Resources.edit_yes;
            this.buttonCustomizeLayout.Font = null;
            this.buttonCustomizeLayout.Name = "buttonCustomizeLayout";
            this.buttonCustomizeLayout.UseVisualStyleBackColor = true;
            this.buttonCustomizeLayout.Click += new System.EventHandler(this.buttonCustomizeLayout_Click);
            // 
            // comboBoxPredefinedLayouts
            // 
            this.comboBoxPredefinedLayouts.AccessibleDescription = null;
            this.comboBoxPredefinedLayouts.AccessibleName = null;
            resources.ApplyResources(this.comboBoxPredefinedLayouts, "comboBoxPredefinedLayouts");
            this.comboBoxPredefinedLayouts.BackgroundImage = null;
            this.comboBoxPredefinedLayouts.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxPredefinedLayouts.Font = null;
            this.comboBoxPredefinedLayouts.FormattingEnabled = true;
            this.comboBoxPredefinedLayouts.Name = "comboBoxPredefinedLayouts";
            this.comboBoxPredefinedLayouts.SelectedIndexChanged += new System.EventHandler(this.comboBoxPredefinedLayouts_SelectedIndexChanged);
            // 
            // buttonConfigureGameController
            // 
            this.buttonConfigureGameController.AccessibleDescription = null;
            this.buttonConfigureGameController.AccessibleName = null;
            resources.ApplyResources(this.buttonConfigureGameController, "buttonConfigureGameController");
            this.buttonConfigureGameController.BackgroundImage = null;
            this.buttonConfigureGameController.Font = null;
            this.buttonConfigureGameController.Name = "buttonConfigureGameController";
            this.buttonConfigureGameController.UseVisualStyleBackColor = true;
            this.buttonConfigureGameController.Click += new System.EventHandler(this.buttonConfigureGameController_Click);
            // 
            // labelCompatibleControlerDetected
            // 
            this.labelCompatibleControlerDetected.AccessibleDescription = null;
            this.labelCompatibleControlerDetected.AccessibleName = null;
            resources.ApplyResources(this.labelCompatibleControlerDetected, "labelCompatibleControlerDetected");
            this.labelCompatibleControlerDetected.ForeColor = System.Drawing.SystemColors.WindowText;
            this.labelCompatibleControlerDetected.Name = "labelCompatibleControlerDetected";
            // 
            // pictureBox1
            // 
            this.pictureBox1.AccessibleDescription = null;
            this.pictureBox1.AccessibleName = null;
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.BackgroundImage = global::BravaFen.Properties.Resources.Controls_picture01;
            this.pictureBox1.Font = null;
            this.pictureBox1.ImageLocation = null;
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // pictureBox2
            // 
            this.pictureBox2.AccessibleDescription = null;
            this.pictureBox2.AccessibleName = null;
            resources.ApplyResources(this.pictureBox2, "pictureBox2");
            this.pictureBox2.BackgroundImage = global::BravaFen.Properties.Resources.Attention;
            this.pictureBox2.Font = null;
            this.pictureBox2.ImageLocation = null;
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.TabStop = false;
            // 
            // groupBox3
            // 
            this.groupBox3.AccessibleDescription = null;
            this.groupBox3.AccessibleName = null;
            resources.ApplyResources(this.groupBox3, "groupBox3");
            this.groupBox3.BackgroundImage = null;
            this.groupBox3.Controls.Add(this.comboBoxInputGameMode);
            this.groupBox3.Controls.Add(this.label1);
            this.groupBox3.Controls.Add(this.checkBoxForceFeedback);
            this.groupBox3.Font = null;
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.TabStop = false;
            // 
            // comboBoxInputGameMode
            // 
            this.comboBoxInputGameMode.AccessibleDescription = null;
            this.comboBoxInputGameMode.AccessibleName = null;
            resources.ApplyResources(this.comboBoxInputGameMode, "comboBoxInputGameMode");
            this.comboBoxInputGameMode.BackgroundImage = null;
            this.comboBoxInputGameMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxInputGameMode.Font = null;
            this.comboBoxInputGameMode.FormattingEnabled = true;
            this.comboBoxInputGameMode.Name = "comboBoxInputGameMode";
            this.comboBoxInputGameMode.SelectedIndexChanged += new System.EventHandler(this.comboBoxInputGameMode_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.AccessibleDescription = null;
            this.label1.AccessibleName = null;
            resources.ApplyResources(this.label1, "label1");
            this.label1.Font = null;
            this.label1.Name = "label1";
            // 
            // checkBoxForceFeedback
            // 
            this.checkBoxForceFeedback.AccessibleDescription = null;
            this.checkBoxForceFeedback.AccessibleName = null;
            resources.ApplyResources(this.checkBoxForceFeedback, "checkBoxForceFeedback");
            this.checkBoxForceFeedback.BackgroundImage = null;
            this.checkBoxForceFeedback.Font = null;
            this.checkBoxForceFeedback.Name = "checkBoxForceFeedback";
            this.checkBoxForceFeedback.UseVisualStyleBackColor = true;
            this.checkBoxForceFeedback.CheckedChanged += new System.EventHandler(this.checkBoxForceFeedback_CheckedChanged);
            // 
            // GSControlsUserControl
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.pictureBox2);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.labelCompatibleControlerDetected);
            this.Controls.Add(this.buttonConfigureGameController);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.m_microsoftTrademarkMessage);
            this.Font = null;
            this.Name = "GSControlsUserControl";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
