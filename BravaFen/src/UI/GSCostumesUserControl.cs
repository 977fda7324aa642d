using System.Collections.Generic;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using BravaFen.ConfigData;
using BravaFen.Properties;

namespace BravaFen.UI
{
	public class GSCostumesUserControl : UserControl
    {
        #region // Members.

        /// <summary>
        /// The constructor does not fill the list, so it stays empty until Config is assigned.
        /// </summary>
        private GSCostumeConfig m_config = new GSCostumeConfig();

        // Map a costume name and a picture.
        private Dictionary<string, Bitmap> m_costumesPicture = new Dictionary<string, Bitmap>();

        // Costume name => String displayed in the ComboBox.
        private Dictionary<string, string> m_costumeDisplayStringMapping = new Dictionary<string, string>();

        // Keep track of the modification by the user.
        bool m_modified;

        // Designer members.
        private IContainer components;
        private ComboBox comboBoxCostumes;
        private PictureBox m_pictureBox;

        #endregion

        #region // Properties.

        /// <summary>
        /// Hidden from the designer's property grid; the value is set at run time.
        /// </summary>
        [Browsable(false)]
        public GSCostumeConfig Config 
        { 
            get { return m_config; } 
            set
            {
                m_config = value;
                // Every assignment rebuilds the list and the selection, and null leaves them
                // empty. Selecting the configured costume is not a user change, so Modified keeps
                // its value.
                bool modified = m_modified;
                UpdateControls();
                m_modified = modified;
            }
        }

        public bool Modified
        {
            get { return m_modified; }
            set { m_modified = value; }
        }

        #endregion
        
        // Constructor
        public GSCostumesUserControl() 
        {
            InitializeComponent();
        }

        /// <summary>
        /// Function is called to update the object with the current selected item.
        /// This need to be called to get the configuration.
        /// </summary>
        public void UpdateConfig()
        {
            if (m_config != null)
            {
                // Update the selected costume in the configuration.
                string costume = GetSelectedCostume();
                // With nothing selected, the configuration keeps its previous SelectedCostume.
                if (!string.IsNullOrEmpty(costume))
                {
                    m_config.SelectedCostume = costume;
                }                
            }
        }

        /// <summary>
        /// Update the Control with the info from the config object.
        /// </summary>
        void UpdateControls()
        {
            // Clear all three first: AddCostume uses Dictionary.Add, which throws on a name
            // already present, so assigning Config a second time would fail without this.
            comboBoxCostumes.Items.Clear();
            m_costumesPicture.Clear();
            m_costumeDisplayStringMapping.Clear();

            // SelectedCostume must not be null here, because Dictionary.ContainsKey throws on a
            // null key.
            if (m_config != null)
            {
                // Add costume to our object and to the aviable list in the comboBox.
                // The item displayed in the comboBox is different from the name of the costume.
                if (m_config.Costumes.Contains("Original"))
                {
                    // The order of these checks sets the list order, so the first allowed costume
                    // here becomes the fallback selection below.
                    AddCostume("Original", Resources.Original, Resources.Skin_Classic);                    
                }
                if (m_config.Costumes.Contains("AngelDevil"))
                {
                    AddCostume("AngelDevil", Resources.AngelDevil, Resources.Skin_Angel_Evil);                    
                }
                if (m_config.Costumes.Contains("KickstarterLORVOZA"))
                {
                    AddCostume("KickstarterLORVOZA", Resources.KickstarterLORVOZA, Resources.Skin_Backer);
                }
                if (m_config.Costumes.Contains("LinkCrow"))
                {
                    AddCostume("LinkCrow", Resources.LinkCrow, Resources.Skin_Adventure);
                }
                
                // Select item in the comboBox;
                if (m_costumeDisplayStringMapping.ContainsKey(m_config.SelectedCostume))
                {
                    string costumeDisplayString = m_costumeDisplayStringMapping[m_config.SelectedCostume];
                    if (comboBoxCostumes.Items.Contains(costumeDisplayString))
                    {
                        comboBoxCostumes.SelectedItem = costumeDisplayString;
                    }
                }                      
          
                // No item selected: select the first item automatically.
                if (comboBoxCostumes.SelectedItem == null && comboBoxCostumes.Items.Count > 0)
                {
                    // Reached when the configured costume is not in the allowed list, or when
                    // SelectedCostume never matched.
                    comboBoxCostumes.SelectedIndex = 0;
                }
            }
        }

        /// <summary>
        /// Add a costume to the object.
        /// </summary>
        void AddCostume(string _costumeName, string _costumeDisplayedText, Bitmap _bitmap)
        {
            m_costumeDisplayStringMapping.Add(_costumeName, _costumeDisplayedText);
            m_costumesPicture.Add(_costumeName, _bitmap);
            comboBoxCostumes.Items.Add(_costumeDisplayedText);
        }

        /// <summary>
        /// Get the currently selected costume from the ComboBox.
        /// </summary>
        string GetSelectedCostume()
        {
            string displayedText = comboBoxCostumes.SelectedItem as string;
            return GetCostumeNameFromDisplayedText(displayedText);
        }

        /// <summary>
        /// Get the costume name from the Displayed Text.
        /// </summary>
        string GetCostumeNameFromDisplayedText(string _displayedText)
        {
            // This is a reverse lookup by display text, so the display strings must be distinct
            // for the right name to come back.
            foreach (var key in m_costumeDisplayStringMapping.Keys)
            {
                if (m_costumeDisplayStringMapping[key] == _displayedText)
                {
                    return key;
                }
            }
            // An empty result means no selection; UpdateConfig then keeps the old value, and the
            // preview is cleared.
            return "";
        }

        /// <summary>
        /// User selected a new costume: Change the preview.
        /// </summary>
        void comboBoxCostumes_SelectedIndexChanged(object sender, EventArgs e)
        {
            // This also runs when UpdateControls sets the selection itself; the Config setter
            // then puts Modified back.
            Modified = true;

            string currentCostume = GetSelectedCostume();
            Bitmap bitmap = null;
            if (m_costumesPicture.ContainsKey(currentCostume))
            {
                bitmap = m_costumesPicture[currentCostume];                
            }
            // A null bitmap clears the preview.
            m_pictureBox.BackgroundImage = bitmap;
            m_pictureBox.BackgroundImageLayout = ImageLayout.Stretch;
        }

        /// <summary>
        /// Clean up any resources being used.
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
        /// Create and lay out the child controls.
        /// </summary>
        void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(GSCostumesUserControl));
            comboBoxCostumes = new ComboBox();
            m_pictureBox = new PictureBox();
            ((ISupportInitialize)m_pictureBox).BeginInit();
            SuspendLayout();

            // comboBoxCostumes
            comboBoxCostumes.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxCostumes.FormattingEnabled = true;
            resources.ApplyResources(comboBoxCostumes, "comboBoxCostumes");
            comboBoxCostumes.Name = "comboBoxCostumes";
            comboBoxCostumes.SelectedIndexChanged += comboBoxCostumes_SelectedIndexChanged;

            // m_pictureBox
            m_pictureBox.BackColor = SystemColors.ActiveCaptionText;
            resources.ApplyResources(m_pictureBox, "m_pictureBox");
            m_pictureBox.Name = "m_pictureBox";
            m_pictureBox.TabStop = false;

            // GSCostumesUserControl
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(m_pictureBox);
            Controls.Add(comboBoxCostumes);
            Name = "GSCostumesUserControl";

            ((ISupportInitialize)m_pictureBox).EndInit();
            ResumeLayout(false);
        }
    }
}
