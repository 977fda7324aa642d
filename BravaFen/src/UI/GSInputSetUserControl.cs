using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using BravaFen.ConfigData;


using BravaFen.UI;

namespace BravaFen.UI
{
    /// <summary>
    /// Represents a control input associated with a specific game action.
    /// A game action could receive input from several control, and this class helps managing the contol inputs associated with a game action.
    /// </summary>
    public partial class GSInputSetUserControl : UserControl
    {
        /// <summary>
        /// Empty boxes use a different colour from bound ones, so unbound alternatives stand out.
        /// </summary>
        private static Color s_emptyInputTextBoxColor = SystemColors.Info;
        private static Color s_definedInputTextBoxColor = SystemColors.Control;
        
        // The game action concerned by this object (e.g : Move forward, throttle, etc)
        private GSControlsConfig.eGameControls m_gameControl = GSControlsConfig.eGameControls.None;
        // A list of textboxes that will be displayed to the player, one for each allowed input alternative.
        private List<TextBox> m_textBoxes = new List<TextBox>();

        // The title, showing the user which game action is concerned by this object.
        private Label m_label = new Label();
        // This string updated every time a valid control is detected.
        // For example, if the used moves one its analog stick, this string will contain the corresponding name.
        private string m_strLastInputyKeyText = "";
        // The object containing the controls configuration and info.
        private GSControlsConfig m_config;
        // The input set associated to the selected control, so that the UI can be refreshed.
        private GSControlInputSet m_inputSet;

        /// <summary>
        /// True when at least one textbox holds text.
        /// </summary>
        private bool m_hasValidSettings;
        private bool m_readOnly;
        /// <summary>
        /// Changing this value later does not rebuild the boxes; it takes effect at the next
        /// UpdateControls.
        /// </summary>
        private int m_maxEditableControls = 2;

        private Label m_labelInputSummary;
     
        private bool m_copyToSlavesEnabled;
        /// <summary>
        /// UpdateConfig overwrites the input sets of these rows when copying is enabled.
        /// </summary>
        List<GSInputSetUserControl> m_slavedInputSets = new List<GSInputSetUserControl>();

        /// <summary>
        /// Default constructor : do not use !
        /// strange things may happen !
        /// </summary>
        public GSInputSetUserControl()
        {
            // Without a config or an input set, only an empty title label is shown.
            InitializeComponent();
        }

        /// <summary>
        /// Construct an InputSet associated to a game control and an existing InputSet.
        /// </summary>
        /// <param name="_config">The control configuration object. Another control might share the same config object, but do not copy it, each control has its own in game control id.</param>
        /// <param name="_eGameControl">The game action to override.</param>
        /// <param name="_inputSet">The input set to override.</param>
        /// <param name="_readOnly">Tell the control if it should allow inputs addition or just displays an input summary.</param>
        public GSInputSetUserControl(GSControlsConfig _config, GSControlsConfig.eGameControls _eGameControl, GSControlInputSet _inputSet, bool _readOnly)
        {
            InitializeComponent();

            m_config = _config;
            m_gameControl = _eGameControl;
            m_inputSet = _inputSet;
            m_readOnly = _readOnly;

            // Set before UpdateControls so the row has its height before the controls are built.
            Height = 30;

            UpdateControls();
        }

        /// <summary>
        /// Tells if the user has made a valid input.
        /// </summary>
        public bool HasValidSettings
        {
            get { return m_hasValidSettings; }
            set { m_hasValidSettings = value; }
        }

        /// <summary>
        /// The input set object.
        /// </summary>
        public GSControlInputSet InputSet
        {
            get { return m_inputSet; }
            set
            {
                // avoid updating UI too often
                if (m_inputSet == value)
                {
                    return;
                }

                m_inputSet = value;
                UpdateControls();
            }
        }

        /// <summary>
        /// The game action, or control, that will be overridden.
        /// </summary>
        public GSControlsConfig.eGameControls GameControl
        {
            get { return m_gameControl; }
            set
            {
                // avoid updating UI too often
                if (m_gameControl == value)
                {
                    return;
                }
                m_gameControl = value;    
                UpdateControls();
            }
        }

        /// <summary>
        /// The controls configuration.
        /// </summary>
        public GSControlsConfig Config
        {
            get { return m_config; }
            set
            {
                // avoid updating UI too often
                if (m_config == value)
                {
                    return;
                }
                m_config = value;
                UpdateControls();
            }
        }

        /// <summary>
        /// The maximum number of textboxes displayed to the user, one for each input alternative.
        /// </summary>
        public int MaxEditableControls
        {
            get { return m_maxEditableControls; }
            set { m_maxEditableControls = value; }
        }

