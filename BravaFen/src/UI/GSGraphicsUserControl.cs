/*
 * Shows a graphics configuration object in a Windows Forms panel and writes the user's choices
 * back into it. The constructor fills three maps from option enums to display keys, and
 * InitializeControls builds the combo box lists from those maps and from the static lists on
 * GSGraphicsConfig. It then selects the items that match the current configuration. Changing the
 * aspect ratio, pixel format or refresh rate rebuilds the resolution list by filtering the known
 * video modes. Resolution and DirectX changes recheck whether the main form may save, and every
 * handler raises the modified flag. UpdateConfig reverses the mapping by comparing the selected
 * display text against each map entry.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using BravaFen.ConfigData;

namespace BravaFen.UI
{
    public class GSGraphicsUserControl : UserControl
    {
        // root config
        private GSGraphicsConfig m_config = null;

        // read once at op started
        private Dictionary<GSGraphicsConfig.eParticleQuality, string> m_particleQualityTextDict = new Dictionary<GSGraphicsConfig.eParticleQuality, string>();
        private Dictionary<GSGraphicsConfig.eShaderQuality, string> m_shaderQualityTextDict = new Dictionary<GSGraphicsConfig.eShaderQuality, string>();
        /// <summary>
        /// Unlike the other two maps, these strings are shown and compared as they are, without
        /// localization.
        /// </summary>
        private Dictionary<GSGraphicsConfig.eDirectX, string> m_directXTextDict = new Dictionary<GSGraphicsConfig.eDirectX, string>();

        // if the user modified the settings
        private bool m_modified = false;

        public GSGraphicsUserControl()
        {
            // Controls must exist before the maps are filled and handlers are attached, because
            // InitEvents subscribes to their events.
            this.InitializeComponent();
            InitTextMapping();
            InitEvents();
        }

        public GSGraphicsConfig Config
        {
            get
            {
                return m_config;
            }

            // Assigning the same reference does nothing. A new object, or null, re-runs
            // UpdateControls, which enables the controls or disables them.
            set
            {
                // config unchanged
                if (m_config == value)
                    return;

                // set config object
                m_config = value;

                // update UI
                UpdateControls();
                Refresh();
            }
        }

        public bool Modified
        {
            get
            {
                return m_modified;
            }
            // Nothing in this class clears the flag, so the owner resets it through this setter.
            set
            {
                m_modified = value;
            }
        }

        /// <summary>
        /// Lists are filled before values are selected, because UpdateControls can only select
        /// items already in each box. Setting selections raises the change handlers, so Modified
        /// may be true once this returns.
        /// </summary>
        public void InitializeControls()
        {
            InitControls();
            UpdateControls();
        }

        /// <summary>
        /// Updates the configuration according to the user inputs.
        /// </summary>
        public void UpdateConfig()
        {
            // No configuration bound: the UI holds nothing to copy, so the call is a no-op.
            if (m_config == null)
                return;

            // The video mode is replaced only when a resolution is selected; otherwise the
            // configured mode stays as it is.
            if (m_resolutionCB.SelectedItem != null)
            {
                m_config.VideoMode = GetSelectedVideoMode();
            }
            m_config.FullScreenMode = m_fullScreenCheckbox.Checked;
            m_config.VSync = checkBoxVSync.Checked;
            GetSelectedRefreshRate();
            GetSelectedBitsPerPixelFormat();

            // Any selection other than the localized "On" text reads as disabled.
            m_config.ShadowsEnabled = m_shadowsCB.SelectedItem.ToString() == GetLocalizedText("On");

            // Reverse lookup: walks the map until the localized text of an entry equals the
            // selected item. If nothing matches, ShaderQuality keeps its previous value.
            foreach (GSGraphicsConfig.eShaderQuality shaderQuality in m_shaderQualityTextDict.Keys)
            {
                if (m_shaderQualityCB.SelectedItem.ToString() == GetLocalizedText(m_shaderQualityTextDict[shaderQuality]))
                {
                    m_config.ShaderQuality = shaderQuality;
                    break;
                }
            }

            foreach (GSGraphicsConfig.eParticleQuality particleQuality in m_particleQualityTextDict.Keys)
            {
                if (m_particleQualityCB.SelectedItem.ToString() == GetLocalizedText(m_particleQualityTextDict[particleQuality]))
                {
                    m_config.ParticleQuality = particleQuality;
                    break;
                }
            }

            m_config.AntialiasingEnabled = m_antialiasingCB.SelectedItem.ToString() == GetLocalizedText("On");
            m_config.DistortionEnabled = m_distortionCB.SelectedItem.ToString() == GetLocalizedText("On");

            // DirectX entries are compared with the raw map strings, matching the unlocalized
            // items InitControls adds.
            if (comboBoxDirectX.SelectedItem != null)
            {
                foreach (GSGraphicsConfig.eDirectX direct3d in m_directXTextDict.Keys)
                {
                    if (comboBoxDirectX.SelectedItem.ToString() == m_directXTextDict[direct3d])
                    {
                        m_config.SelectedDirectX = direct3d;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Reads the selected video mode in the UI.
        /// </summary>
        /// <returns>The Video mode selected in the UI.</returns>
        private SBVideoMode GetSelectedVideoMode()
        {
            // Without a configuration there is no current mode to fall back on, so a
            // default-constructed mode is returned.
            if (m_config == null)
                return new SBVideoMode();

            SBVideoMode toRet = m_config.VideoMode;

            string strResolution = m_resolutionCB.SelectedItem as string;

            // The resolution string gives the size. The format and rate boxes override the parsed
            // values only when they hold a selection (-1 means none). For example, format 32 with
            // no rate selected sets BitsPerPixel to 32 and keeps the parsed rate.
            if (!String.IsNullOrEmpty(strResolution))
            {
                SBVideoMode newVideoMode = SBVideoMode.Parse(strResolution);

                int bitsPerPixel = GetSelectedBitsPerPixelFormat();
                if (bitsPerPixel != -1)
                    newVideoMode.BitsPerPixel = bitsPerPixel;

                int rate = GetSelectedRefreshRate();
                if (rate != -1)
                    newVideoMode.RefreshRate = rate;

                // Aspect ratio is derived again after the size, format and rate are final.
                newVideoMode.ConfigureAspectRatio();
                return newVideoMode;
            }
            // An empty or null resolution selection keeps the configured mode unchanged.
            return toRet;
        }

        /// <summary>
        /// Refresh UI controls
        /// </summary>
        private void UpdateControls()
        {
            // Controls are disabled when no configuration is bound, and enabled again when one is.
            EnableControls(m_config != null);

            if (m_config != null)
            {
                // The resolution group goes first; its selections trigger the list rebuild before
                // the other settings are shown.
                UpdateResolutionUI();
                UpdateShaderQualityUI();
                UpdateShadowsUI();
                UpdateParticuleQualityUI();
                UpdateDistortionUI();
                UpdateAntialiasingUI();
                UpdateDirectXUI();
            }
        }

        /// <summary>
        /// Initializes the list of choices.
        /// </summary>
        private void InitControls()
        {
            m_resolutionCB.Items.Clear();
            // Starts with every known resolution; the filter handlers later narrow this list.
            m_resolutionCB.Items.AddRange(GSGraphicsConfig.Resolutions.ToArray());
            m_aspectRatioCB.Items.Clear();
            m_aspectRatioCB.Items.AddRange(GSGraphicsConfig.AspectRatios.ToArray());
            m_aspectRatioCB.Items.Clear();
            m_aspectRatioCB.Items.AddRange(GSGraphicsConfig.AvailableAspectRatios.ToArray());
            m_shaderQualityCB.Items.Clear();

            foreach (GSGraphicsConfig.eShaderQuality shaderQuality in m_shaderQualityTextDict.Keys)
            {
                m_shaderQualityCB.Items.Add(GetLocalizedText(m_shaderQualityTextDict[shaderQuality]));
            }

            m_particleQualityCB.Items.Clear();
            foreach (GSGraphicsConfig.eParticleQuality particleQuality in m_particleQualityTextDict.Keys)
            {
                m_particleQualityCB.Items.Add(GetLocalizedText(m_particleQualityTextDict[particleQuality]));
            }
            m_shadowsCB.Items.Clear();
            // Each on/off box holds Off at index 0 and On at index 1, both localized.
            m_shadowsCB.Items.Add(GetLocalizedText("Off"));
            m_shadowsCB.Items.Add(GetLocalizedText("On"));
            m_distortionCB.Items.Clear();
            m_distortionCB.Items.Add(GetLocalizedText("Off"));
            m_distortionCB.Items.Add(GetLocalizedText("On"));
            m_antialiasingCB.Items.Clear();
            m_antialiasingCB.Items.Add(GetLocalizedText("Off"));
            m_antialiasingCB.Items.Add(GetLocalizedText("On"));
            m_refreshRateCB.Items.Clear();
            foreach (int rate in GSGraphicsConfig.AvailableRates)
            {
                // Rates are stored as boxed ints so ReadComboBoxSelectedValueAsInt can unbox them
                // and UpdateResolutionUI can select by the mode's int value.
                m_refreshRateCB.Items.Add(rate);
            }
            m_formatCB.Items.Clear();
            m_formatCB.Items.AddRange(new object[] { 16, 32 });
            // Index 1 selects 32 by default. This raises the format change handler, which marks
            // the panel modified and rebuilds the resolution list.
            m_formatCB.SelectedIndex = 1;

            comboBoxDirectX.Items.Clear();
            foreach (GSGraphicsConfig.eDirectX direct3d in m_directXTextDict.Keys)
            {
                // Only the DirectX 9 entry is certain; the second entry exists only if
                // InitTextMapping added it.
                comboBoxDirectX.Items.Add(m_directXTextDict[direct3d]);
            }
        }

        /// <summary>
        /// Get text using localization manager.
        /// </summary>
        /// <param name="_strKey">The text key.</param>
        /// <returns>The localization text.</returns>
        private static string GetLocalizedText(string _strKey)
        {
            // Looks the key up for the current UI culture; ResourceManager.GetString returns null
            // when the key is missing.
            return BravaFen.Properties.Resources.ResourceManager.GetString(_strKey);
        }

        /// <summary>
        /// Updates the UI according to the configuration values.
        /// </summary>
        private void UpdateAntialiasingUI()
        {
            // Selection is by localized text, so the item matches only if InitControls added the
            // same translated string.
            if (m_config.AntialiasingEnabled)
                m_antialiasingCB.SelectedItem = GetLocalizedText("On");
            else
                m_antialiasingCB.SelectedItem = GetLocalizedText("Off");
        }

        /// <summary>
        /// Updates the UI according to the configuration values.
        /// </summary>
        private void UpdateDistortionUI()
        {
            if (m_config.DistortionEnabled)
                m_distortionCB.SelectedItem = GetLocalizedText("On");
            else
                m_distortionCB.SelectedItem = GetLocalizedText("Off");
        }

        /// <summary>
        /// Updates the UI according to the configuration values.
        /// </summary>
        private void UpdateParticuleQualityUI()
        {
            // The map indexer throws KeyNotFoundException if the configuration holds a particle
            // value that has no entry in the map.
            m_particleQualityCB.SelectedItem = GetLocalizedText(m_particleQualityTextDict[m_config.ParticleQuality]);
            m_particleQualityCB.Refresh();
        }

        /// <summary>
        /// Updates the UI according to the configuration values.
        /// </summary>
        private void UpdateShadowsUI()
        {
            if (m_config.ShadowsEnabled)
                m_shadowsCB.SelectedItem = GetLocalizedText("On");
            else
                m_shadowsCB.SelectedItem = GetLocalizedText("Off");
        }


        /// <summary>
        /// Updates the UI according to the configuration values.
        /// </summary>
        private void UpdateShaderQualityUI()
        {
            // Same lookup as for particles: a shader value missing from the map throws instead of
            // leaving the selection alone.
            m_shaderQualityCB.SelectedItem = GetLocalizedText(m_shaderQualityTextDict[m_config.ShaderQuality]);
        }

        private void UpdateDirectXUI()
        {
            // The DirectX 11 entry may be missing from the map, so an unmapped configured value
            // leaves the current selection unchanged instead of throwing.
            if (m_directXTextDict.ContainsKey(m_config.SelectedDirectX))
            {
                comboBoxDirectX.SelectedItem = m_directXTextDict[m_config.SelectedDirectX];
            }
            comboBoxDirectX.Refresh();
        }

        /// <summary>
        /// Updates the resolution UI element according to the current video mode.
        /// </summary>
        private void UpdateResolutionUI()
        {
            SBVideoMode videoMode = m_config.VideoMode;
            m_fullScreenCheckbox.Checked = m_config.FullScreenMode;
            checkBoxVSync.Checked = m_config.VSync;

            // Aspect ratio, format and rate are set before the resolution. Each of these raises a
            // handler that rebuilds the filtered resolution list, so the resolution must come last
            // to be found in the final list.
            string strAspectRatio = videoMode.AspectRatio;
            m_aspectRatioCB.SelectedItem = strAspectRatio;
            m_formatCB.SelectedItem = videoMode.BitsPerPixel;
            m_refreshRateCB.SelectedItem = videoMode.RefreshRate;
            m_resolutionCB.SelectedItem = videoMode.ToStringNoRateNoPixelFormat();
        }

        /// <summary>
        /// Change controls state.
        /// </summary>
        /// <param name="_enabled">True if the controls are enabled.</param>
        private void EnableControls(bool _enabled)
        {
            // Toggles the resolution, shader, shadow, particle, distortion, antialiasing and VSync
            // controls together.
            m_resolutionCB.Enabled = _enabled;
            m_shaderQualityCB.Enabled = _enabled;
            m_shadowsCB.Enabled = _enabled;
            m_particleQualityCB.Enabled = _enabled;
            m_distortionCB.Enabled = _enabled;
            m_antialiasingCB.Enabled = _enabled;
            checkBoxVSync.Enabled = _enabled;
        }

        /// <summary>
        /// Initializes text
        /// </summary>
        private void InitTextMapping()
        {
            m_shaderQualityTextDict.Clear();
            // The string values double as resource keys for GetLocalizedText.
            m_shaderQualityTextDict[GSGraphicsConfig.eShaderQuality.Low] = "Low";
            m_shaderQualityTextDict[GSGraphicsConfig.eShaderQuality.Medium] = "Medium";
            m_shaderQualityTextDict[GSGraphicsConfig.eShaderQuality.High] = "High";

            m_particleQualityTextDict.Clear();
            m_particleQualityTextDict[GSGraphicsConfig.eParticleQuality.half_resolution] = "Half";
            m_particleQualityTextDict[GSGraphicsConfig.eParticleQuality.intermediate] = "Three_Quarter";
            m_particleQualityTextDict[GSGraphicsConfig.eParticleQuality.full_resolution] = "Full";

            m_directXTextDict.Clear();

            m_directXTextDict[GSGraphicsConfig.eDirectX.DX9] = "DirectX 9";

            try
            {
                // The DirectX 11 option is offered only when IsWinXP returns 0. Any exception from
                // that check is swallowed, which leaves DirectX 9 as the only choice.
                if (GSGraphicsConfig.IsWinXP() == 0)
                {
                    m_directXTextDict[GSGraphicsConfig.eDirectX.DX11] = "DirectX 10 & 11";
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Retrieves the setting that the user wants to apply to the rate filter. -1 if this isn't used.
        /// </summary>
        /// <returns>-1 OR an int representing a positive rate.</returns>
        private int GetSelectedRefreshRate()
        {
            // Returns -1 when no rate is selected; RefreshResolutionsFiltersApplied filters by
            // rate only when the value is positive.
            return ReadComboBoxSelectedValueAsInt(m_refreshRateCB);
        }

        /// <summary>
        /// Returns the integer of the selected item inside the combobox. If the value isn't an int or the selected item is
        /// null, return -1
        /// </summary>
        /// <param name="_cb"></param>
        /// <returns></returns>
        private int ReadComboBoxSelectedValueAsInt(ComboBox _cb)
        {
            // Unboxes the selected item: a boxed 60 gives 60, and no selection gives null and so
            // -1. It relies on the box holding only ints.
            int? store = (int?)_cb.SelectedItem;
            int toRet = -1;
            if (store != null)
                toRet = store.Value;
            return toRet;
        }

        /// <summary>
        /// Refresh the resolutions depending on the aspect ratio, bit per pixels and refresh rate.
        /// </summary>
        private void RefreshResolutionsFiltersApplied()
        {
            //Filter the available videomodes to get the ones with the given refresh rate
            List<SBVideoMode> filteredBySelectedRate = GSGraphicsConfig.VideoModes;
            // A value of -1 or 0 skips the rate filter, so every known mode takes part.
            int selectedRate = GetSelectedRefreshRate();

            if (selectedRate > 0)
            {
                filteredBySelectedRate = GSGraphicsConfig.GetVideoModesWithRefreshRate(selectedRate);
            }

            // The aspect ratio and pixel format filters always run, passing the values as read,
            // including null or -1.
            string aspectRatioSelected = GetSelectedAspectRatio();
            filteredBySelectedRate = GSGraphicsConfig.GetVideoModesWithAspectRatio(aspectRatioSelected, filteredBySelectedRate);
            int bitsPerPixel = GetSelectedBitsPerPixelFormat();
            filteredBySelectedRate = GSGraphicsConfig.GetVideoModesWithPixelFormat(bitsPerPixel, filteredBySelectedRate);
            // Sorting by resolution before conversion keeps the dropdown ordered by size.
            filteredBySelectedRate.Sort(GSGraphicsConfig.CompareVideoModesByResolution);

            List<string> strResolutionWithoutRate = new List<string>();
            foreach (SBVideoMode vm in filteredBySelectedRate)
            {
                // Modes that differ only in rate or format produce the same string. Two 60 Hz and
                // 75 Hz modes of one size collapse into a single entry when no rate filter is set.
                strResolutionWithoutRate.Add(vm.ToStringNoRateNoPixelFormat());
            }

            ///Update the resolutions.
            {
                // The old selection is saved before Clear, which empties the list and drops the
                // selection.
                string strResolutionSelected = m_resolutionCB.SelectedItem as string;

                ///Remove old items
                m_resolutionCB.Items.Clear();
                {
                    //Iterate on the available videomodes and map their easier representation
                    foreach (string strResolution in strResolutionWithoutRate)
                    {
                        //Make sure that this entry doesn't already exist
                        bool canAdd = true;
                        {
                            // Duplicate strings from the conversion above are skipped so each size
                            // appears once.
                            canAdd = !m_resolutionCB.Items.Contains(strResolution);
                        }


                        if (canAdd)
                        {
                            m_resolutionCB.Items.Add(strResolution);
                        }
                    }

                    //Try to set the previous selected item and return
                    if (!String.IsNullOrEmpty(strResolutionSelected) && m_resolutionCB.Items.Contains(strResolutionSelected))
                    {
                        // The previous resolution survives the filter change when it is still
                        // offered.
                        m_resolutionCB.SelectedItem = strResolutionSelected;
                        m_resolutionCB.Text = strResolutionSelected;
                        ValidateSavePossible();
                        return;
                    }

                    //Else select the first element if any
                    if (m_resolutionCB.Items.Count > 0)
                    {
                        // Otherwise the smallest remaining resolution, first after the sort,
                        // becomes the selection.
                        strResolutionSelected = m_resolutionCB.Items[0] as string;
                        m_resolutionCB.SelectedItem = strResolutionSelected;
                        m_resolutionCB.Text = strResolutionSelected;

                        ValidateSavePossible();
                        return;
                    }
                }
                //Else try to set the current mode we are using
                {
                    // Reached only when no mode survives the filters. ValidateSavePossible then
                    // sees an empty resolution list and disables saving.
                    SBVideoMode currentVM = GetSelectedVideoMode();
                    {
                        string strCurrent = currentVM.ToStringNoRateNoPixelFormat();

                        if (m_resolutionCB.Items.Contains(strCurrent))
                        {
                            m_resolutionCB.SelectedItem = strCurrent;
                        }
                        ValidateSavePossible();
                    }
                }
            }
        }

        /// <summary>
        /// Read the current selected format.
        /// </summary>
        /// <returns>An int that is the value of the format selected.</returns>
        private int GetSelectedBitsPerPixelFormat()
        {
            // Returns 16 or 32 from the format box, or -1 when nothing is selected.
            return ReadComboBoxSelectedValueAsInt(m_formatCB);
        }

        /// <summary>
        /// Get selected aspect ratio.
        /// </summary>
        /// <returns>String containing the user's aspect ratio.</returns>
        private string GetSelectedAspectRatio()
        {
            // Returns null when nothing is selected, because the cast uses "as".
            string toRet = m_aspectRatioCB.SelectedItem as string;
            return toRet;
        }

        /// <summary>
        /// Allows the save button to be used.
        /// </summary>
        private void ValidateSavePossible()
        {
            // Saving is allowed only when the resolution, aspect ratio and refresh rate boxes all
            // have items and a resolution is selected.
            bool canSave = m_resolutionCB.Items.Count > 0;
            canSave &= m_aspectRatioCB.Items.Count > 0;
            canSave &= m_refreshRateCB.Items.Count > 0;
            canSave &= m_resolutionCB.SelectedItem != null;
            // Depends on GSMainForm.Instance being set before any handler that reaches this point
            // runs.
            GSMainForm.Instance.SetSaveEnabled(canSave);
        }

        /// <summary>
        /// Initializes the events of the controls.
        /// </summary>
        private void InitEvents()
        {
            // These handlers only mark the panel modified. The resolution, format, rate, aspect
            // ratio, DirectX and VSync controls are wired in InitializeComponent to handlers with
            // extra work.
            m_shadowsCB.SelectedValueChanged += new EventHandler(OnControl_SelectedValueModified);
            m_antialiasingCB.SelectedValueChanged += new EventHandler(OnControl_SelectedValueModified);
            m_particleQualityCB.SelectedValueChanged += new EventHandler(OnControl_SelectedValueModified);
            m_distortionCB.SelectedValueChanged += new EventHandler(OnControl_SelectedValueModified);
            m_shaderQualityCB.SelectedValueChanged += new EventHandler(OnControl_SelectedValueModified);
            m_fullScreenCheckbox.CheckedChanged += new EventHandler(OnControl_SelectedValueModified);
        }

        /// <summary>
        /// Any of the three filter boxes changing rebuilds the resolution list, which can replace
        /// the selected resolution.
        /// </summary>
        private void OnAspectRatioCB_SelectedValueChanged(object sender, EventArgs e)
        {
            m_modified = true;
            RefreshResolutionsFiltersApplied();
        }

        private void OnFormatCB_SelectedValueChanged(object sender, EventArgs e)
        {
            m_modified = true;
            RefreshResolutionsFiltersApplied();
        }

        private void OnRefreshRateCB_SelectedValueChanged(object sender, EventArgs e)
        {
            m_modified = true;
            RefreshResolutionsFiltersApplied();
        }

        /// <summary>
        /// A new resolution may be null after a rebuild, so the save state is rechecked.
        /// </summary>
        private void m_resolutionCB_SelectedValueChanged(object sender, EventArgs e)
        {
            m_modified = true;
            ValidateSavePossible();
        }

        private void OnVSyncCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            m_modified = true;
        }

        /// <summary>
        /// Bound to SelectedIndexChanged rather than SelectedValueChanged like the other boxes.
        /// </summary>
        private void comboBoxDirectX_SelectedIndexChanged(object sender, EventArgs e)
        {
            m_modified = true;
            ValidateSavePossible();
        }

        private void OnControl_SelectedValueModified(object sender, EventArgs e)
        {
            m_modified = true;
        }

        #region Components

        /// <summary>
        /// Holds designer-created components released in Dispose; it is never assigned here, so it
        /// stays null.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox m_resolutionCB;
        private System.Windows.Forms.ComboBox m_shaderQualityCB;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox m_shadowsCB;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox m_particleQualityCB;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ComboBox m_distortionCB;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ComboBox m_antialiasingCB;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.ComboBox m_aspectRatioCB;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.CheckBox m_fullScreenCheckbox;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.ComboBox m_refreshRateCB;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.ComboBox m_formatCB;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.CheckBox checkBoxVSync;
        private System.Windows.Forms.ComboBox comboBoxDirectX;
        private System.Windows.Forms.Label label10;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Managed components are released only on an explicit Dispose, not during
            // finalization.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout is suspended while the controls are created and added, then resumed once. Sizes,
        /// positions and texts come from the culture-specific resources applied to each control.
        /// Each combo box uses DropDownList, so a selection is always one of its items. The VSync
        /// box starts checked until UpdateResolutionUI copies the configured value.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GSGraphicsUserControl));
            this.label1 = new System.Windows.Forms.Label();
            this.m_resolutionCB = new System.Windows.Forms.ComboBox();
            this.m_shaderQualityCB = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.m_shadowsCB = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.m_particleQualityCB = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.m_distortionCB = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.m_antialiasingCB = new System.Windows.Forms.ComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.m_aspectRatioCB = new System.Windows.Forms.ComboBox();
            this.label7 = new System.Windows.Forms.Label();
            this.m_fullScreenCheckbox = new System.Windows.Forms.CheckBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.comboBoxDirectX = new System.Windows.Forms.ComboBox();
            this.label10 = new System.Windows.Forms.Label();
            this.checkBoxVSync = new System.Windows.Forms.CheckBox();
            this.m_formatCB = new System.Windows.Forms.ComboBox();
            this.label9 = new System.Windows.Forms.Label();
            this.m_refreshRateCB = new System.Windows.Forms.ComboBox();
            this.label8 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AccessibleDescription = null;
            this.label1.AccessibleName = null;
            resources.ApplyResources(this.label1, "label1");
            this.label1.Font = null;
            this.label1.Name = "label1";
            // 
            // m_resolutionCB
            // 
            this.m_resolutionCB.AccessibleDescription = null;
            this.m_resolutionCB.AccessibleName = null;
            resources.ApplyResources(this.m_resolutionCB, "m_resolutionCB");
            this.m_resolutionCB.BackgroundImage = null;
            this.m_resolutionCB.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_resolutionCB.Font = null;
            this.m_resolutionCB.FormattingEnabled = true;
            this.m_resolutionCB.Name = "m_resolutionCB";
            this.m_resolutionCB.SelectedValueChanged += new System.EventHandler(this.m_resolutionCB_SelectedValueChanged);
            // 
            // m_shaderQualityCB
            // 
            this.m_shaderQualityCB.AccessibleDescription = null;
            this.m_shaderQualityCB.AccessibleName = null;
            resources.ApplyResources(this.m_shaderQualityCB, "m_shaderQualityCB");
            this.m_shaderQualityCB.BackgroundImage = null;
            this.m_shaderQualityCB.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_shaderQualityCB.Font = null;
            this.m_shaderQualityCB.FormattingEnabled = true;
            this.m_shaderQualityCB.Name = "m_shaderQualityCB";
            // 
            // label2
            // 
            this.label2.AccessibleDescription = null;
            this.label2.AccessibleName = null;
            resources.ApplyResources(this.label2, "label2");
            this.label2.Font = null;
            this.label2.Name = "label2";
            // 
            // m_shadowsCB
            // 
            this.m_shadowsCB.AccessibleDescription = null;
            this.m_shadowsCB.AccessibleName = null;
            resources.ApplyResources(this.m_shadowsCB, "m_shadowsCB");
            this.m_shadowsCB.BackgroundImage = null;
            this.m_shadowsCB.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_shadowsCB.Font = null;
            this.m_shadowsCB.FormattingEnabled = true;
            this.m_shadowsCB.Name = "m_shadowsCB";
            // 
            // label3
            // 
            this.label3.AccessibleDescription = null;
            this.label3.AccessibleName = null;
            resources.ApplyResources(this.label3, "label3");
            this.label3.Font = null;
            this.label3.Name = "label3";
            // 
            // m_particleQualityCB
            // 
            this.m_particleQualityCB.AccessibleDescription = null;
            this.m_particleQualityCB.AccessibleName = null;
            resources.ApplyResources(this.m_particleQualityCB, "m_particleQualityCB");
            this.m_particleQualityCB.BackgroundImage = null;
            this.m_particleQualityCB.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_particleQualityCB.Font = null;
            this.m_particleQualityCB.FormattingEnabled = true;
            this.m_particleQualityCB.Name = "m_particleQualityCB";
            // 
            // label4
            // 
            this.label4.AccessibleDescription = null;
            this.label4.AccessibleName = null;
            resources.ApplyResources(this.label4, "label4");
            this.label4.Font = null;
            this.label4.Name = "label4";
            // 
            // m_distortionCB
            // 
            this.m_distortionCB.AccessibleDescription = null;
            this.m_distortionCB.AccessibleName = null;
            resources.ApplyResources(this.m_distortionCB, "m_distortionCB");
            this.m_distortionCB.BackgroundImage = null;
            this.m_distortionCB.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_distortionCB.Font = null;
            this.m_distortionCB.FormattingEnabled = true;
            this.m_distortionCB.Name = "m_distortionCB";
            // 
            // label5
            // 
            this.label5.AccessibleDescription = null;
            this.label5.AccessibleName = null;
            resources.ApplyResources(this.label5, "label5");
            this.label5.Font = null;
            this.label5.Name = "label5";
            // 
            // m_antialiasingCB
            // 
            this.m_antialiasingCB.AccessibleDescription = null;
            this.m_antialiasingCB.AccessibleName = null;
            resources.ApplyResources(this.m_antialiasingCB, "m_antialiasingCB");
            this.m_antialiasingCB.BackgroundImage = null;
            this.m_antialiasingCB.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_antialiasingCB.Font = null;
            this.m_antialiasingCB.FormattingEnabled = true;
            this.m_antialiasingCB.Name = "m_antialiasingCB";
            // 
            // label6
            // 
            this.label6.AccessibleDescription = null;
            this.label6.AccessibleName = null;
            resources.ApplyResources(this.label6, "label6");
            this.label6.Font = null;
            this.label6.Name = "label6";
            // 
            // m_aspectRatioCB
            // 
            this.m_aspectRatioCB.AccessibleDescription = null;
            this.m_aspectRatioCB.AccessibleName = null;
            resources.ApplyResources(this.m_aspectRatioCB, "m_aspectRatioCB");
            this.m_aspectRatioCB.BackgroundImage = null;
            this.m_aspectRatioCB.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_aspectRatioCB.Font = null;
            this.m_aspectRatioCB.FormattingEnabled = true;
            this.m_aspectRatioCB.Name = "m_aspectRatioCB";
            this.m_aspectRatioCB.SelectedValueChanged += new System.EventHandler(this.OnAspectRatioCB_SelectedValueChanged);
            // 
            // label7
            // 
            this.label7.AccessibleDescription = null;
            this.label7.AccessibleName = null;
            resources.ApplyResources(this.label7, "label7");
            this.label7.Font = null;
            this.label7.Name = "label7";
            // 
            // m_fullScreenCheckbox
            // 
            this.m_fullScreenCheckbox.AccessibleDescription = null;
            this.m_fullScreenCheckbox.AccessibleName = null;
            resources.ApplyResources(this.m_fullScreenCheckbox, "m_fullScreenCheckbox");
            this.m_fullScreenCheckbox.BackgroundImage = null;
            this.m_fullScreenCheckbox.Font = null;
            this.m_fullScreenCheckbox.Name = "m_fullScreenCheckbox";
            this.m_fullScreenCheckbox.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.AccessibleDescription = null;
            this.groupBox1.AccessibleName = null;
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.BackgroundImage = null;
            this.groupBox1.Controls.Add(this.comboBoxDirectX);
            this.groupBox1.Controls.Add(this.label10);
            this.groupBox1.Controls.Add(this.checkBoxVSync);
            this.groupBox1.Controls.Add(this.m_formatCB);
            this.groupBox1.Controls.Add(this.label9);
            this.groupBox1.Controls.Add(this.m_refreshRateCB);
            this.groupBox1.Controls.Add(this.label8);
            this.groupBox1.Controls.Add(this.m_resolutionCB);
            this.groupBox1.Controls.Add(this.m_fullScreenCheckbox);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.m_aspectRatioCB);
            this.groupBox1.Controls.Add(this.label7);
            this.groupBox1.Font = null;
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // comboBoxDirectX
            // 
            this.comboBoxDirectX.AccessibleDescription = null;
            this.comboBoxDirectX.AccessibleName = null;
            resources.ApplyResources(this.comboBoxDirectX, "comboBoxDirectX");
            this.comboBoxDirectX.BackgroundImage = null;
            this.comboBoxDirectX.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxDirectX.Font = null;
            this.comboBoxDirectX.FormattingEnabled = true;
            this.comboBoxDirectX.Name = "comboBoxDirectX";
            this.comboBoxDirectX.SelectedIndexChanged += new System.EventHandler(this.comboBoxDirectX_SelectedIndexChanged);
            // 
            // label10
            // 
            this.label10.AccessibleDescription = null;
            this.label10.AccessibleName = null;
            resources.ApplyResources(this.label10, "label10");
            this.label10.Font = null;
            this.label10.Name = "label10";
            // 
            // checkBoxVSync
            // 
            this.checkBoxVSync.AccessibleDescription = null;
            this.checkBoxVSync.AccessibleName = null;
            resources.ApplyResources(this.checkBoxVSync, "checkBoxVSync");
            this.checkBoxVSync.BackgroundImage = null;
            this.checkBoxVSync.Checked = true;
            this.checkBoxVSync.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxVSync.Font = null;
            this.checkBoxVSync.Name = "checkBoxVSync";
            this.checkBoxVSync.UseVisualStyleBackColor = true;
            this.checkBoxVSync.CheckedChanged += new System.EventHandler(this.OnVSyncCheckBox_CheckedChanged);
            // 
            // m_formatCB
            // 
            this.m_formatCB.AccessibleDescription = null;
            this.m_formatCB.AccessibleName = null;
            resources.ApplyResources(this.m_formatCB, "m_formatCB");
            this.m_formatCB.BackgroundImage = null;
            this.m_formatCB.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_formatCB.Font = null;
            this.m_formatCB.FormattingEnabled = true;
            this.m_formatCB.Name = "m_formatCB";
            this.m_formatCB.SelectedValueChanged += new System.EventHandler(this.OnFormatCB_SelectedValueChanged);
            // 
            // label9
            // 
            this.label9.AccessibleDescription = null;
            this.label9.AccessibleName = null;
            resources.ApplyResources(this.label9, "label9");
            this.label9.Font = null;
            this.label9.Name = "label9";
            // 
            // m_refreshRateCB
            // 
            this.m_refreshRateCB.AccessibleDescription = null;
            this.m_refreshRateCB.AccessibleName = null;
            resources.ApplyResources(this.m_refreshRateCB, "m_refreshRateCB");
            this.m_refreshRateCB.BackgroundImage = null;
            this.m_refreshRateCB.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_refreshRateCB.Font = null;
            this.m_refreshRateCB.FormattingEnabled = true;
            this.m_refreshRateCB.Name = "m_refreshRateCB";
            this.m_refreshRateCB.SelectedValueChanged += new System.EventHandler(this.OnRefreshRateCB_SelectedValueChanged);
            // 
            // label8
            // 
            this.label8.AccessibleDescription = null;
            this.label8.AccessibleName = null;
            resources.ApplyResources(this.label8, "label8");
            this.label8.Font = null;
            this.label8.Name = "label8";
            // 
            // groupBox2
            // 
            this.groupBox2.AccessibleDescription = null;
            this.groupBox2.AccessibleName = null;
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.BackgroundImage = null;
            this.groupBox2.Controls.Add(this.m_particleQualityCB);
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Controls.Add(this.m_antialiasingCB);
            this.groupBox2.Controls.Add(this.label6);
            this.groupBox2.Controls.Add(this.m_shaderQualityCB);
            this.groupBox2.Controls.Add(this.label3);
            this.groupBox2.Controls.Add(this.m_distortionCB);
            this.groupBox2.Controls.Add(this.m_shadowsCB);
            this.groupBox2.Controls.Add(this.label5);
            this.groupBox2.Controls.Add(this.label4);
            this.groupBox2.Font = null;
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // GSGraphicsUserControl
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = BravaFen.Properties.Resources.Graphics_backg;
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Font = null;
            this.Name = "GSGraphicsUserControl";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
