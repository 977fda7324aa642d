/*
 * Binds an audio settings object to a settings page with four volume sliders (music, effects,
 * ambient, voice), a music style drop-down, and a checkbox that turns sound off when checked.
 * Assigning Config pushes the object's values into the controls through UpdateControls, and
 * UpdateConfig copies the control values back. Music styles sit in the combo box as localized
 * resource text and are mapped to and from the enum by resource lookup and string comparison.
 * Value-changed handlers set the Modified flag, which callers read and reset. Loading values into
 * the controls also raises those events, so it sets the flag as well.
 */
using System;
using System.Windows.Forms;
using BravaFen.ConfigData;
using BravaFen.Properties;

namespace BravaFen.UI
{
	/// <summary>
	///   Audio settings UI page.
	/// </summary>
	public class GSAudioUserControl : UserControl
	{
		#region Constants

		// definitions for localized text lookup
		private const string ALL_MUSIC_STYLES = "AllMusicStyles";
		/// <summary>
		/// These are resource keys. The text they resolve to is both shown in the combo box and
		/// compared against the selection to recover the style.
		/// </summary>
		private const string CUTE_MUSIC_STYLE = "MusicStyle_Cute";
		private const string PUNK_MUSIC_STYLE = "MusicStyle_Punk";

		#endregion

		#region Data Attributes

		// current audio settings
		private GSAudioConfig m_config;

		// indicates whether the settings have been modified
		private bool m_modified;

		#endregion

		#region Controls

        private System.ComponentModel.IContainer components;
        private CheckBox m_soundCheckbox;
        private GroupBox groupBox1;
        private Label label3;
        private TrackBar m_volumeTrackBar;
        private TrackBar m_effectsVolumeTrackBar;
        private Label label4;
        private Label label1;
        private ComboBox comboBoxMusicStyle;
        private TrackBar trackBarAmbientVolume;
        private Label label2;
        private TrackBar m_voiceVolumeTrackBar;
        private Label label5;

		#endregion

		#region Public Interface

		/// <summary>
		/// Setting null resets the controls to the sound-off state. Setting a new instance loads
		/// its values at once.
		/// </summary>
		public GSAudioConfig Config
		{
			set
			{
				// Assigning the same instance again does not refresh the controls.
				if (m_config == value)
					return;

				m_config = value;
				UpdateControls();
			}
			get
			{
				return m_config;
			}
		}

		/// <summary>
		/// Nothing here clears the flag, so the caller must reset it after saving.
		/// </summary>
		public bool Modified
		{
			set
			{
				m_modified = value;
			}
			get
			{
				return m_modified;
			}
		}

		public GSAudioUserControl()
		{
			InitializeComponent();

			// setup the music style combo box
			comboBoxMusicStyle.SelectedItem = null;
			comboBoxMusicStyle.Items.Clear();
			// The item order matters. Index 0 is the Both text, which UpdateControls selects when
			// there is no config.
			comboBoxMusicStyle.Items.Add(MusicStyleToLocalizedString(GSAudioConfig.eMusicStyle.Both));
			comboBoxMusicStyle.Items.Add(MusicStyleToLocalizedString(GSAudioConfig.eMusicStyle.Cute));
			comboBoxMusicStyle.Items.Add(MusicStyleToLocalizedString(GSAudioConfig.eMusicStyle.Punk));

			// hook the control value changed handlers
			comboBoxMusicStyle.SelectedValueChanged += OnControl_ValueModified;
			m_volumeTrackBar.ValueChanged += OnControl_ValueModified;
			m_effectsVolumeTrackBar.ValueChanged += OnControl_ValueModified;
			trackBarAmbientVolume.ValueChanged += OnControl_ValueModified;
			m_voiceVolumeTrackBar.ValueChanged += OnControl_ValueModified;
		}

		/// <summary>
		/// InitControls applies the defaults and disables the music controls, then UpdateControls
		/// overwrites them from the config if one is set.
		/// </summary>
		public void InitializeControls()
		{
			// initialize the controls
			InitControls();
			UpdateControls();
		}

