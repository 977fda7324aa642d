using System;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using BravaFen.ConfigData;

namespace BravaFen.UI
{
    /// <summary>
    /// Class defining a System.Windows.Forms.Form that allows the configuration of a game controller peripheral for input control
    /// </summary>
    public class GSControlGameControllerSetup : Form
    {
        /// <summary>
        /// Internal class holding the links between the different sub elements of the GUI that identifies a control that can be configured
        /// </summary>
        private class GSDisplayInputEntry
        {
            public Label m_label;
            public TextBox m_textbox;
            public PictureBox m_picture;
        }

        // Designer components of the form
        private IContainer components;
        private Button buttonCancel;
        private Button buttonRestart;
        private Button buttonRestoreDefaults;
        private Button buttonSaveAndClose;
        private Label label1;

        // Index of the input currently being mapped
        private int m_currentMappedButtonIndex;
    
        // Timer that will control the polling of the controller
        private System.Windows.Forms.Timer m_timer = new Timer();

        // Flag that indicates the form is ready to accept an pressed input
        private bool m_inputReady = true;

        // List of inputs (buttons or analog) that are to be configured when the form is activated
        private List<object> m_inputsToConfigure = new List<object>();

        // Map associating an input with an internal class that holds the links to the different sub elements of the GUI identifying the input
        private Dictionary<object, GSDisplayInputEntry> m_inputsDisplayEntries = new Dictionary<object, GSDisplayInputEntry>();

        // Map associating an input with the index read from the controller that will associate the input to a physical input of the controller
        private Dictionary<object, Int32> m_controllerInputIndexes = new Dictionary<object, Int32>();

        // Map associating an input with a default index read from the controller that will associate the input to a physical input of the controller
        private Dictionary<object, Int32> m_controllerDefaultInputIndexes = new Dictionary<object, Int32>();

        // Map associating an input with a picture that will illustrate it in the GUI
        private Dictionary<object, Bitmap> m_controlerImages = new Dictionary<object, Bitmap>();

