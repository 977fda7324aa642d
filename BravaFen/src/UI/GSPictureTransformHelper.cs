using System;
using System.Drawing;

namespace BravaFen.UI
{
    /// <summary>
    /// Maps the picture shown in the texture tool to the control that draws it: the picture is
    /// fitted inside the rendering size less a margin on each side, keeps its aspect ratio and is
    /// centred.
    /// </summary>
    public class GSPictureTransformHelper
    {
        #region Private

        private Size m_renderingSize;
        private Size m_pictureSize = Size.Empty;
        private int m_margin;

        #endregion

        #region Constructors

        public GSPictureTransformHelper(Size _renderingSize, int _margin)
        {
            m_renderingSize = _renderingSize;
            m_margin = _margin;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Size of the control that draws the picture.
        /// </summary>
        public Size RenderingSize
        {
            get { return m_renderingSize; }
            set { m_renderingSize = value; }
        }

        /// <summary>
        /// Size of the picture in its own pixels.
        /// </summary>
        public Size PictureSize
        {
            get { return m_pictureSize; }
            set { m_pictureSize = value; }
        }

        #endregion

        #region API functions

        /// <summary>
        /// Control pixels per picture pixel, and the picture side that limits the fit. An empty
        /// picture gives 1.
        /// </summary>
        public float GetPictureScalingFactor(out GSTextureToolUserControl.eScalingAxis _scalingAxis)
        {
            _scalingAxis = GSTextureToolUserControl.eScalingAxis.Scaling_Width;
            if (m_pictureSize.Width <= 0 || m_pictureSize.Height <= 0)
            {
                return 1.0f;
            }

            float widthScale = (float)(m_renderingSize.Width - 2 * m_margin) / m_pictureSize.Width;
            float heightScale = (float)(m_renderingSize.Height - 2 * m_margin) / m_pictureSize.Height;
            if (heightScale < widthScale)
            {
                _scalingAxis = GSTextureToolUserControl.eScalingAxis.Scaling_Height;
                return heightScale;
            }

            return widthScale;
        }

        /// <summary>
        /// The same rectangle in control coordinates.
        /// </summary>
        public Rectangle GetDrawingRectangleFromPictureRectangle(Rectangle _pictureRectangle)
        {
            GSTextureToolUserControl.eScalingAxis scalingAxis;
            float scale = GetPictureScalingFactor(out scalingAxis);

            float offsetX = (m_renderingSize.Width - m_pictureSize.Width * scale) / 2.0f;
            float offsetY = (m_renderingSize.Height - m_pictureSize.Height * scale) / 2.0f;

            return new Rectangle((int)Math.Round(offsetX + _pictureRectangle.X * scale),
                                 (int)Math.Round(offsetY + _pictureRectangle.Y * scale),
                                 (int)Math.Round(_pictureRectangle.Width * scale),
                                 (int)Math.Round(_pictureRectangle.Height * scale));
        }

        /// <summary>
        /// The largest square inside the picture, centred, in picture pixels.
        /// </summary>
        public Rectangle GetPictureLargestSquare()
        {
            int side = Math.Min(m_pictureSize.Width, m_pictureSize.Height);
            return new Rectangle((m_pictureSize.Width - side) / 2, (m_pictureSize.Height - side) / 2, side, side);
        }

        #endregion
    }
}