		/// <summary>
		///   Updates the config object from the settings in the UI controls.
		/// </summary>
		public void UpdateConfig()
		{
			// make sure the configuration has been set
			if (m_config == null)
				return;

			// set all the audio settings from the controls
			m_config.MusicVolume = m_volumeTrackBar.Value;
			m_config.SoundEffectsVolume = m_effectsVolumeTrackBar.Value;
			m_config.AmbientVolume = trackBarAmbientVolume.Value;
			m_config.VoiceVolume = m_voiceVolumeTrackBar.Value;
			// A checked box means sound is off, so the value is inverted.
			m_config.SoundEnabled = !m_soundCheckbox.Checked;
			// When nothing is selected, SelectedItem is null, and LocalizedStringToMusicStyle maps
			// that to Both.
			m_config.MusicStyle = LocalizedStringToMusicStyle(comboBoxMusicStyle.SelectedItem as string);
		}

		#endregion

		#region Language Functions

		/// <summary>
		///   Returns the localized text for the specified music style.
		/// </summary>
		/// <param name = "_style">Music style to get the text for.</param>
		/// <returns>Localized text for the music style.</returns>
		/// <remarks>This function will be used internally to get the localized text for the display
		///   of the music style combo box.  However, it's also available publicly because it needs
		///   to be used to determine the music style from the combo box.</remarks>
		internal static string MusicStyleToLocalizedString(GSAudioConfig.eMusicStyle _style)
		{
			string key;
			// Any style other than Punk or Cute, including Both, uses the all-styles key.
			switch (_style)
			{
				case GSAudioConfig.eMusicStyle.Punk:
					key = PUNK_MUSIC_STYLE;
					break;
				case GSAudioConfig.eMusicStyle.Cute:
					key = CUTE_MUSIC_STYLE;
					break;
				default:
					key = ALL_MUSIC_STYLES;
					break;
			}

			// lookup the text from resources
			string strText = GetLocalizedText(key);

			return strText;
		}

		/// <summary>
		///   Returns the music style for the specified localized text.
		/// </summary>
		/// <param name = "_style">Localized music style text.</param>
		/// <returns>Music style matching the text.</returns>
		/// <remarks>This function will be used internally to convert the selected combo box item to
		///   the appropriate music style enumeration.</remarks>
		internal static GSAudioConfig.eMusicStyle LocalizedStringToMusicStyle(string _style)
		{
			GSAudioConfig.eMusicStyle music = GSAudioConfig.eMusicStyle.Both;

			// Matching compares text, so null, empty or unmatched text gives Both. If both keys
			// resolve to the same text, Cute wins. For example, a selection equal to the
			// MusicStyle_Punk text fails the Cute test and returns Punk.
			if (!string.IsNullOrEmpty(_style) && (_style == GetLocalizedText(CUTE_MUSIC_STYLE)))
				music = GSAudioConfig.eMusicStyle.Cute;
			else if (!string.IsNullOrEmpty(_style) && (_style == GetLocalizedText(PUNK_MUSIC_STYLE)))
				music = GSAudioConfig.eMusicStyle.Punk;

			return music;
		}

		/// <summary>
		///   Initializes the UI controls to default values.
		/// </summary>
		private void InitControls()
		{
			// music volume slider
			m_volumeTrackBar.Minimum = 0;
			// Each slider runs from 0 to 100, starts at 50 and has a tick every 10, which gives 11
			// tick marks.
			m_volumeTrackBar.Maximum = 100;
			m_volumeTrackBar.Value = 50;
			m_volumeTrackBar.TickFrequency = 10;

			// effects volume slider
			m_effectsVolumeTrackBar.Minimum = 0;
			m_effectsVolumeTrackBar.Maximum = 100;
			m_effectsVolumeTrackBar.Value = 50;
			m_effectsVolumeTrackBar.TickFrequency = 10;

            // ambient volume slider
            trackBarAmbientVolume.Minimum = 0;
            trackBarAmbientVolume.Maximum = 100;
            trackBarAmbientVolume.Value = 50;
            trackBarAmbientVolume.TickFrequency = 10;

            m_voiceVolumeTrackBar.Minimum = 0;
            m_voiceVolumeTrackBar.Maximum = 100;
            m_voiceVolumeTrackBar.Value = 50;
            m_voiceVolumeTrackBar.TickFrequency = 10;

            // The music controls start disabled until a config with sound enabled is loaded.
            EnableMusic(false);
		}

