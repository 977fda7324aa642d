using System;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;

namespace BravaFen.UI
{
	/// <summary>
	/// The GSTextureToolUserControl form is used to import a picture on the user disk, crop and resize it
	/// to create a texture that can be used with the GS
	/// </summary>
	public partial class GSTextureToolUserControl : System.Windows.Forms.Form
	{
		/// <summary>
		/// Local enumeration used to keep trace of the scaling axis when we need to resize the picture
		/// </summary>
		public enum eScalingAxis
		{
			/// <summary>
			/// apply the scale using the picture width
			/// </summary>
			Scaling_Width,

			/// <summary>
			/// apply the scale using the picture height
			/// </summary>
			Scaling_Height
		}

		public enum eSelectionMode
		{
			None,
			Moving,
			Resizing
		}

		private const int PICTURE_MARGIN = 5;
		//at first I've tried different texture resolution. Because of the way the picturebox works keeping the ration it
		// aways ends up using arbitrary texture resolution that can't always be used on the Gamescope (like 616x625 for example).
		// I've decided to go with a fix 512x512 resolution which should be valid for a game scope texture.
		private const int OUTPUT_SIZE = 512;

		private Bitmap m_bitmap = null;
		private string m_imageFilename = "";
		private bool m_mouseDown = false;
		/// <summary>
		/// This is the position at mouse down, not at the previous move.
		/// </summary>
		private Point m_mouseLastPosition = new Point(0, 0);
		private eSelectionMode m_selectionMode = eSelectionMode.None;
		private Bitmap m_selectedPicture = null;
		
		/// <summary>
		/// This area is in picture pixel coordinates and is converted to control coordinates only
		/// for drawing and hit tests.
		/// </summary>
		Rectangle m_selectedPictureArea = new Rectangle();
		Rectangle m_lastPictureArea = new Rectangle();
		GSPictureTransformHelper m_transformHelper = new GSPictureTransformHelper(new Size(100, 100), PICTURE_MARGIN);

		/// <summary>
		/// Default constructor
		/// </summary>
		public GSTextureToolUserControl()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Gets or sets the current image filename
		/// </summary>
		public string ImageFilename
		{
			get { return m_imageFilename; }
			set {m_imageFilename = value; }
		}

		/// <summary>
		/// Gets or sets the selected picture (transformed to produce a GS compatible output)
		/// </summary>
		public System.Drawing.Bitmap SelectedPicture
		{
			get { return m_selectedPicture; }
			set { m_selectedPicture = value; }
		}

		/// <summary>
		/// Gets or sets the selected picture rectangle area
		/// </summary>
		public System.Drawing.Rectangle SelectedPictureArea
		{
			get { return m_selectedPictureArea; }
			set {m_selectedPictureArea = value; }
		}

		/// <summary>
		/// Called in the the show event (when window is about to be shown)
		/// </summary>
		/// <param name="e"></param>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			m_transformHelper.RenderingSize = pictureBox1.ClientSize;

			// Load initial picture
			if(!string.IsNullOrEmpty(m_imageFilename) && System.IO.File.Exists(m_imageFilename))
			{
				// A missing or unreadable file leaves the dialog open with no picture.
				try
				{
					m_bitmap = System.Drawing.Bitmap.FromFile(m_imageFilename) as Bitmap;
				
					//We need to update the size here to support the the m_transformHelper handling geometry of the picture
					m_transformHelper.PictureSize = m_bitmap.Size;
				}
				catch(Exception)
				{
					//file not found, or invalid?
				}
			}
		}

		/// <summary>
		/// Called representing the current selection rectangle
		/// </summary>
		/// <param name="_graphics"></param>
		private void DrawSelectionRectangle(Graphics _graphics)
		{
			Rectangle r = m_transformHelper.GetDrawingRectangleFromPictureRectangle(m_selectedPictureArea);
			Pen p = new Pen(Brushes.Red, 2.0f);
			_graphics.DrawRectangle(p, r);

			// draw corner rectangle for manipulation
			Point position = new Point(r.X + r.Width - PICTURE_MARGIN - 3, r.Y + r.Height - PICTURE_MARGIN - 3);
			Point position2 = new Point(r.X + r.Width + PICTURE_MARGIN, r.Y + r.Height + PICTURE_MARGIN);

			_graphics.DrawLine(p, position, position2);

			Point p1 = position;
			Point p2 = position;

			p1.Y += PICTURE_MARGIN;
			p2.X += PICTURE_MARGIN;

			_graphics.DrawLine(p, position, p1);
			_graphics.DrawLine(p, position, p2);

			p1 = position2;
			p2 = position2;

			p1.Y -= PICTURE_MARGIN;
			p2.X -= PICTURE_MARGIN;

			_graphics.DrawLine(p, position2, p1);
			_graphics.DrawLine(p, position2, p2);
			p.Dispose();
		}

