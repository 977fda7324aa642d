/*
 * Lets the user pick a "cute" and a "dark" portrait picture and turns them into a packed data
 * file. Each button opens the texture tool dialog, and HandlePictureSelection converts the chosen
 * picture to a DDS in the working directory, saves a copy of the source picture there and updates
 * the matching picture info. Setting Config reloads the working directory, the infos and the
 * button pictures through UpdateControl. UpdateConfig is meant to run last: it copies the DDS
 * files under fixed names, writes a list file, calls the native PackFile to build Data.pak, and
 * only then writes the infos back into the config.
 */
using System;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Text;
using BravaFen.ConfigData;
using System.Drawing.Imaging;

namespace BravaFen.UI
{
    public partial class GSPortraitsConfigUserControl : UserControl
    {
        /// <summary>
        /// Takes a pointer to the locked pixel buffer plus its size and an alpha flag, and writes a
        /// DDS file at the given path; the shown callers ignore its return value.
        /// </summary>
        [DllImport("BravaFenUtilitiesDll.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall, ExactSpelling = false)]
        public static extern uint SaveToDDS_NVTT(String _filepath, IntPtr _data, Int32 _iWidth, Int32 _iHeight, bool _bHasAlpha);

        /// <summary>
        /// UpdateConfig treats a return of 0 as success and any other value as failure.
        /// </summary>
        [DllImport("BravaFenUtilitiesDll.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall, ExactSpelling = false)]
        public static extern Int32 PackFile(String _rootDirectory, String _sourceListFilePath, String _packedFilePath, String _localEndcoding);

        /// <summary>
        /// Both pictures are packed under these fixed names, whatever their source file names are.
        /// </summary>
        private static readonly String DARK_PICTURE_FILENAME = "painting02_dark_kickstarter_c.dds";
        private static readonly String CUTE_PICTURE_FILENAME = "painting02_cute_kickstarter_c.dds";



        /// <summary>
        /// The two infos below hold the edited state; they reach m_config only through
        /// UpdateConfig, and UpdateControl replaces them with the config's own infos.
        /// </summary>
        private GSPortraitConfig m_config = new GSPortraitConfig();
        private GSPictureInfo m_cuteInfo = new GSPictureInfo();
        private GSPictureInfo m_darkInfo = new GSPictureInfo();

        /// <summary>
        /// A null bitmap means that side has no picture; UpdateConfig chooses between packing and
        /// deleting Data.pak from these two fields.
        /// </summary>
        private Bitmap m_cuteBitmap;
        private Bitmap m_darkBitmap;

        /// <summary>
        /// Defaults to the user's Documents folder combined with the game name, and is replaced by
        /// the config's WorkingDirectory when Config is set to a non-null value.
        /// </summary>
        private String m_portraitWorkingDirectory = "";

        /// <summary>
        /// The click handlers set this when a button's picture changes; nothing in this control
        /// clears it.
        /// </summary>
        private bool m_modified;

        #region Accessors
        public GSPortraitConfig Config
        {
            get
            {
                return m_config;
            }
            set
            {
                // Only a different reference triggers a reload, so assigning the same config again
                // does not reread the pictures from disk.
                if (m_config != value)
                {
                    m_config = value;
                    UpdateControl();
                }
            }
        }


        public bool Modified
        {
            get
            {
                return m_modified;
            }
            set
            {
                m_modified = value;
            }
        }
        #endregion

        /// <summary>
        /// Constructor of the portrait editor
        /// </summary>
        public GSPortraitsConfigUserControl()
        {
            InitializeComponent();

            m_portraitWorkingDirectory = Path.Combine(Environment.GetFolderPath(System.Environment.SpecialFolder.Personal),
                                                        GSMainForm.DEFAULT_GAME_NAME);
        }

        /// <summary>
        /// Update the before closing the configurator
        /// </summary>
        public bool UpdateConfig()
        {
            // If we have no bitmap left, we have to delete the .pak file
            if (m_cuteBitmap == null && m_darkBitmap == null)
            {                
                // Delete the file as well
                String pakFilename = Path.Combine(m_portraitWorkingDirectory, "Data.pak");
                // A failed delete is ignored, and the method still returns true.
                if (File.Exists(pakFilename))
                {
                    try
                    {
                        File.Delete(pakFilename);
                    }
                    catch (Exception)
                    { }
                }

                // The cleared picture infos are stored too, so the removal lasts in portrait.xml.
                if (m_config != null)
                {
                    m_config.CutePictureInfo = m_cuteInfo;
                    m_config.DarkPictureInfo = m_darkInfo;
                }

                return true;
            }

            // Copy the pictures to the right location with the right name, so that the pak will be
            // ready to use
            String outputDirectory = @"textures\Dungeon\";
            // CreateDirectory also creates any missing parent folders.
            if (!Directory.Exists(Path.Combine(m_portraitWorkingDirectory, outputDirectory)))
            {
                Directory.CreateDirectory(Path.Combine(m_portraitWorkingDirectory, outputDirectory));
            }


            List<String> filesToPack = new List<string>();


            String sourceFilePath;
            String destinationFilePath = Path.Combine(m_portraitWorkingDirectory, outputDirectory);
            String destinationFilename;
            if (m_cuteBitmap != null)
            {
                // OutputFilename holds the bare source file name, for example "photo.png";
                // ChangeExtension turns it into "photo.dds", the file HandlePictureSelection wrote
                // into the working directory.
                sourceFilePath = m_cuteInfo.OutputFilename;
                sourceFilePath = Path.ChangeExtension(sourceFilePath, "dds");

                destinationFilename = CUTE_PICTURE_FILENAME;

                // Overwriting lets a later save replace the copy left by an earlier one.
                File.Copy(Path.Combine(m_portraitWorkingDirectory, sourceFilePath), Path.Combine(destinationFilePath, destinationFilename), true);

                // Entries are paths relative to the working directory, which is passed to PackFile
                // as the root.
                filesToPack.Add(outputDirectory + destinationFilename);
            }

            if (m_darkBitmap != null)
            {
                sourceFilePath = m_darkInfo.OutputFilename;
                sourceFilePath = Path.ChangeExtension(sourceFilePath, "dds");

                destinationFilename = DARK_PICTURE_FILENAME;

                File.Copy(Path.Combine(m_portraitWorkingDirectory, sourceFilePath), Path.Combine(destinationFilePath, destinationFilename), true);

                filesToPack.Add(outputDirectory + destinationFilename);
            }

            // The list file holds one path per line, in ASCII.
            String toPackFile = CreateToPackFile(Path.Combine(m_portraitWorkingDirectory, "ToPack.txt"), filesToPack.ToArray());

            try
            {
                Int32 result = PackFile(m_portraitWorkingDirectory + "\\", toPackFile,
                                Path.Combine(m_portraitWorkingDirectory, "Data.pak"), "--");

                // On failure the method returns before the infos are written into the config, so
                // the config keeps its previous pictures.
                if (result != 0)
                {
                    MessageBox.Show("An error occured while generating the portrait data",
                                        GSMainForm.DEFAULT_GAME_NAME, MessageBoxButtons.OK, MessageBoxIcon.Warning);

                    return false;
                }
            }
            catch (Exception)
            {
                // A pack call that throws wrote no pak either, so it is reported the same way.
                MessageBox.Show("An error occured while generating the portrait data",
                                    GSMainForm.DEFAULT_GAME_NAME, MessageBoxButtons.OK, MessageBoxIcon.Warning);

                return false;
            }
            

            // The infos are stored only after a successful pack.
            if (m_config != null)
            {
                m_config.CutePictureInfo = m_cuteInfo;
                m_config.DarkPictureInfo = m_darkInfo;
            }

            return true;
        }

        /// <summary>
        /// Handle a picture selection
        /// </summary>
        private void HandlePictureSelection(ref Bitmap _bitmap, ref GSPictureInfo _pictureInfo)
        {
            // Check that the directory is created
            if (!Directory.Exists(m_portraitWorkingDirectory))
            {
                Directory.CreateDirectory(m_portraitWorkingDirectory);
            }
            
            // Select the texture
            GSTextureToolUserControl texToolDialog = new GSTextureToolUserControl();
            // A previous source file and area are only passed on when a picture is currently
            // shown.
            if (_bitmap != null)
            {
                texToolDialog.ImageFilename = _pictureInfo.SourceImageFilename;
                texToolDialog.SelectedPictureArea = _pictureInfo.Area;
            }

            DialogResult dialogResult = texToolDialog.ShowDialog();

            // A new texture has been created
            if (dialogResult != DialogResult.Cancel)
            {
                Bitmap selectedBitmap = texToolDialog.SelectedPicture;

                if (selectedBitmap != null)
                {
                    // Get the path only 
                    String bitmapSourceFilename = Path.GetFileName(texToolDialog.ImageFilename);

                    // Copy it in the local directory
                    BitmapData bitmapData = selectedBitmap.LockBits(new Rectangle(0, 0, selectedBitmap.Width, selectedBitmap.Height),
                        ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);

                    try
                    {
                        // The DDS is named after the source image, for example "C:\pics\photo.png"
                        // becomes "photo.dds" in the working directory.
                        String fullFilename = Path.ChangeExtension(texToolDialog.ImageFilename, "dds");
                        String outputFilename = Path.GetFileName(fullFilename);

                        outputFilename = Path.Combine(m_portraitWorkingDirectory, outputFilename);

                        SaveToDDS_NVTT(outputFilename, bitmapData.Scan0, bitmapData.Width, bitmapData.Height, true);
                    }
                    catch (Exception _e)
                    {
                        MessageBox.Show(_e.Message + "\n" + _e.StackTrace);
                        MessageBox.Show("Failed to convert the picture to a DDS file");
                        selectedBitmap.UnlockBits(bitmapData);
                        selectedBitmap.Dispose();
                        texToolDialog.Dispose();
                        return;
                    }

                    selectedBitmap.UnlockBits(bitmapData);

                    if (_bitmap != null)
                        _bitmap.Dispose();

                    _bitmap = texToolDialog.SelectedPicture;
                    // This saved copy is what GetBitmapFromPictureInfo loads again on the next
                    // UpdateControl.
                    _bitmap.Save(Path.Combine(m_portraitWorkingDirectory, bitmapSourceFilename));

                    // Set the picture info
                    _pictureInfo.SourceImageFilename = texToolDialog.ImageFilename;
                    _pictureInfo.OutputFilename = bitmapSourceFilename;
                    _pictureInfo.Area = texToolDialog.SelectedPictureArea;
                }
                else
                {
                    // Simply remove the picture
                    if (_bitmap != null)
                        _bitmap.Dispose();

                    // The Area is left as it was; only the file names are cleared.
                    _pictureInfo.SourceImageFilename = "";
                    _pictureInfo.OutputFilename = "";
                    _bitmap = null;
                }
            }

            // The chosen picture is not owned by the dialog, so it outlives this.
            texToolDialog.Dispose();
        }

        private String CreateToPackFile(String _filename, String[] _filesToPack)
        {
            try
            {
                File.WriteAllLines(_filename, _filesToPack, Encoding.ASCII);
                return _filename;
            }
            catch (Exception)
            {
                // A write failure returns null rather than a path.
                return null;
            }
        }

        /// <summary>
        /// Update the controls with the new configuraiton
        /// </summary>
        void UpdateControl()
        {
            if (m_config != null)
            {
                // The working directory changes only when a config is present.
                m_cuteInfo = m_config.CutePictureInfo;
                m_darkInfo = m_config.DarkPictureInfo;

                m_portraitWorkingDirectory = m_config.WorkingDirectory;
            }
            else
            {
                // With no config, fresh infos tagged with their world are used and the working
                // directory is left as it was.
                m_cuteInfo = new GSPictureInfo();
                m_cuteInfo.World = GSPortraitConfig.ePictureWorld.Cute;
                m_darkInfo = new GSPictureInfo();
                m_darkInfo.World = GSPortraitConfig.ePictureWorld.Dark;
            }

            // The bitmaps of the previous config are released, and a null result clears the
            // button.
            if (m_cuteBitmap != null) m_cuteBitmap.Dispose();
            m_cuteBitmap = GetBitmapFromPictureInfo(m_cuteInfo);
            ApplyPictureOnButton(buttonChangeCute, m_cuteBitmap);

            if (m_darkBitmap != null) m_darkBitmap.Dispose();
            m_darkBitmap = GetBitmapFromPictureInfo(m_darkInfo);
            ApplyPictureOnButton(buttonChangeDark, m_darkBitmap);
        }

        /// <summary>
        /// Get the source picture
        /// </summary>
        Bitmap GetBitmapFromPictureInfo(GSPictureInfo _pictureInfo)
        {
            // A null or empty name gives no bitmap, which is the state a removed picture leaves
            // behind.
            if (!String.IsNullOrEmpty(_pictureInfo.OutputFilename))
            {
                String bitmapFullFilename = Path.Combine(m_portraitWorkingDirectory, _pictureInfo.OutputFilename);
                                
                if (File.Exists(bitmapFullFilename))
                {
                    try
                    {
                        // Image.FromFile keeps the file open while the image is alive, and "as"
                        // yields null for an image that is not a Bitmap; a load exception also
                        // ends in null.
                        Bitmap bitmap = Image.FromFile(bitmapFullFilename) as Bitmap;
                        return bitmap;
                    }
                    catch (Exception)
                    { }
                }
            }

            return null;
        }

        private void ApplyPictureOnButton(Button _button, Bitmap _bitmap)
        {
            _button.BackgroundImage = _bitmap;
            _button.BackgroundImageLayout = ImageLayout.Stretch;
            // The prompt text shows only while the button has no picture.
            if (_button.BackgroundImage == null)
            {
                _button.Text = "Click to add a picture";
            }
            else
            {
                _button.Text = "";
            }
        }

        #region Events

        private void buttonChangeCute_Click(object sender, EventArgs e)
        {
            HandlePictureSelection(ref m_cuteBitmap, ref m_cuteInfo);
            // This compares references: after a cancel or a failed conversion the field still
            // holds the same bitmap, so nothing is flagged, while a new or removed picture makes
            // them differ and marks the control as modified.
            if (buttonChangeCute.BackgroundImage != m_cuteBitmap)
            {
                ApplyPictureOnButton(buttonChangeCute, m_cuteBitmap);
                m_modified = true;
            }

            Invalidate();
        }

        private void buttonChangeDark_Click(object sender, EventArgs e)
        {
            HandlePictureSelection(ref m_darkBitmap, ref m_darkInfo);
            if (buttonChangeDark.BackgroundImage != m_darkBitmap)
            {
                ApplyPictureOnButton(buttonChangeDark, m_darkBitmap);
                m_modified = true;
            }

            Invalidate();
        }

        /// <summary>
        /// Both picture buttons share these two handlers, which show a hand cursor while the mouse
        /// is over either of them.
        /// </summary>
        private void buttonPicture_MouseEnter(object sender, EventArgs e)
        {
            Cursor = Cursors.Hand;
        }

        private void buttonPicture_MouseLeave(object sender, EventArgs e)
        {
            Cursor = Cursors.Arrow;
        }
        #endregion
    }
}