        public List<GSInputSetUserControl> SlavedInputSets
        {
            get { return m_slavedInputSets; }
            set { m_slavedInputSets = value; }
        }

        public bool CopyToSlavesEnabled
        {
            get { return m_copyToSlavesEnabled; }

            set
            {
                // Turning copying on or off changes the title. Turning it off also puts the
                // slaves' own bindings back on display.
                if (m_copyToSlavesEnabled == value)
                {
                    return;
                }

                m_copyToSlavesEnabled = value;
                UpdateControlNameTitle();

                if (m_copyToSlavesEnabled == false)
                {
                    RestoreSlaves();
                }
            }
        }

        /// <summary>
        /// Raised only when a key press or duplicate removal changed at least one box in this row.
        /// </summary>
        public event EventHandler InputValueChanged;

        /// <summary>
        /// Updates the config object attached to this object.
        /// Basically, it copies the user defined inputs into the control input set.
        /// </summary>
        /// <returns>True if the operation succeeded : the settings were valid.</returns>
        public bool UpdateConfig()
        {
            // Returns false and leaves the input set untouched when no textbox has text.
            if (!HasValidSettings)
            {
                // There is no point in updating the input set if none of the inputs are defined.
                // This could be interpreted as "input disabled", though.
                return false;
            }

            if (m_inputSet != null)
            {
                // update the controls input set object from the displayed textboxes (player inputs)
                for (int numInput = 0; numInput < m_textBoxes.Count; numInput++)
                {
                    // Avoid n outOfRange crash : inputs may be removed when a control has been erased (copy w/ less inputs)
                    if (numInput >= m_inputSet.Inputs.Count)
                    {
                        break;
                    }
                    
                    // retrieve the input from the textbox
                    float trigger;
                    // Turns the displayed text back into an input. Inputs and Triggers are
                    // parallel lists, so both are written at the same index.
                    string strInput = GSInputConverter.FriendlyStringToInputString(m_textBoxes[numInput].Text);
                    
                    object oInput = GSInputConverter.GetControlInputFromString(strInput, out trigger);
                    m_inputSet.Inputs[numInput] = oInput;
                    m_inputSet.Triggers[numInput] = trigger;
                }

                // Slaves are copied after the master's set is updated, so they receive the new
                // values.
                if (m_copyToSlavesEnabled)
                {
                    foreach (GSInputSetUserControl slave in m_slavedInputSets)
                    {
                        CopyToInputSet(slave.m_inputSet, m_inputSet);
                    }
                }
            }

            return true;
        }

        void CopyToInputSet(GSControlInputSet _slaveInputSet, GSControlInputSet _inputSet)
        {
            // The slave's lists are cleared first, so afterwards they hold exactly the master's
            // inputs, triggers and CanModify flags rather than adding to them.
            _slaveInputSet.Clear();
            _slaveInputSet.Inputs.AddRange(_inputSet.Inputs);
            _slaveInputSet.Triggers.AddRange(_inputSet.Triggers);
            _slaveInputSet.CanModify.AddRange(_inputSet.CanModify);       
        }

        /// <summary>
        /// Return the current control, as a TextBox instance, that the user can set its input value in.
        /// </summary>
        /// <returns>The GUI textbox that is active.</returns>
        /// <remarks>When a control has the focus, it means that it is the active control, the user should be able to enter its input by hitting a key/button/axis.</remarks>
        public TextBox GetCurrentControlTextbox()
        {
            // Returns null when no box in this row has the focus.
            foreach (TextBox textBox in m_textBoxes)
            {
                if (textBox.Focused)
                {
                    return textBox;
                }
            }

            return null;
        }

        public void RemoveDuplicateInputs(TextBox _source)
        {
            // Does nothing for a null source, an empty source, or a read-only row.
            if(_source == null || string.IsNullOrEmpty(_source.Text) || m_readOnly)
            {
                return;
            }
    
            String textToFind = _source.Text;
            bool aString = false;
            bool copy = false;

            foreach (TextBox textbox in m_textBoxes)
            {
                if (_source != textbox)
                {
                    if (textbox.Text == textToFind)
                    {
                        textbox.Text = "";
                        copy = true;
                    }
                }
                // valid settings
                if (string.IsNullOrEmpty(textbox.Text) == false)
                {
                    aString = true;
                }

                UpdateTextBoxBackground(textbox);
            }

            // Recomputed from every box in this row, after the duplicates are cleared.
            m_hasValidSettings = aString;
            // The event is raised only when at least one other box was cleared.
            if (copy && InputValueChanged != null)
            {
                InputValueChanged(this, new EventArgs());
            }
         }