		/// <summary>
		/// Method called to render the current selected picture
		/// </summary>
		/// <param name="_graphics"></param>
		private void DrawPicture(Graphics _graphics)
		{
			int w = pictureBox1.Width;
			int h = pictureBox1.Height;
			Rectangle imageArea = m_transformHelper.GetDrawingRectangleFromPictureRectangle(new Rectangle(new Point(0, 0), m_bitmap.Size));

			_graphics.DrawImage(m_bitmap, imageArea);
		}

		private void buttonSelectImage_Click(object sender, EventArgs e)
		{
			OpenFileDialog d = new OpenFileDialog();

			// we want .tga and .png technically, but let all files be visible to the user

			// open the picture
			DialogResult r = d.ShowDialog();
			if (r == DialogResult.Cancel)
				return;

			// Load initial picture
			string filename = d.FileName;
			Bitmap newPicture = null;

			try
			{
				newPicture = System.Drawing.Bitmap.FromFile(filename) as Bitmap;
			}
			catch (Exception)
			{
				newPicture = null;
				//file not found, or invalid format

				return;
			}

			// The "as Bitmap" cast gives null for images that are not bitmaps, such as metafiles.
			if (newPicture == null)
				return;

			// The old bitmap is disposed only after the new one has loaded, so a failed load keeps
			// the current picture.
			if (m_bitmap != null)
				m_bitmap.Dispose();

			m_bitmap = newPicture;
			m_imageFilename = filename;

			m_transformHelper.PictureSize = m_bitmap.Size;
			m_transformHelper.RenderingSize = pictureBox1.ClientSize;
			// Choosing a new file resets the selection. On load, the area set through
			// SelectedPictureArea is kept instead.
			m_selectedPictureArea = m_transformHelper.GetPictureLargestSquare();
			pictureBox1.Invalidate();
		}


		private void buttonOnOk(object sender, EventArgs e)
		{
			// With no picture, SelectedPicture is left unchanged. The dialog still closes with OK,
			// because that button carries DialogResult.OK.
			if (m_bitmap == null)
				return;

			// create the final picture
			Bitmap result = new Bitmap(OUTPUT_SIZE, OUTPUT_SIZE);
			Graphics resizeGraphic = Graphics.FromImage(result);
			// The source rectangle is in picture pixels and is stretched to 512x512. The selection
			// is kept square, so the aspect ratio is preserved.
			resizeGraphic.DrawImage(m_bitmap, new Rectangle(0, 0, result.Width, result.Height), m_selectedPictureArea, GraphicsUnit.Pixel);
			resizeGraphic.Dispose();

			// dispose previous image
			if (SelectedPicture != null)
				SelectedPicture.Dispose();

			SelectedPicture = result;
		}

		private void pictureBox1_Paint(object sender, PaintEventArgs e)
		{
			//Update the computed size
			Graphics graphics = e.Graphics;

			if (m_bitmap == null)
				return;

			// The sizes are refreshed on every paint so the screen-to-picture mapping follows the
			// current control and bitmap.
			m_transformHelper.RenderingSize = pictureBox1.ClientSize;
			m_transformHelper.PictureSize = m_bitmap.Size;

			DrawPicture(graphics);
			DrawSelectionRectangle(graphics);
		}

