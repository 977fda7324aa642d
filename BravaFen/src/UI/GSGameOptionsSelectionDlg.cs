/*
 * Keeps a combo box of five languages in step with the language line of an ini file. Setting
 * IniFilePath reads the file through ReadLanguage and selects the code it finds through
 * SelectLanguage. Save writes the selected code back, and any change of selection sets Modified. A
 * code missing from the list, or a file without a language line, falls back to English.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace BravaFen.UI
{
    /// <summary>
    /// The Game options page: the game's language, kept in locale.ini as one "language=code"
    /// line. A missing file gives English.
    /// </summary>
    public class GSGameOptionsSelectionDlg : UserControl
    {
        #region Private

        private const string DEFAULT_LANGUAGE = "en";

        private string m_iniFilePath = "";
        private bool m_modified = false;

        /// <summary>
        /// Language code => text shown in the combo box, in display order.
        /// </summary>
        private Dictionary<string, string> m_languages = new Dictionary<string, string>();

        private Label m_languageLabel;
        private ComboBox m_languageComboBox;

        #endregion

        #region Constructors

        public GSGameOptionsSelectionDlg()
        {
            m_languages.Add("en", "English");
            m_languages.Add("fr", "French");
            m_languages.Add("de", "German");
            m_languages.Add("es", "Spanish");
            m_languages.Add("it", "Italian");

            InitializeComponent();

            // Items hold the shown names, not the codes, so SelectLanguage and SelectedLanguage
            // translate between the two through m_languages.
            m_languageComboBox.Items.AddRange(new List<string>(m_languages.Values).ToArray());
            // Selects a valid entry at once, so SelectedLanguage has a match even before any path
            // is set.
            SelectLanguage(DEFAULT_LANGUAGE);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Setting a path loads locale.ini from it; "" clears the page back to English.
        /// </summary>
        public string IniFilePath
        {
            get { return m_iniFilePath; }
            set
            {
                m_iniFilePath = value;
                // Runs even when the path is unchanged, so assigning the same path again rereads
                // the file and drops a choice that hasn't been saved.
                SelectLanguage(ReadLanguage(m_iniFilePath));
            }
        }

        public bool Modified
        {
            get { return m_modified; }
            set { m_modified = value; }
        }

        /// <summary>
        /// The code of the chosen language, for example "fr".
        /// </summary>
        public string SelectedLanguage
        {
            get
            {
                foreach (KeyValuePair<string, string> language in m_languages)
                {
                    // Maps the shown text back to its code, for example "German" gives "de"; with
                    // no selection the cast yields null, no entry matches and English is returned.
                    if (language.Value == (m_languageComboBox.SelectedItem as string)) return language.Key;
                }

                return DEFAULT_LANGUAGE;
            }
        }

        #endregion

        #region API functions

        /// <summary>
        /// Writes locale.ini at IniFilePath. Nothing is written without a path.
        /// </summary>
        public void Save()
        {
            if (String.IsNullOrEmpty(m_iniFilePath))
            {
                return;
            }

            // Writes the whole file as this one line, replacing any other lines it had; ASCII is
            // enough because every code in m_languages is two Latin letters.
            File.WriteAllLines(m_iniFilePath, new string[] { string.Format("language={0}", SelectedLanguage) }, System.Text.Encoding.ASCII);
        }

        #endregion

        #region Private methods

        private string ReadLanguage(string _filename)
        {
            if (String.IsNullOrEmpty(_filename) || !File.Exists(_filename))
            {
                return DEFAULT_LANGUAGE;
            }

            foreach (string line in File.ReadAllLines(_filename))
            {
                // RemoveEmptyEntries drops empty pieces, so "language=" gives one part and
                // "language=fr=x" gives three, and both are skipped; " Language = FR " gives "fr"
                // after trimming and lowering.
                string[] parts = line.Split(new char[] { '=' }, StringSplitOptions.RemoveEmptyEntries);
                if (parts.Length == 2 && parts[0].Trim().ToLower() == "language")
                {
                    // The first matching line wins; a code not in the list is still returned here,
                    // and SelectLanguage turns it into English.
                    return parts[1].Trim().ToLower();
                }
            }

            return DEFAULT_LANGUAGE;
        }

        /// <summary>
        /// An unknown code selects English.
        /// </summary>
        private void SelectLanguage(string _language)
        {
            // Guards the indexer below, which would throw KeyNotFoundException for a code such as
            // "pt".
            string language = m_languages.ContainsKey(_language) ? _language : DEFAULT_LANGUAGE;
            m_languageComboBox.SelectedItem = m_languages[language];
        }

        private void OnLanguageComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Any change of selection counts, including ones made through SelectLanguage, because
            // the handler can't tell who made it.
            m_modified = true;
        }

        private void InitializeComponent()
        {
            m_languageLabel = new Label();
            m_languageComboBox = new ComboBox();
            SuspendLayout();

            m_languageLabel.AutoSize = true;
            m_languageLabel.Location = new Point(20, 24);
            m_languageLabel.Name = "m_languageLabel";
            m_languageLabel.Text = "Language";

            m_languageComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            m_languageComboBox.Location = new Point(120, 20);
            m_languageComboBox.Name = "m_languageComboBox";
            m_languageComboBox.Size = new Size(200, 21);
            m_languageComboBox.SelectedIndexChanged += new EventHandler(OnLanguageComboBox_SelectedIndexChanged);

            Controls.Add(m_languageLabel);
            Controls.Add(m_languageComboBox);
            Name = "GSGameOptionsSelectionDlg";
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
    }
}
