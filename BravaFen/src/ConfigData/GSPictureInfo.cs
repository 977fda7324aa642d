using System;
using System.Drawing;

namespace BravaFen.ConfigData
{
    /// <summary>
    /// One portrait picture: the picture the player chose, the name of the crop written in the
    /// portrait folder, the world it belongs to and the square chosen in the source picture. A
    /// value type: callers pass it by ref and copy it back.
    /// </summary>
    public struct GSPictureInfo
    {
        #region Public fields

        /// <summary>
        /// The chosen square in source picture pixels. Its members are assigned one by one.
        /// </summary>
        public Rectangle Area;

        #endregion

        #region Properties

        public string SourceImageFilename { get; set; }

        public string OutputFilename { get; set; }

        public GSPortraitConfig.ePictureWorld World { get; set; }

        #endregion
    }
}