		/// <summary>
		/// The sound checkbox is left out, so it stays usable and sound can be switched back on.
		/// </summary>
		private void EnableMusic(bool _enabled)
		{
			m_volumeTrackBar.Enabled = _enabled;
			m_effectsVolumeTrackBar.Enabled = _enabled;
            trackBarAmbientVolume.Enabled = _enabled;
            m_voiceVolumeTrackBar.Enabled = _enabled;
			comboBoxMusicStyle.Enabled = _enabled;
		}

		/// <summary>
		///   Updates the UI from the values in the audio config data object.
		/// </summary>
		private void UpdateControls()
		{
			// With no config, the slider values are left unchanged. Only the checkbox, the style
			// selection and the enabled state are reset.
			if (m_config == null)
			{
				m_soundCheckbox.Checked = true;
				comboBoxMusicStyle.SelectedItem = comboBoxMusicStyle.Items[0];
				EnableMusic(false);
			}
			else
			{
				// Changing Checked raises OnSoundCheckbox_CheckedChanged, which also calls
				// EnableMusic. The explicit call below covers the case where Checked does not
				// change and the event never fires.
				m_soundCheckbox.Checked = !m_config.SoundEnabled;
				EnableMusic(m_config.SoundEnabled);
				// TrackBar.Value throws ArgumentOutOfRangeException for values outside 0 to 100,
				// so the config values must already lie in that range.
				m_volumeTrackBar.Value = m_config.MusicVolume;
				m_effectsVolumeTrackBar.Value = m_config.SoundEffectsVolume;
                trackBarAmbientVolume.Value = m_config.AmbientVolume;
                m_voiceVolumeTrackBar.Value = m_config.VoiceVolume;
				string music = MusicStyleToLocalizedString(m_config.MusicStyle);
				// The selection is found by string equality with the items added in the
				// constructor, since both come from the same resource lookup.
				comboBoxMusicStyle.SelectedItem = music;
				comboBoxMusicStyle.SelectedText = music;
			}
		}

		#endregion

		#region Event Handlers

		/// <summary>
		/// The style combo box and all four sliders share this handler.
		/// </summary>
		private void OnControl_ValueModified(object sender, EventArgs e)
		{
			m_modified = true;
		}

		private void OnSoundCheckbox_CheckedChanged(object sender, EventArgs e)
		{
			// A checked box means muted, so the music controls are enabled only while it is
			// unchecked.
			bool enabled = !m_soundCheckbox.Checked;
			EnableMusic(enabled);
			m_modified = true;
		}
        
		#endregion

		#region localization
		private static string GetLocalizedText(string _strKey)
		{
			// ResourceManager.GetString uses the current UI culture and returns null for a missing
			// key.
			return Resources.ResourceManager.GetString(_strKey);
		}
		#endregion
        