        /// <summary>
        /// These native calls return -1 when nothing is pressed. Every caller in this form treats
        /// -1 as no input and stores it as an unmapped entry.
        /// </summary>
        [DllImport("BravaFenUtilitiesDll.dll", EntryPoint = "MapCurrentButtonTo360", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        public static extern int MapCurrentButtonTo360(int _button);

        [DllImport("BravaFenUtilitiesDll.dll", EntryPoint = "GetCurrentPressedButton", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        public static extern int GetCurrentPressedButton();

        [DllImport("BravaFenUtilitiesDll.dll", EntryPoint = "MapCurrentAxisTo360", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        public static extern int MapCurrentAxisTo360(int _axis);

        /// <summary>
        /// The returned value is an axis index, and the signed 16-bit position written into _value
        /// is what the thresholds in this form are compared against.
        /// </summary>
        [DllImport("BravaFenUtilitiesDll.dll", EntryPoint = "GetCurrentPressedAxis", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        public static extern int GetCurrentPressedAxis(ref short _value);

        /// <summary>
        /// Constructor
        /// </summary>
        public GSControlGameControllerSetup()
        {
            InitializeComponent();

            // Set the title of the form
            this.Text = GSMainForm.DEFAULT_GAME_NAME + " " + Properties.Resources.Controller_setup;

            // Initializes the link between the inputs and the controller images
            m_controlerImages.Add(GSControlsConfig.eButton.BUTTON_A, BravaFen.Properties.Resources.button_a1);
            // Inputs with no image in this map get a row without a picture.
            m_controlerImages.Add(GSControlsConfig.eButton.BUTTON_B, BravaFen.Properties.Resources.button_b1);
            m_controlerImages.Add(GSControlsConfig.eButton.BUTTON_X, BravaFen.Properties.Resources.button_x1);
            m_controlerImages.Add(GSControlsConfig.eButton.BUTTON_Y, BravaFen.Properties.Resources.button_y1);
            m_controlerImages.Add(GSControlsConfig.eButton.BUTTON_BACK, BravaFen.Properties.Resources.button_back1);
            m_controlerImages.Add(GSControlsConfig.eButton.BUTTON_START, BravaFen.Properties.Resources.button_start1);
            m_controlerImages.Add(GSControlsConfig.eButton.BUTTON_LEFT_TRIGGER, BravaFen.Properties.Resources.left_trigger);
            m_controlerImages.Add(GSControlsConfig.eButton.BUTTON_RIGHT_TRIGGER, BravaFen.Properties.Resources.right_trigger);
            m_controlerImages.Add(GSControlsConfig.eButton.BUTTON_LEFT_SHOULDER, BravaFen.Properties.Resources.left_shoulder);
            m_controlerImages.Add(GSControlsConfig.eButton.BUTTON_RIGHT_SHOULDER, BravaFen.Properties.Resources.right_shoulder);
            m_controlerImages.Add(GSControlsConfig.eButton.BUTTON_LEFT_THUMB, BravaFen.Properties.Resources.Left_thumb);
            m_controlerImages.Add(GSControlsConfig.eButton.BUTTON_RIGHT_THUMB, BravaFen.Properties.Resources.right_thumb);
            m_controlerImages.Add(GSControlsConfig.eAnalogControl.ANALOGCONTROL_LEFT_THUMB_X, BravaFen.Properties.Resources.ana_left_x);
            m_controlerImages.Add(GSControlsConfig.eAnalogControl.ANALOGCONTROL_LEFT_THUMB_Y, BravaFen.Properties.Resources.ana_left_y);
            m_controlerImages.Add(GSControlsConfig.eAnalogControl.ANALOGCONTROL_RIGHT_THUMB_X, BravaFen.Properties.Resources.ana_right_x);
            m_controlerImages.Add(GSControlsConfig.eAnalogControl.ANALOGCONTROL_RIGHT_THUMB_Y, BravaFen.Properties.Resources.ana_right_y);

            // Set a callback on the timer tick event
            m_timer.Tick += new EventHandler(On_Timer_Tick);
        }

        /// <summary>
        /// Releases the resources used by the form
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and lays out the designer controls of the form
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(GSControlGameControllerSetup));
            this.buttonCancel = new Button();
            this.buttonRestart = new Button();
            this.buttonRestoreDefaults = new Button();
            this.buttonSaveAndClose = new Button();
            this.label1 = new Label();
            this.SuspendLayout();
            // 
            // buttonCancel
            // 
            this.buttonCancel.AccessibleDescription = null;
            this.buttonCancel.AccessibleName = null;
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.BackgroundImage = null;
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Font = null;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new EventHandler(this.buttonCancel_Click);
            // 
            // buttonRestart
            // 
            this.buttonRestart.AccessibleDescription = null;
            this.buttonRestart.AccessibleName = null;
            resources.ApplyResources(this.buttonRestart, "buttonRestart");
            this.buttonRestart.BackgroundImage = null;
            this.buttonRestart.Font = null;
            this.buttonRestart.Name = "buttonRestart";
            this.buttonRestart.UseVisualStyleBackColor = true;
            this.buttonRestart.Click += new EventHandler(this.buttonRestart_Click);
            // 
            // buttonRestoreDefaults
            // 
            this.buttonRestoreDefaults.AccessibleDescription = null;
            this.buttonRestoreDefaults.AccessibleName = null;
            resources.ApplyResources(this.buttonRestoreDefaults, "buttonRestoreDefaults");
            this.buttonRestoreDefaults.BackgroundImage = null;
            this.buttonRestoreDefaults.Font = null;
            this.buttonRestoreDefaults.Name = "buttonRestoreDefaults";
            this.buttonRestoreDefaults.UseVisualStyleBackColor = true;
            this.buttonRestoreDefaults.Click += new EventHandler(this.buttonRestoreDefaults_Click);
            // 
            // buttonSaveAndClose
            // 
            this.buttonSaveAndClose.AccessibleDescription = null;
            this.buttonSaveAndClose.AccessibleName = null;
            resources.ApplyResources(this.buttonSaveAndClose, "buttonSaveAndClose");
            this.buttonSaveAndClose.BackgroundImage = null;
            this.buttonSaveAndClose.Font = null;
            this.buttonSaveAndClose.Name = "buttonSaveAndClose";
            this.buttonSaveAndClose.UseVisualStyleBackColor = true;
            this.buttonSaveAndClose.Click += new EventHandler(this.buttonSaveAndClose_Click);
            // 
            // label1
            // 
            this.label1.AccessibleDescription = null;
            this.label1.AccessibleName = null;
            resources.ApplyResources(this.label1, "label1");
            this.label1.Font = null;
            this.label1.Name = "label1";
            // 
            // GSControlGameControllerSetup
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackgroundImage = BravaFen.Properties.Resources.Controller_backg;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.buttonSaveAndClose);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonRestoreDefaults);
            this.Controls.Add(this.buttonRestart);
            this.DoubleBuffered = true;
            this.Font = null;
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.Name = "GSControlGameControllerSetup";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Public field controlling the list Inputs/Controller identifiers that has been read by this form
        /// </summary>
        public Dictionary<object, Int32> ControllerInputIndexes
        {
            get { return m_controllerInputIndexes; }
            // On load, FillView overwrites the value of every configured input with the current
            // mapping, so values set before the form is shown are replaced. The dictionary is
            // edited during mapping however the form closes; only ApplyControllerMapping passes it
            // on to GSControlsConfig.
            set { m_controllerInputIndexes = value; }
        }

        /// <summary>
        /// Method called when the form is about to be displayed
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Start the timer that will handle the polling of the controller
            m_timer.Interval = 50;
            // The Forms timer ticks on the UI thread, so no tick can run before OnLoad returns and
            // the lists below exist. 50 ms gives about 20 polls per second.
            m_timer.Start();

            // Setup the state for the configuration of the input list
            m_currentMappedButtonIndex = 0;
            // The list order set up by the two builders is the mapping order. FillView has to run
            // before ActivateCurrentEntry, which looks up the display entries created there.
            m_inputsToConfigure.Clear();

            // Build the list of axis to scan while configuring
            BuildAxisToConfigureList();

            // Build the list of buttons to scan while configuring
            BuildButtonsToConfigureList();

            // Fill the view with the inputs that can be configured
            FillView();

            // Start with the first entry to map
            ActivateCurrentEntry();
        }

        /// <summary>
        /// Method called when the form is about to be terminated
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            // Shutdown the timer
            m_timer.Dispose();

            // Clear the internal contents
            foreach (GSDisplayInputEntry displayEntry in m_inputsDisplayEntries.Values)
            {
                // Unregister the delegate on the textbox
                displayEntry.m_textbox.Click -= On_Textbox_Click;
            }

            m_inputsDisplayEntries.Clear();

            base.OnClosed(e);
        }

        /// <summary>
        /// Delegate fired upon the expiration of the timer
        /// </summary>
        private void On_Timer_Tick(object sender, EventArgs e)
        {                	
            // If the configuration is finished, exit
            if (m_currentMappedButtonIndex == m_inputsToConfigure.Count)
            {
                // Once the index equals Count nothing is polled; only Restart or a textbox click
                // moves it back.
                return;
            }

            // If the form does not accept inputs, it means something was pressed on the controller so we check that
            // all the buttons and sticks are no more pressed then setup the next one
            if (!m_inputReady)
            {
                // The timer is stopped before the blocking wait and restarted only when another
                // input remains, so a finished pass does not poll again after TerminateSetup.
                m_timer.Stop();

                // Wait until the buttons are released (will go too fast if not)
                WaitForInputRelease();

                // Advance to the next input to map
                ++m_currentMappedButtonIndex;
                if (m_currentMappedButtonIndex < m_inputsToConfigure.Count)
                {
                    // Lets try to force the controller to refresh its state a little to avoid a direct button clicked event to pass
                    // to the next button
                    System.Threading.Thread.CurrentThread.Join(100);
                    // Input is accepted again only after the release wait and this pause, so the
                    // press that was just mapped is not read for the next entry.
                    m_inputReady = true;

                    ActivateCurrentEntry();

                    m_timer.Start();

                    return;
                }

                // Terminate the configuration
                TerminateSetup();

                return;
            }

            // Get the input we want the controller setup
            object inputToMap = GetInputToMap();

            // Read the values on the controller state and check if the mapping can be done
            Int32 currentInput360 = GetCurrentInputForInput360(inputToMap);
            if (currentInput360 != -1)
            {
                // Clearing the flag makes the next tick run the release wait and advance, instead
                // of reading the controller again for the same entry.
                m_inputReady = false;
                ValidateCurrentEntry(currentInput360);
            }
        }

        /// <summary>
        /// Callback fired when clicking on the button that restarts the whole configuration of the controller
        /// </summary>
        private void buttonRestart_Click(object sender, EventArgs e)
        {
            // Configuration will restart at the beginning
            Restart(0);
        }

        /// <summary>
        /// Callback fired when clicking on the button that restore the default settings
        /// </summary>
        private void buttonRestoreDefaults_Click(object sender, EventArgs e)
        {
            // For all the inputs, restore the default mapping
            Int32 inputDefaultIndex;
            foreach (object input in m_inputsToConfigure)
            {
                inputDefaultIndex = -1;
                if (input.GetType() == typeof(GSControlsConfig.eButton))
                {
                    // The cast unboxes the enum straight to Int32, which succeeds only while the
                    // enum's underlying type is int; any other underlying type throws
                    // InvalidCastException.
                    inputDefaultIndex = GSControlsConfig.GetInputDefaultButtonIndex((Int32)input);
                }
                else if (input.GetType() == typeof(GSControlsConfig.eAnalogControl))
                {
                    inputDefaultIndex = GSControlsConfig.GetInputDefaultAxisIndex((Int32)input);
                }
                // Defaults are written only into the form's dictionary and reach GSControlsConfig
                // when the mapping is saved. The highlighted entry and the polling position are
                // left unchanged.
                m_controllerInputIndexes[input] = inputDefaultIndex;

                // Reflect the change in the GUI
                SetEntryInputIndex(m_inputsDisplayEntries[input], input, inputDefaultIndex);
            }
        }

        /// <summary>
        /// Callback fired when closing the form and saving the new mapping of the controller
        /// </summary>
        private void buttonSaveAndClose_Click(object sender, EventArgs e)
        {
            // Stop the timer
            m_timer.Stop();
            m_timer.Dispose();

            // Check if there are empty entries
            int firstEmpty = GetFirstEmptyInput();
            if (firstEmpty != -1)
            {
                string message = Properties.Resources.EmptyEntries_SaveAndClose;
                DialogResult result = MessageBox.Show(message, GSMainForm.DEFAULT_GAME_NAME + " " + BravaFen.Properties.Resources.Controller_setup, MessageBoxButtons.YesNo);
                // Declining does not save; polling resumes from the first empty entry instead.
                if (result != DialogResult.Yes)
                {
                    Restart(firstEmpty);
                    return;
                }
            }

            // Apply the mappings on the inputs
            ApplyControllerMapping();
            
            // The mapping has already been applied at this point; setting DialogResult is what
            // ends the dialog when it is shown modally.
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Callback fired when closing the form and discarding the current setup
        /// </summary>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // Stop the timer
            m_timer.Stop();
            m_timer.Dispose();
            
            // Cancel skips ApplyControllerMapping, so GSControlsConfig keeps its previous mapping.
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// Callback fired when a textbox entry is clicked
        /// </summary>
        private void On_Textbox_Click(object sender, EventArgs e)
        {
            // Search the entry that was clicked
            TextBox textbox = sender as TextBox;
            int entryIndex = FindEntryIndex(textbox);
            if (entryIndex >= 0)
            {
                // Deactivate the entry that was selected previously
                DeactivateEntry(m_currentMappedButtonIndex);

                // Set the list position on the one that just got activated
                m_currentMappedButtonIndex = entryIndex;
                // Polling resumes from the clicked entry and moves forward from it, so entries
                // above it are not revisited in this pass.
                ActivateCurrentEntry();
            }
        }

        /// <summary>
        /// Method building the list of inputs to configure at the last position
        /// </summary>
        private void BuildButtonsToConfigureList()
        {
            // Lets iterate through the list of buttons enumeration
            System.Array buttons = Enum.GetValues(typeof(GSControlsConfig.eButton));

            // Lets exclude the D-Pad buttons if configured as a POV hat and triggers if they are configured as axis
            foreach (GSControlsConfig.eButton button in buttons)
            {
                // Apply exclusion rules based on current setup
                switch (button)
                {
                    // Enum.GetValues returns the values sorted by numeric value, so the button
                    // rows follow that order rather than declaration order. D-pad entries are
                    // dropped when the D-pad is a POV hat and triggers when they are an axis;
                    // BUTTON_LMB, BUTTON_RMB, BUTTON_WHEEL and BUTTON_END are never offered.
                    case GSControlsConfig.eButton.BUTTON_DPAD_UP:
                    case GSControlsConfig.eButton.BUTTON_DPAD_DOWN:
                    case GSControlsConfig.eButton.BUTTON_DPAD_LEFT:
                    case GSControlsConfig.eButton.BUTTON_DPAD_RIGHT:
                        if (GSControlsConfig.IsDPadAPOV())
                        {
                            continue;
                        }
                        break;

                    case GSControlsConfig.eButton.BUTTON_LEFT_TRIGGER:
                    case GSControlsConfig.eButton.BUTTON_RIGHT_TRIGGER:
                        if (GSControlsConfig.IsTriggerAnAxis())
                        {
                            continue;
                        }
                        break;

                    case GSControlsConfig.eButton.BUTTON_LMB:
                        continue;

                    case GSControlsConfig.eButton.BUTTON_RMB:
                        continue;

                    case GSControlsConfig.eButton.BUTTON_WHEEL:
                        continue;

                    case GSControlsConfig.eButton.BUTTON_END:
                        continue;

                    default:
                        break;
                }

                // Add it to the list
                m_inputsToConfigure.Add(button);
            }
        }

        /// <summary>
        /// Method building the list of axis that will be configured
        /// </summary>
        private void BuildAxisToConfigureList()
        {
            // The axis list is hardcoded (no triggers here as they have been manually added as buttons)
            m_inputsToConfigure.Add(GSControlsConfig.eAnalogControl.ANALOGCONTROL_LEFT_THUMB_X);
            // OnLoad calls this before BuildButtonsToConfigureList, so the stick entries come
            // first in the mapping order and on screen.
            m_inputsToConfigure.Add(GSControlsConfig.eAnalogControl.ANALOGCONTROL_LEFT_THUMB_Y);
            m_inputsToConfigure.Add(GSControlsConfig.eAnalogControl.ANALOGCONTROL_RIGHT_THUMB_X);
            m_inputsToConfigure.Add(GSControlsConfig.eAnalogControl.ANALOGCONTROL_RIGHT_THUMB_Y);
        }

        /// <summary>
        /// Method filling the GUI's view contents with the balance between the button to configure and the current mapping
        /// </summary>
        private void FillView()
        {
            // Minimum x, y coordinates of the entries table
            int xMinCoord = 30;
            int yPos = 80;

            // Create a display entry for each button to configure
            Int32 defaultElement;
            GSDisplayInputEntry newEntry;
            foreach (object input in m_inputsToConfigure)
            {
                // Get the current mapped index for the sibling controller input
                defaultElement = GetMappedInputForInput360(input);
                // Every configured input gets a key here, and GetFirstEmptyInput relies on that:
                // its indexer lookup would throw KeyNotFoundException for an input without one.
                m_controllerInputIndexes[input] = defaultElement;

                // Add a new display entry
                newEntry = CreateDisplayEntry(xMinCoord, yPos, input);
                SetEntryInputIndex(newEntry, input, defaultElement);
                m_inputsDisplayEntries.Add(input, newEntry);

                // Add the controls to the form
                AddEntryControls(newEntry);

                // Attach the click event on the textbox
                newEntry.m_textbox.Click += On_Textbox_Click;

                // Shift the vertical location
                yPos += 35;
            }

            // Set the location of the restart and restore default buttons
            buttonRestart.Location = new Point(xMinCoord + 150, yPos);
            // Rows start at y 80 and are 35 apart, so the restart button lands just below the last
            // row. With 16 entries it sits at (180, 640), and the restore defaults button sits one
            // button height plus 5 below it.
            buttonRestoreDefaults.Location = new Point(xMinCoord + 150, yPos + buttonRestart.Height + 5);
        }

        /// <summary>
        /// Method returning the index of the form entry that holds the passed textbox
        /// </summary>
        private int FindEntryIndex(TextBox _textbox)
        {
            // Iterate among the list of entries
            int index = 0;
            // The position counted here is used as an index into m_inputsToConfigure. It therefore
            // relies on the values enumerating in the same order FillView added the entries.
            foreach (GSDisplayInputEntry entry in m_inputsDisplayEntries.Values)
            {
                if (entry.m_textbox == _textbox)
                {
                    return index;
                }

                ++index;
            }

            return -1;
        }

        /// <summary>
        /// Method adding the passed display entry form controls to the form
        /// </summary>
        private void AddEntryControls(GSDisplayInputEntry _entry)
        {
            // Add the controls to the controls list of the form
            this.Controls.Add(_entry.m_label);
            this.Controls.Add(_entry.m_textbox);
            // Inputs without an image get a null picture from CreateDisplayEntry, so only their
            // label and textbox are added.
            if (_entry.m_picture != null)
            {
                this.Controls.Add(_entry.m_picture);
            }
        }

        /// <summary>
        /// Method creating a new display entry that will handle the form elements that identify the button/axis to configure
        /// </summary>
        private GSDisplayInputEntry CreateDisplayEntry(int xPosition, int yPosition, object _input)
        {
            // Get the string value of the input and convert it into a friendly string
            String friendlyString = GSInputConverter.InputStringToFriendlyString(GSInputConverter.GetInputString(_input));

            // Create the entry object to return
            GSDisplayInputEntry result = new GSDisplayInputEntry();

            // Create a display label @ the specified position
            result.m_label = new System.Windows.Forms.Label();
            result.m_label.Text = friendlyString;
            result.m_label.Location = new Point(xPosition, yPosition);
            result.m_label.Width = 150;
            result.m_label.Height = 20;

            // Shift the x positionto place the next control
            xPosition += result.m_label.Width;

            // Create a textbox to the entry that will hold the mapped index and is highlighted when setup
            result.m_textbox = new System.Windows.Forms.TextBox();
            result.m_textbox.ReadOnly = true;
            result.m_textbox.Enabled = true;
            result.m_textbox.Location = new Point(xPosition, yPosition);
            result.m_textbox.Width = 110;
            result.m_textbox.Height = 20;

            // Get the corresponding picture box
            if (m_controlerImages.ContainsKey(_input))
            {
                // Shift the x position to place the next control
                xPosition += result.m_textbox.Width + 5;

                // Create a picture box and set the good image in it
                result.m_picture = new System.Windows.Forms.PictureBox();
                result.m_picture.Enabled = false;
                result.m_picture.Image = m_controlerImages[_input];
                result.m_picture.Size = result.m_picture.Image.Size;

                // Correct the y coordinate shift to make the picture fit as good as possible with the textbox
                int yShift = (result.m_textbox.Height - result.m_picture.Height) / 2;
                // With the first column at x 30, the label spans 30 to 180, the textbox 180 to 290
                // and the picture starts at 295. The shift centres the picture on the 20-pixel
                // textbox: a 30-pixel picture gives (20 - 30) / 2 = -5, moving it up 5.
                result.m_picture.Location = new Point(xPosition, yPosition + yShift);
            }
            else
            {
                result.m_picture = null;
            }

            // Returns the created entry
            return result;
        }

        /// <summary>
        /// Method setting the controller index in the display form entry
        /// </summary>
        private void SetEntryInputIndex(GSDisplayInputEntry _entry, object _input, Int32 _inputIndex)
        {
            string prefix = "";

            // Get the correct prefix
            if (_input.GetType() == typeof(GSControlsConfig.eButton))
            {
                prefix = "Button " + _inputIndex;
            }
            else if (_input.GetType() == typeof(GSControlsConfig.eAnalogControl))
            {
                prefix = "Axis " + _inputIndex;
            }

            // Reset the content of the display entry if the index is -1
            if (_inputIndex == -1)
            {
                // -1 marks an unmapped input and shows as empty text.
                _entry.m_textbox.Text = "";
                return;
            }

            // Set the input associated to the entry
            _entry.m_textbox.Text = prefix;
        }

        /// <summary>
        /// Method returning the available mapped input index for the passed 360 emulation input
        /// </summary>
        private int GetMappedInputForInput360(object _input360)
        {
            // Get the current mapped index for this button
            Int32 result = -1;
            if (_input360.GetType() == typeof(GSControlsConfig.eButton))
            {
                result = GSControlsConfig.GetMappedButtonIndex((Int32)_input360);
            } 
            else if (_input360.GetType() == typeof(GSControlsConfig.eAnalogControl))
            {
                result = GSControlsConfig.GetMappedAxisIndex((Int32)_input360);
            }

            // Returns the result
            return result;
        }

        /// <summary>
        /// Method returning the current input being mapped
        /// </summary>
        private object GetInputToMap()
        {
            // Callers must keep the index below Count; On_Timer_Tick returns first when it equals
            // Count.
            return m_inputsToConfigure[m_currentMappedButtonIndex];
        }

        /// <summary>
        /// Method highlighting the current entry being mapped
        /// </summary>
        private void ActivateCurrentEntry()
        {
            // Because we are in Forms sometimes, we will wait for the end of the loading before touching anything on the GUI
            if (m_inputsToConfigure.Count <= m_currentMappedButtonIndex)
            {
                // Returns once the index has reached the end of the list, which happens after the
                // last input and when the list is empty.
                return;
            }

            // Get the current entry being mapped
            object input = m_inputsToConfigure[m_currentMappedButtonIndex];

            // Get the current display entry being mapped
            GSDisplayInputEntry currentDisplayEntry = m_inputsDisplayEntries[input];

            // Lets highlight the textbox of this entry as the one being configured
            currentDisplayEntry.m_textbox.BackColor = Color.LightYellow;
            currentDisplayEntry.m_label.BackColor = Color.LightYellow;
        }

        /// <summary>
        /// Method mapping the passed input360 with the passed input index
        /// </summary>
        private static void MapInputIndexToInput360(object _input360, Int32 _inputIndex)
        {
            // Search for the mapping
            if (_input360.GetType() == typeof(GSControlsConfig.eButton))
            {
                GSControlsConfig.MapButtonToButtonIndex((Int32)_input360, _inputIndex);
            } 
            else if (_input360.GetType() == typeof(GSControlsConfig.eAnalogControl))
            {
                GSControlsConfig.MapAxisToAxisIndex((Int32)_input360, _inputIndex);
            }
        }

        /// <summary>
        /// Method returning the currently pressed button or a valid axis value in the passed input360 type
        /// </summary>
        private static Int32 GetCurrentInputForInput360(object _input360)
        {
            // Initialize the current 
            Int32 currentMappedInput = -1;

            // Get the current input that may be an axis or a button
            if (_input360.GetType() == typeof(GSControlsConfig.eButton))
            {
                currentMappedInput = GetCurrentPressedButton();
            }
            else if (_input360.GetType() == typeof(GSControlsConfig.eAnalogControl))
            {
                // Only an axis pushed past three quarters of its range is recognized
                short axisValue = 0;
                currentMappedInput = GetCurrentPressedAxis(ref axisValue);

                // Check the value read against the threshold
                Int32 absValue = axisValue;
                // The reading is widened to Int32 before Math.Abs because Math.Abs of a short
                // holding -32768 throws an OverflowException. 24576 is three quarters of 32768, so
                // a reading of -30000 maps the axis, while 20000 is discarded and reported as -1
                // even though an axis index was returned.
                if (Math.Abs(absValue) < 24576)
                {
                    currentMappedInput = -1;
                }
            }
            
            // Returns the current input index
            return currentMappedInput;
        }

        /// <summary>
        /// Method highlighting the mapped input index in the current entry
        /// </summary>
        private void ValidateCurrentEntry(Int32 _inputIndex)
        {
            // Get the current entry being mapped
            object input = m_inputsToConfigure[m_currentMappedButtonIndex];

            // Get the current display entry being mapped
            GSDisplayInputEntry currentDisplayEntry = m_inputsDisplayEntries[input];

            // Unhighlighting the textbox of this entry
            currentDisplayEntry.m_textbox.Enabled = true;
            currentDisplayEntry.m_textbox.BackColor = SystemColors.Window;
            currentDisplayEntry.m_label.BackColor = SystemColors.Control;

            // Save the input index that was read
            m_controllerInputIndexes[input] = _inputIndex;

            // Update the text in the textbox
            SetEntryInputIndex(currentDisplayEntry, input, _inputIndex);

            // Verify that both the buttons and joysticks do not map the same way, if so, clear the texttboxes of the previous entries
            List<object> currentInputs = new List<object>(m_controllerInputIndexes.Keys);
            // The keys are copied into a list first because assigning through the dictionary
            // indexer during a foreach over Keys invalidates the enumerator and throws
            // InvalidOperationException on this framework.
            foreach (object currentInput in currentInputs)
            {
                // Verify that we have an input (different from the one that was just entered, of the same type and that have currently a non -1 value
                if (currentInput != input && currentInput.GetType() == input.GetType() && m_controllerInputIndexes[currentInput] == _inputIndex)
                {
                    // Clear the current input entry
                    GSDisplayInputEntry entry = m_inputsDisplayEntries[currentInput];
                    // The earlier input is left at -1, so GetFirstEmptyInput finds it at the end
                    // of the pass and TerminateSetup sends the user back to it.
                    m_controllerInputIndexes[currentInput] = -1;
                    SetEntryInputIndex(entry, currentInput, -1);
                }
            }
        }

        /// <summary>
        /// Method called when the form has completed its input controller configuration setup
        /// </summary>
        private void TerminateSetup()
        {
            // Check if there are empty entries
            int firstEmpty = GetFirstEmptyInput();
            // A pass that still has an empty entry never reaches the prompt; setup restarts at
            // that entry without asking.
            if (firstEmpty != -1)
            {
                // Restart the setup at the first empty input
                Restart(firstEmpty);
            }
            else
            {
                // Ask the user if it wants to save the setup and close the form or restart
                string message = Properties.Resources.SetupDone_SaveAndClose;
                DialogResult result = MessageBox.Show(message, GSMainForm.DEFAULT_GAME_NAME + " " + BravaFen.Properties.Resources.Controller_setup, MessageBoxButtons.YesNo);
                // Only No restarts; any other answer applies the mapping and closes.
                if (result == DialogResult.No)
                {
                    // The user wants to redo the setup, restart it
                    Restart(0);
                }
                else
                {
                    // Apply the mappings on the inputs
                    ApplyControllerMapping();

                    // If everything is ok, terminate the dialog box
                    DialogResult = DialogResult.OK;

                    // Stop the timer
                    m_timer.Tick -= On_Timer_Tick;
                    // Tick is unhooked before disposing so that no further tick reaches this
                    // handler.
                    m_timer.Dispose();

                    // Close the dialog box
                    Close();
                }
            }
        }

        /// <summary>
        /// Method returning the first index of an input that has no configured mapping
        /// </summary>
        private Int32 GetFirstEmptyInput()
        {
            // Find and return the first non-configured input
            for (int index = 0; index < m_inputsToConfigure.Count; ++index)
            {
                object currentInput = m_inputsToConfigure[index];
                Int32 inputAssociatedIndex = m_controllerInputIndexes[currentInput];
                if (inputAssociatedIndex == -1)
                {
                    return index;
                }
            }

            return -1;
        }

        /// <summary>
        /// Method in charge of applying the mapping in the wrapping DLL
        /// </summary>
        private void ApplyControllerMapping()
        {
            foreach (object key in m_controllerInputIndexes.Keys)
            {
                MapInputIndexToInput360(key, m_controllerInputIndexes[key]);
            }
        }

        /// <summary>
        /// Method in charge of restarting the configuration
        /// </summary>
        private void Restart(Int32 _startIndex)
        {
            m_timer.Stop();

            // Stop the timer while restarting
            m_inputReady = true;
            // DeactivateEntries clears every highlight first, so only the entry at _startIndex
            // stays highlighted.
            m_currentMappedButtonIndex = _startIndex;

            // Deactivate all entries 
            DeactivateEntries();

            // Activate the current display entry
            ActivateCurrentEntry();

            // Restart the timer
            m_timer.Start();
        }

        /// <summary>
        /// Method in charge of deactivating all the display entries within the form
        /// </summary>
        private void DeactivateEntries()
        {
            // Iterate through all the available entries
            for (int numEntry = 0; numEntry < m_inputsToConfigure.Count; ++numEntry)
            {
                // Deactivate the entry
                DeactivateEntry(numEntry);
            }
        }

        /// <summary>
        /// Method in charge of deactivating the specific display entry
        /// </summary>
        private void DeactivateEntry(Int32 _numEntry)
        {
            // Get the current input of the entry
            object input = m_inputsToConfigure[_numEntry];
            GSDisplayInputEntry displayEntry = m_inputsDisplayEntries[input];

            // Deactivate the display entry
            displayEntry.m_textbox.Enabled = true;
            displayEntry.m_textbox.BackColor = SystemColors.Window;
            displayEntry.m_label.BackColor = SystemColors.Control;
        }

        /// <summary>
        /// Method that blocks until all buttons and axis have been released from the controller
        /// </summary>
        private static void WaitForInputRelease()
        {
            // Wait until we get -1 for the pressed button and axis index
            int currentPressedButton = 0;
            // This loop runs on the UI thread with no time limit, so the form stays unresponsive
            // while any button is held or an axis reads 8192 or more in either direction.
            while (currentPressedButton != -1)
            {
                // Join for a tenth of a second until the next state retrieval
                System.Threading.Thread.CurrentThread.Join(100);

                // Check that we do not have any pressed button
                currentPressedButton = GetCurrentPressedButton();
                if (currentPressedButton == -1)
                {
                    // Check that we do not have any axis moved
                    short axisValue = 0;
                    currentPressedButton = GetCurrentPressedAxis(ref axisValue);

                    // Check the value read against the threshold
                    Int32 absValue = axisValue;
                    // Release uses a lower threshold than detection: 8192 is a quarter of 32768,
                    // against 24576 for mapping. A stick resting between the two is never mapped
                    // but still holds this loop, so it has to come back near centre before the
                    // next entry starts. The reading is widened to Int32 here for the same
                    // OverflowException reason.
                    if (currentPressedButton != -1 && Math.Abs(absValue) < 8192)
                    {
                        currentPressedButton = -1;
                    }
                }
            }
        }
    }
}
