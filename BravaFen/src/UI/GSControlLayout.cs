using System;
using System.Collections.Generic;
using System.IO;

using BravaFen.ConfigData;

namespace BravaFen.UI
{
    /// <summary>
    /// One input layout shown in the Controls tab: its config, the file it was read from and one
    /// GSInputSetUserControl row per game control. Rows of a read-only layout can't be edited.
    /// </summary>
    public class GSControlLayout
    {
        #region Private

        private GSControlsConfig m_config = null;
        private bool m_readOnly;
        private Dictionary<GSControlsConfig.eGameControls, GSInputSetUserControl> m_views = new Dictionary<GSControlsConfig.eGameControls, GSInputSetUserControl>();
        private string m_fullPath = "";
        private string m_filename = "";
        private bool m_isUserDefined = false;

        #endregion

        #region Constructors

        /// <summary>
        /// _config may be null: the layout then has no rows until a config is set.
        /// </summary>
        public GSControlLayout(GSControlsConfig _config, bool _readOnly)
        {
            m_readOnly = _readOnly;
            Config = _config;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Setting the config rebuilds the rows.
        /// </summary>
        public GSControlsConfig Config
        {
            get { return m_config; }
            set
            {
                m_config = value;
                UpdateViews();
            }
        }

        /// <summary>
        /// One row per game control, in display order.
        /// </summary>
        public Dictionary<GSControlsConfig.eGameControls, GSInputSetUserControl> Views
        {
            get { return m_views; }
        }

        /// <summary>
        /// The file name alone, as inputconfig.ini stores it.
        /// </summary>
        public string Filename
        {
            get { return m_filename; }
            set { m_filename = value; }
        }

        public string FullPath
        {
            get { return m_fullPath; }
            set { m_fullPath = value; }
        }

        /// <summary>
        /// True when the file lies in the user folder, so the player may remove it.
        /// </summary>
        public bool IsUserDefined
        {
            get { return m_isUserDefined; }
            set { m_isUserDefined = value; }
        }

        #endregion

        #region API functions

        /// <summary>
        /// Takes a copy of the source's bindings, so editing this layout leaves the source as it
        /// was.
        /// </summary>
        public void Apply(GSControlLayout _source)
        {
            Config = GSControlsConfig.FromConfig(_source.Config);
        }

        #endregion

        #region Private methods

        /// <summary>
        /// The Dash row is slaved to the Swirl row: in the one button mode the Swirl row copies its
        /// bindings to Dash.
        /// </summary>
        private void UpdateViews()
        {
            m_views.Clear();

            if (m_config == null)
            {
                return;
            }

            foreach (GSControlsConfig.eGameControls control in Enum.GetValues(typeof(GSControlsConfig.eGameControls)))
            {
                if (m_config.Controls.ContainsKey(control))
                {
                    GSInputSetUserControl view = new GSInputSetUserControl(m_config, control, m_config.Controls[control], m_readOnly);
                    view.Enabled = !m_readOnly;
                    m_views[control] = view;
                }
            }

            if (m_views.ContainsKey(GSControlsConfig.eGameControls.Swirl) && m_views.ContainsKey(GSControlsConfig.eGameControls.Dash))
            {
                m_views[GSControlsConfig.eGameControls.Swirl].SlavedInputSets.Add(m_views[GSControlsConfig.eGameControls.Dash]);
            }
        }

        #endregion
    }
}