		private void pictureBox1_MouseDown(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				// Only the first left press takes the snapshot. Any other button cancels the drag.
				if (!m_mouseDown)
				{
					m_mouseLastPosition = e.Location;
					m_lastPictureArea = m_selectedPictureArea;
					m_mouseDown = true;
				}
			}
			else
			{
				m_mouseDown = false;
				m_selectionMode = eSelectionMode.None;
			}
		}

		private void pictureBox1_MouseMove(object sender, MouseEventArgs e)
		{
			Point position = e.Location;
			bool adjustingSelectedRectangle = false;

			// determine the cursor
			if (m_selectionMode == eSelectionMode.None)
			{
				Rectangle r = m_transformHelper.GetDrawingRectangleFromPictureRectangle(m_selectedPictureArea);

				//check if the mouse is on the scale handle (bottom right corner rectangle)
				if (Math.Abs(position.X - r.Right) < 25 && Math.Abs(position.Y - r.Bottom) < 25)
				{
					// we are close to the handler
					adjustingSelectedRectangle = true;

					// change cursor
					this.Cursor = Cursors.SizeNWSE;

					// see if resizing
					if (m_mouseDown)
					{
						// start resizing
						m_selectionMode = eSelectionMode.Resizing;
					}
				}
				else
				{
					// mouse over rectangle ?
					Rectangle mouse = new Rectangle(position.X - 1, position.Y - 1, 2, 2);
					if (r.IntersectsWith(mouse))
					{
						// change cursor
						this.Cursor = Cursors.Hand;
						adjustingSelectedRectangle = true;

						// see if we are moving
						if (m_mouseDown)
						{
							// start moving
							m_selectionMode = eSelectionMode.Moving;
						}
					}
					else
					{
						// otherwise default
						this.Cursor = Cursors.Arrow;
						adjustingSelectedRectangle = false;
					}
				}
			}

			if (m_mouseDown)
			{
				// A press outside the rectangle and its handle, with no mode set, does nothing.
				// Once a mode is set it lasts until mouse up, even if the cursor leaves the
				// rectangle.
				if (!adjustingSelectedRectangle)
					if (m_selectionMode == eSelectionMode.None)
						return;

				// compute the position in the original picture
				Point newPosition = e.Location;
				PointF delta = new PointF(
					newPosition.X - m_mouseLastPosition.X,
					e.Location.Y - m_mouseLastPosition.Y);
				eScalingAxis scalingAxis;
				// Dividing by the helper's factor turns control pixels into picture pixels. With a
				// factor of 0.5, a 10-pixel drag gives 20 picture pixels.
				float scale = m_transformHelper.GetPictureScalingFactor(out scalingAxis);
				delta.X /= scale;
				delta.Y /= scale;

				// restore last size
				m_selectedPictureArea = m_lastPictureArea;

				// see if we are adjusting the selected rectangle
				if (m_selectionMode == eSelectionMode.Resizing)
				{
					// determine the delta by axis
					PointF scalingDelta = new PointF(1.0f, 1.0f);

					// A resize grows both sides by the mean of the two drag components. A drag of
					// (10, 4) grows the side by 7, and the int cast truncates toward zero.
					float averageDelta = scalingDelta.X*delta.X + scalingDelta.Y*delta.Y;
					averageDelta /= 2.0f;

					// adjust the scale percent
					Point currentPosition = m_selectedPictureArea.Location;
					// currentPosition now holds the bottom-right corner, which the clamps below keep
					// inside the picture and at least the minimum size away from the top-left corner.
					currentPosition.X += (int)averageDelta + m_selectedPictureArea.Width;
					currentPosition.Y += (int)averageDelta + m_selectedPictureArea.Height;



					// constraint the rectangle to the texture
					float minimumSize = 5.0f / scale;

					// bigger than the picture ?
					if (currentPosition.X > m_transformHelper.PictureSize.Width)
						currentPosition.X = m_transformHelper.PictureSize.Width;

					// less than the minimum size
					if (currentPosition.X - m_selectedPictureArea.X < minimumSize)
						currentPosition.X = m_selectedPictureArea.X + (int)Math.Ceiling(minimumSize);

					// bigger than the picture ?
					if (currentPosition.Y > m_transformHelper.PictureSize.Height)
						currentPosition.Y = m_transformHelper.PictureSize.Height;

					// less than the minimum size
					if (currentPosition.Y - m_selectedPictureArea.Y < minimumSize)
						currentPosition.Y = m_selectedPictureArea.Y + (int)Math.Ceiling(minimumSize);



					// update editor size
					Size newSize = new Size(currentPosition.X - m_selectedPictureArea.X,
											currentPosition.Y - m_selectedPictureArea.Y);

					// we force the rectangle to be square
					int minimumDirection = Math.Min(newSize.Width, newSize.Height);
					// The smaller side is taken after both clamps, so the square stays within both
					// the width and the height limits.
					newSize.Width = minimumDirection;
					newSize.Height = minimumDirection;

					m_selectedPictureArea.Size = newSize;

					// update size to get new editor position
					pictureBox1.Invalidate();
					// A resize keeps the top-left corner fixed, so the move code below is skipped.
					return;
				}

				// update editor position
				Point currentEditorPosition = m_selectedPictureArea.Location;
				currentEditorPosition.X += (int)delta.X;
				currentEditorPosition.Y += (int)delta.Y;

				// The left and top edges are clamped first, then the right and bottom edges, to
				// keep the selection inside the picture.
				if (currentEditorPosition.X < 0)
					currentEditorPosition.X = 0;

				if (currentEditorPosition.X + m_selectedPictureArea.Width > m_transformHelper.PictureSize.Width)
				{
					Size s = m_transformHelper.PictureSize;
					currentEditorPosition.X = s.Width - m_selectedPictureArea.Width;
				}

				if (currentEditorPosition.Y < 0)
					currentEditorPosition.Y = 0;

				if (currentEditorPosition.Y + m_selectedPictureArea.Height > m_transformHelper.PictureSize.Height)
					currentEditorPosition.Y = m_transformHelper.PictureSize.Height - m_selectedPictureArea.Height;

				m_selectedPictureArea.Location = currentEditorPosition;
				pictureBox1.Invalidate();
			}
		}

		private void pictureBox1_MouseUp(object sender, MouseEventArgs e)
		{
			m_mouseDown = false;
			m_selectionMode = eSelectionMode.None;
		}

		private void buttonClearPicture_Click(object sender, EventArgs e)
		{
			// After clearing, OK does nothing until a new picture is chosen.
			if (m_bitmap != null)
				m_bitmap.Dispose();
			m_bitmap = null;

			pictureBox1.Image = null;
			pictureBox1.Invalidate();
		}
	}
}
