using System;
using System.Collections.Generic;

namespace BravaFen.ConfigData
{
    /// <summary>
    /// The costumes offered on the Costumes page and the one chosen. The choice is stored in the
    /// unlock file by GSMainForm.
    /// </summary>
    public class GSCostumeConfig
    {
        #region Private

        private List<string> m_costumes = new List<string> { "Original", "AngelDevil", "KickstarterLORVOZA", "LinkCrow" };
        private string m_selectedCostume = "";

        #endregion

        #region Properties

        /// <summary>
        /// Names of the allowed costumes, as GSCostumesUserControl knows them.
        /// </summary>
        public List<string> Costumes
        {
            get { return m_costumes; }
            set { m_costumes = value; }
        }

        public string SelectedCostume
        {
            get { return m_selectedCostume; }
            set { m_selectedCostume = value; }
        }

        #endregion
    }
}