        private string[] GetInputsFromSummary(string _summary)
        {
            string summary = _summary;
            // Reverses the " / " joining used in the summary label, for example "A / B" gives
            // {"A", "B"}. Empty pieces are dropped.
            string[] splitedSummary = summary.Split("/".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

            List<string> final = new List<string>();

            foreach (string str in splitedSummary)
            {
                final.Add(str.Trim());
            }

            return final.ToArray();
        }

        // called when the user adds a binding to a Control (the in game control game)
        // REFRESH HELL : The control is completely recreated every time
        private void UpdateControls()
        {
            SuspendLayout();

            // clear the old controls : we'll recreate them from the config data
            m_textBoxes.Clear();
            // Everything, the title label included, is removed and rebuilt, so the label has to be
            // added again below.
            Controls.Clear();

            UpdateControlNameTitle();
            Controls.Add(m_label);

            const int textBoxX = 100;

            if (m_inputSet != null)
            {
                // A read-only row shows the one-line summary only when it has more inputs than
                // MaxEditableControls. Otherwise, read-only or not, it shows textboxes.
                if (m_readOnly && m_inputSet.Inputs.Count > m_maxEditableControls)
                {
                    AddInputSummaryLabel(textBoxX);
                }
                else
                {
                    FillWithTextBoxes(textBoxX);
                }
            }

            ResumeLayout();

            // false means that the settings provided by the user couldn't be validated => the user should not save.
            UpdateValidSettingsStatus();
        }

        private void UpdateControlNameTitle()
        {
            // Without a config the title is empty.
            if (m_config == null)
            {
                m_label.Text = "";
                return;
            }

            // show the game action name as the control title (Move left {keyboard left / analogX - }, Jump {keyboard x}...)
            string controlName = m_config.GetControlName(m_gameControl);
            // ResourceManager returns null when no resource matches controlName.
            string strName = Properties.Resources.ResourceManager.GetString(controlName, System.Globalization.CultureInfo.CurrentUICulture);

            // Slave action names are appended to the title with " \ ", for example "A \ B".
            if (m_copyToSlavesEnabled)
            {
                foreach (GSInputSetUserControl slave in m_slavedInputSets)
                {
                    controlName = m_config.GetControlName(slave.m_gameControl);
                    string strNameSlave = Properties.Resources.ResourceManager.GetString(controlName, System.Globalization.CultureInfo.CurrentUICulture);

                    strName += " \\ " + strNameSlave;
                }
            }

            m_label.Text = strName;
        }

        private void AddInputSummaryLabel(int _xOffset)
        {
            m_labelInputSummary = new Label();

            int inputsCount = 0;
            if (m_inputSet != null)
            {
                inputsCount = m_inputSet.Inputs.Count;
            }

            string inputSummary = "";

            for (int numInput = 0; numInput < inputsCount; numInput++)
            {
                string strInput = GSInputConverter.GetInputString(m_inputSet.Inputs[numInput], m_inputSet.Triggers[numInput]);

                // Special case, useful when the control is readonly
                // sm_strEmptyInput is used when there is no input at all; we want to show something else when the control is displayed read only.
                // (it is not supposed to be displayed to the player !)
                strInput = GSInputConverter.InputStringToFriendlyString(strInput);

                inputSummary += strInput;
                inputSummary += " / ";
            }

            if (inputSummary.Length > 0)
            {
                // Removes the trailing three-character " / ", for example "A / B / " becomes "A /
                // B".
                inputSummary = inputSummary.Substring(0, inputSummary.Length-3); // no spaces added after last separator
            }
            m_labelInputSummary.Location = new  Point(_xOffset, 0);
            m_labelInputSummary.AutoSize = true;
            m_labelInputSummary.Text = inputSummary;

            Controls.Add(m_labelInputSummary);
            // The width is taken after the text is set and the label is added, plus a 5 pixel
            // margin. For example, offset 100 and a label width of 80 give 185.
            Width = _xOffset + m_labelInputSummary.Width + 5;
        }

        

        private void FillWithTextBoxes(int _xOffset)
        {
            Point textboxPosition = new Point(_xOffset, 0);

            int inputsCount = 0;
            if (m_inputSet != null)
            {
                if (m_readOnly)
                {
                    // Read-only rows show at most MaxEditableControls boxes and never modify the
                    // input set.
                    inputsCount = Math.Min(m_inputSet.Inputs.Count, m_maxEditableControls);
                }
                else
                {
                    if (m_inputSet.Inputs.Count < m_maxEditableControls)
                    {
                        // Editable rows pad the input set itself with undefined alternatives so
                        // that every box has an index in Inputs, Triggers and CanModify. If the
                        // set already has more inputs than the maximum, only the first
                        // MaxEditableControls are shown.
                        m_inputSet.AddUninitializedAlternatives(m_maxEditableControls - m_inputSet.Inputs.Count, true);
                    }
                    inputsCount = m_maxEditableControls;
                }
            }

            const int width = 220;
            const int height = 20;
            Size textboxSize = new Size(width, height);

            for (int numInput = 0; numInput < inputsCount; numInput++)
            {
                TextBox textBox = new TextBox();

                // init textbox
                textBox.Size = textboxSize;
                textBox.Location = textboxPosition;
                textBox.TextAlign = HorizontalAlignment.Center;

                // Set text from input and player defined settings.
                SetTextBoxTextFromInput(numInput, textBox);
                UpdateTextBoxBackground(textBox);

                textBox.KeyDown += OnTextBox_KeyDown;
                textBox.KeyUp += OnTextBox_KeyUp;
                textBox.ReadOnly = true; // prevent user from manually editing the control. Note : when textbox *is* editable, we need to update GSControlConfig things.
                // Disabled boxes are also ignored by both key handlers.
                textBox.Enabled = m_inputSet.CanModify[numInput];
            
                m_textBoxes.Add(textBox);

                // increment X position
                textboxPosition = new Point(textboxPosition.X + width + 5, textboxPosition.Y);
            }

            // The row width ends at the next free slot, for example 100 + 2 × 225 = 550 for two
            // boxes.
            Width = textboxPosition.X;
            Controls.AddRange(m_textBoxes.ToArray());

        }

        private void SetTextBoxTextFromInput(int _numInput, TextBox _textBox)
        {
            if (m_inputSet.IsInputDefined(_numInput))
            {
                string strInput = GSInputConverter.GetInputString(m_inputSet.Inputs[_numInput], m_inputSet.Triggers[_numInput]);
                _textBox.Text = GSInputConverter.InputStringToFriendlyString(strInput);
            }
            else
            {
                _textBox.Text = "";
            }
        }

        private void UpdateValidSettingsStatus()
        {
            m_hasValidSettings = true;

            bool validStringFound = false;

            foreach (TextBox textbox in m_textBoxes)
            {
                if (string.IsNullOrEmpty(textbox.Text) == false)
                {
                    validStringFound = true;
                    break;
                }
            }

            m_hasValidSettings = validStringFound;
        }

        private static void UpdateTextBoxBackground(TextBox _textBox)
        {
            if (!string.IsNullOrEmpty(_textBox.Text))
            {
                _textBox.BackColor = s_definedInputTextBoxColor;
            }
            else
            {
                _textBox.BackColor = s_emptyInputTextBoxColor;
            }
        }

        private static bool IsControlDisabled(object _control)
        {
            Control control = _control as Control;
            return control != null && !control.Enabled;
        }

        // Copying all showed inputs and then clear it will result in no input.
        // Instead, we want to remove a few, not al, which is by default impossible by clearing text in textbox ..
        private void ClearSlaveDisplayedInputs()
        {
            foreach (GSInputSetUserControl slave in m_slavedInputSets)
            {
                slave.ClearDisplayedInputs();
                slave.UpdateValidSettingsStatus();
            }
        }

        /// <summary>
        /// Only the displayed text is cleared; the input set is untouched until UpdateConfig runs.
        /// </summary>
        private void ClearDisplayedInputs()
        {
            foreach (TextBox textbox in m_textBoxes)
            {
                textbox.Text = "";
                UpdateTextBoxBackground(textbox);
            }
        }

        private void RestoreSlaves()
        {
            foreach (GSInputSetUserControl slave in m_slavedInputSets)
            {
                slave.Restore();
            }

            // Duplicates are checked again through the parent because the restored slave boxes may
            // now clash with this row.
            GSControlsUserControl parent = Parent as GSControlsUserControl;
            
            if (parent != null && parent.DuplicatesAllowed == false)
            {
                foreach (TextBox tb in m_textBoxes)
                {
                    // Empty boxes are skipped, so an empty string is never searched for as a
                    // duplicate.
                    if (tb.Text != "")
                    {
                        parent.RemoveDuplicatedInputs(tb);
                    }
                }
            }    
        }

        /// <summary>
        /// Rewrites the boxes from the stored input set, which discards unsaved edits. Only indexes
        /// present in both the set and the textboxes are touched.
        /// </summary>
        private void Restore()
        {
            int inputCount = 0;
            if (m_inputSet != null)
            {
                inputCount = m_inputSet.Inputs.Count;
            }

            for (int numInput = 0; numInput < inputCount; numInput++)
            {
                if(numInput < m_textBoxes.Count)
                {
                    TextBox textBox = m_textBoxes[numInput];
                    SetTextBoxTextFromInput(numInput, textBox);
                    UpdateTextBoxBackground(textBox);
                }
            }

            UpdateValidSettingsStatus();
        }

        // called when the user has pressed a key and it's no longer displayed on the text box.
        private void OnTextBox_KeyUp(object sender, KeyEventArgs e)
        {
            // Only a Control whose Enabled is false is ignored; any other sender is processed.
            if (IsControlDisabled(sender))
            {
                return;
            }
            
            // Tab is skipped so that focus can move between boxes without changing a binding.
            if (e.KeyData == System.Windows.Forms.Keys.Tab)
            {
                // do nothing : let the user switch from one textbox to another
                return;
            }

            foreach (TextBox textbox in m_textBoxes)
            {
                if (sender == textbox)
                {
                    // Reapplies the text stored by the last KeyDown, which can be empty when that
                    // key could not be converted.
                    textbox.Text = m_strLastInputyKeyText;
                    UpdateValidSettingsStatus();

                    GSControlsUserControl parent = Parent as GSControlsUserControl;
                    if (parent != null && parent.DuplicatesAllowed == false)
                    {
                        // remove dupes
                        parent.RemoveDuplicatedInputs(textbox);
                    }
                    return;
                }
            }

            UpdateValidSettingsStatus();
        }

        // called when the user has pressed a key and it's displayed on the text box
        // this is where device inputs are converted back to standard Windows keycodes
        private void OnTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (IsControlDisabled(sender))
            {
                return;
            }

            Byte[] keyboardState = new Byte[256];
            
            // The input state is refreshed before it is read into keyboardState; reading Handle
            // also creates the window handle if it does not exist yet.
            GSControlsConfig.UpdateInputsState(Handle);
            GSControlsConfig.GetInGameKeysState(keyboardState, keyboardState.Length);

            // Analyze Device Input key messages from StateBuilder : 
            //      Retrieve custom key state from custom method "GetInGameKeysState"
            //      Use lower value key message (arbitrary choice : first key message in enum is first input in array)
            // format keyboardState.
            // note : the gamepad state has already been updated.
            GSControlsConfig.eSBInput key = GSControlsConfig.eSBInput.SB_KEY_NONE;
            int byteToInspect;
            // Only the first 160 state bytes are scanned, and the lowest index with its high bit
            // set wins, so pressing two keys at once binds the one with the smaller value.
            for (byteToInspect = 0; byteToInspect < 160; byteToInspect++)
            {
                if (byteToInspect >= keyboardState.Length)
                {
                    break;
                }

                // state is written on last used bit; mask out other bits.
                // most significant bit : state of the key; 0 means key is up, otherwise key is pressed.
                if ((keyboardState[byteToInspect] & 0x80) != 0)
                {
                    // The byte index is used directly as the input value; if nothing is pressed,
                    // key stays SB_KEY_NONE.
                    key = (GSControlsConfig.eSBInput)byteToInspect;
                    break;
                }
            }

            // Cleared before conversion so that a KeyUp following a press that gives no friendly
            // string writes an empty binding.
            m_strLastInputyKeyText = "";

            bool changed = false;

            // Key is now processed, craft a string out of the key.
            string strInput = GSInputConverter.GetInputString(key);
            string strFriendly = GSInputConverter.InputStringToFriendlyString(strInput);

            // A null friendly string leaves every textbox unchanged and raises no event.
            if (strFriendly != null)
            {
                foreach (TextBox textbox in m_textBoxes)
                {
                    if (sender == textbox)
                    {
                        // The focused box takes the new binding, and any other box in this row
                        // holding the same text is emptied, so a binding appears at most once per
                        // row.
                        textbox.Text = strFriendly;
                        m_strLastInputyKeyText = strFriendly;
                        changed = true;
                    }
                    else if (textbox.Text == strFriendly) // other textbox contains same binding -> overridden.
                    {
                        textbox.Text = "";
                        changed = true;
                    }

                    UpdateTextBoxBackground(textbox);
                }

                UpdateValidSettingsStatus();
            }

            if (changed && InputValueChanged != null)
            {
                InputValueChanged(this, new EventArgs());
            }
        }
    }
}