        #region Component Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components is non-null only when the designer created container-owned components.
            // Child controls are disposed by base.Dispose.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GSAudioUserControl));
            this.m_soundCheckbox = new System.Windows.Forms.CheckBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.m_voiceVolumeTrackBar = new System.Windows.Forms.TrackBar();
            this.label5 = new System.Windows.Forms.Label();
            this.trackBarAmbientVolume = new System.Windows.Forms.TrackBar();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.comboBoxMusicStyle = new System.Windows.Forms.ComboBox();
            this.m_effectsVolumeTrackBar = new System.Windows.Forms.TrackBar();
            this.label4 = new System.Windows.Forms.Label();
            this.m_volumeTrackBar = new System.Windows.Forms.TrackBar();
            this.label3 = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_voiceVolumeTrackBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarAmbientVolume)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_effectsVolumeTrackBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_volumeTrackBar)).BeginInit();
            this.SuspendLayout();
            // 
            // m_soundCheckbox
            // 
            this.m_soundCheckbox.AccessibleDescription = null;
            this.m_soundCheckbox.AccessibleName = null;
            resources.ApplyResources(this.m_soundCheckbox, "m_soundCheckbox");
            this.m_soundCheckbox.BackgroundImage = null;
            this.m_soundCheckbox.Font = null;
            this.m_soundCheckbox.Name = "m_soundCheckbox";
            this.m_soundCheckbox.UseVisualStyleBackColor = true;
            this.m_soundCheckbox.CheckedChanged += new System.EventHandler(this.OnSoundCheckbox_CheckedChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.AccessibleDescription = null;
            this.groupBox1.AccessibleName = null;
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.BackgroundImage = null;
            this.groupBox1.Controls.Add(this.m_voiceVolumeTrackBar);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.trackBarAmbientVolume);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.comboBoxMusicStyle);
            this.groupBox1.Controls.Add(this.m_effectsVolumeTrackBar);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.m_volumeTrackBar);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.m_soundCheckbox);
            this.groupBox1.Font = null;
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // m_voiceVolumeTrackBar
            // 
            this.m_voiceVolumeTrackBar.AccessibleDescription = null;
            this.m_voiceVolumeTrackBar.AccessibleName = null;
            resources.ApplyResources(this.m_voiceVolumeTrackBar, "m_voiceVolumeTrackBar");
            this.m_voiceVolumeTrackBar.BackgroundImage = null;
            this.m_voiceVolumeTrackBar.Font = null;
            this.m_voiceVolumeTrackBar.Name = "m_voiceVolumeTrackBar";
            // 
            // label5
            // 
            this.label5.AccessibleDescription = null;
            this.label5.AccessibleName = null;
            resources.ApplyResources(this.label5, "label5");
            this.label5.Font = null;
            this.label5.Name = "label5";
            // 
            // trackBarAmbientVolume
            // 
            this.trackBarAmbientVolume.AccessibleDescription = null;
            this.trackBarAmbientVolume.AccessibleName = null;
            resources.ApplyResources(this.trackBarAmbientVolume, "trackBarAmbientVolume");
            this.trackBarAmbientVolume.BackgroundImage = null;
            this.trackBarAmbientVolume.Font = null;
            this.trackBarAmbientVolume.Name = "trackBarAmbientVolume";
            // 
            // label2
            // 
            this.label2.AccessibleDescription = null;
            this.label2.AccessibleName = null;
            resources.ApplyResources(this.label2, "label2");
            this.label2.Font = null;
            this.label2.Name = "label2";
            // 
            // label1
            // 
            this.label1.AccessibleDescription = null;
            this.label1.AccessibleName = null;
            resources.ApplyResources(this.label1, "label1");
            this.label1.Font = null;
            this.label1.Name = "label1";
            // 
            // comboBoxMusicStyle
            // 
            this.comboBoxMusicStyle.AccessibleDescription = null;
            this.comboBoxMusicStyle.AccessibleName = null;
            resources.ApplyResources(this.comboBoxMusicStyle, "comboBoxMusicStyle");
            this.comboBoxMusicStyle.BackgroundImage = null;
            this.comboBoxMusicStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxMusicStyle.Font = null;
            this.comboBoxMusicStyle.FormattingEnabled = true;
            this.comboBoxMusicStyle.Name = "comboBoxMusicStyle";
            // 
            // m_effectsVolumeTrackBar
            // 
            this.m_effectsVolumeTrackBar.AccessibleDescription = null;
            this.m_effectsVolumeTrackBar.AccessibleName = null;
            resources.ApplyResources(this.m_effectsVolumeTrackBar, "m_effectsVolumeTrackBar");
            this.m_effectsVolumeTrackBar.BackgroundImage = null;
            this.m_effectsVolumeTrackBar.Font = null;
            this.m_effectsVolumeTrackBar.Name = "m_effectsVolumeTrackBar";
            // 
            // label4
            // 
            this.label4.AccessibleDescription = null;
            this.label4.AccessibleName = null;
            resources.ApplyResources(this.label4, "label4");
            this.label4.Font = null;
            this.label4.Name = "label4";
            // 
            // m_volumeTrackBar
            // 
            this.m_volumeTrackBar.AccessibleDescription = null;
            this.m_volumeTrackBar.AccessibleName = null;
            resources.ApplyResources(this.m_volumeTrackBar, "m_volumeTrackBar");
            this.m_volumeTrackBar.BackgroundImage = null;
            this.m_volumeTrackBar.Font = null;
            this.m_volumeTrackBar.Name = "m_volumeTrackBar";
            // 
            // label3
            // 
            this.label3.AccessibleDescription = null;
            this.label3.AccessibleName = null;
            resources.ApplyResources(this.label3, "label3");
            this.label3.Font = null;
            this.label3.Name = "label3";
            // 
            // GSAudioUserControl
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = global::BravaFen.Properties.Resources.Audio_backg;
            this.Controls.Add(this.groupBox1);
            this.Font = null;
            this.Name = "GSAudioUserControl";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_voiceVolumeTrackBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarAmbientVolume)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_effectsVolumeTrackBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_volumeTrackBar)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion

        #endregion
    }
}
