/*
 * Drives the settings window and its dialogs from tests. WithSettings shows a GSMainForm inside a
 * ModalDriver, on the thread that ModalDriver.RunOnOwnThread provides, and the function given to
 * it answers each modal form it recognises. TextureTool builds such a function, taking pictures
 * from a sequence that runs across calls, so one test can answer several texture tools in turn.
 * Results are checked on disk after the window is disposed (portrait files, crop sizes, the unlock
 * file) or through the tab count, which must not grow for wrong keys.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using BravaFen.UI;
using Xunit;

namespace BravaFen.Tests
{
    /// <summary>
    /// The pages behind the key gate. The gate stays closed: each test reaches a page or handler of
    /// the settings window directly.
    /// </summary>
    public class KeyGateTests
    {
        /// <summary>
        /// The driver is created before the form and disposed after it, as the using blocks nest.
        /// The test body runs once the form is shown. _dialogs may be null when the test opens no
        /// dialog, as several tests below do.
        /// </summary>
        private static void WithSettings(GameFolder _folder, Action<GSMainForm, ModalDriver> _test, Func<Form, bool> _dialogs, params DialogResult[] _answers)
        {
            ModalDriver.RunOnOwnThread(() =>
            {
                using (ModalDriver driver = new ModalDriver(_dialogs, _answers))
                using (GSMainForm settings = new GSMainForm())
                {
                    settings.Show();
                    _test(settings, driver);
                }
            });
        }

        /// <summary>
        /// Handles the texture tool: opens _picture through its file dialog and crops with OK, or, with a null picture, clears it and confirms.
        /// </summary>
        private static Func<Form, bool> TextureTool(Func<string> _nextPicture)
        {
            // Returns false for any form other than the texture tool. The picture is taken from
            // _nextPicture each time a tool appears, so each tool uses up one entry of the
            // sequence.
            return form =>
            {
                GSTextureToolUserControl tool = form as GSTextureToolUserControl;
                if (tool == null) return false;
                string picture = _nextPicture();
                // The clicks come from a separate thread through Invoke and BeginInvoke, which run
                // them on the tool's thread, so the function can return true at once.
                new Thread(() =>
                {
                    if (picture != null)
                    {
                        // BeginInvoke is used because this click opens the file dialog and would
                        // not return until that dialog closes. The 1.5 second sleep gives the
                        // dialog time to appear.
                        tool.BeginInvoke((Action)(() => ModalDriver.Field<Button>(tool, "buttonSelectImage").PerformClick()));
                        Thread.Sleep(1500);
                        // The file dialog takes the picture's path as typed in its name box.
                        tool.Invoke((Action)(() =>
                        {
                            // The newest visible open form is taken as the file dialog's window,
                            // and its owner field as the object whose methods set the path and
                            // press Open.
                            object fileDialog = ModalDriver.Field<object>(Application.OpenForms.Cast<Form>().Last(open => open.Visible), "owner");
                            ModalDriver.Call(fileDialog, "SetFileAndDirectory", picture);
                            ModalDriver.Call(fileDialog, "OnClickOpenSaveButton", null, EventArgs.Empty);
                        }));
                        // Gives the chosen picture half a second to load before the tool is
                        // confirmed.
                        Thread.Sleep(500);
                    }
                    else
                    {
                        // Clearing opens no dialog, so Invoke can wait for the click to finish.
                        tool.Invoke((Action)(() => ModalDriver.Field<Button>(tool, "buttonClearPicture").PerformClick()));
                    }
                    // This confirms the tool, after either a picture was opened or the picture was
                    // cleared.
                    tool.BeginInvoke((Action)(() => ModalDriver.Field<Button>(tool, "button1").PerformClick()));
                }).Start();
                return true;
            };
        }

        [Fact]
        public void PortraitPicturesAreCroppedPackedSavedShownAgainAndRemoved()
        {
            using (GameFolder folder = new GameFolder())
            {
                string cute = Path.Combine(folder.Root, "cute.png");
                string dark = Path.Combine(folder.Root, "dark.jpg");
                using (Bitmap picture = new Bitmap(300, 200)) { picture.Save(cute, System.Drawing.Imaging.ImageFormat.Png); }
                using (Bitmap picture = new Bitmap(200, 300)) { picture.Save(dark, System.Drawing.Imaging.ImageFormat.Jpeg); }
                // The first session opens cute and then dark. The second session gets the two
                // nulls, which clear both pictures. next is shared by both sessions.
                string[] pictures = { cute, dark, null, null };
                int next = 0;
                string portrait = Path.Combine(folder.UserFolder, "portrait");

                WithSettings(folder, (settings, driver) =>
                {
                    ModalDriver.Call(settings, "ActivatePortraitPage", true);
                    object page = ModalDriver.Field<object>(settings, "m_portraitConfigUserControl");
                    // Each Change handler opens one texture tool, and the tools are answered in
                    // call order: cute first, then dark.
                    ModalDriver.Call(page, "buttonChangeCute_Click", page, EventArgs.Empty);
                    ModalDriver.Call(page, "buttonChangeDark_Click", page, EventArgs.Empty);

                    // Saving must return OK. This writes the portrait files that are checked after
                    // the window is disposed.
                    Assert.Equal(DialogResult.OK, (DialogResult)ModalDriver.Call(settings, "TrySaveSettings", false));
                }, TextureTool(() => pictures[next++]));

                using (Image crop = Image.FromFile(Path.Combine(portrait, "cute.png")))
                {
                    // The 300 by 200 cute picture comes out as a 512 by 512 crop.
                    Assert.Equal(new Size(512, 512), crop.Size);
                }
                // 128 + 512 × 512 × 4 = 1,048,704 bytes: a 128-byte DDS header followed by 512 ×
                // 512 pixels of 4 bytes each.
                Assert.Equal(128 + 512 * 512 * 4, new FileInfo(Path.Combine(portrait, "dark.dds")).Length);
                // ToPack.txt has one line for each of the two pictures.
                Assert.Equal(2, File.ReadAllLines(Path.Combine(portrait, "ToPack.txt")).Length);
                Assert.True(File.Exists(Path.Combine(portrait, "Data.pak")));
                // Each world's texture is packed under that world's name.
                Assert.Equal(File.ReadAllBytes(Path.Combine(portrait, "cute.dds")), File.ReadAllBytes(Path.Combine(portrait, "textures", "Dungeon", "painting02_cute_kickstarter_c.dds")));
                // portrait.xml keeps the name of the dark picture's source.
                Assert.Contains("dark.jpg", File.ReadAllText(Path.Combine(portrait, "portrait.xml")));

                // The next start shows both pictures again; removing both removes Data.pak.
                WithSettings(folder, (settings, driver) =>
                {
                    ModalDriver.Call(settings, "ActivatePortraitPage", true);
                    object page = ModalDriver.Field<object>(settings, "m_portraitConfigUserControl");
                    // A background image on each button shows that the saved pictures were loaded
                    // again at start.
                    Assert.NotNull(ModalDriver.Field<Button>(page, "buttonChangeCute").BackgroundImage);
                    Assert.NotNull(ModalDriver.Field<Button>(page, "buttonChangeDark").BackgroundImage);

                    ModalDriver.Call(page, "buttonChangeCute_Click", page, EventArgs.Empty);
                    ModalDriver.Call(page, "buttonChangeDark_Click", page, EventArgs.Empty);
                    Assert.Equal(DialogResult.OK, (DialogResult)ModalDriver.Call(settings, "TrySaveSettings", false));
                }, TextureTool(() => pictures[next++]));

                // With both pictures cleared, Data.pak is removed, and portrait.xml keeps no
                // PictureInfo element.
                Assert.False(File.Exists(Path.Combine(portrait, "Data.pak")));
                Assert.DoesNotContain("PictureInfo", File.ReadAllText(Path.Combine(portrait, "portrait.xml")));
            }
        }

        [Fact]
        public void TextureToolCropsTheChosenSquareTo512()
        {
            using (GameFolder folder = new GameFolder())
            {
                string source = Path.Combine(folder.Root, "halves.png");
                using (Bitmap picture = new Bitmap(200, 100))
                using (Graphics graphics = Graphics.FromImage(picture))
                {
                    // The picture's left half is red and its right half is blue, each 100 by 100.
                    graphics.FillRectangle(Brushes.Red, 0, 0, 100, 100);
                    graphics.FillRectangle(Brushes.Blue, 100, 0, 100, 100);
                    picture.Save(source, System.Drawing.Imaging.ImageFormat.Png);
                }

                ModalDriver.RunOnOwnThread(() =>
                {
                    // The chosen area is exactly the blue half.
                    using (GSTextureToolUserControl tool = new GSTextureToolUserControl { ImageFilename = source, SelectedPictureArea = new Rectangle(100, 0, 100, 100) })
                    {
                        tool.Show();
                        ModalDriver.Call(tool, "buttonOnOk", tool, EventArgs.Empty);

                        Assert.Equal(new Size(512, 512), tool.SelectedPicture.Size);
                        // The 100 by 100 blue square is scaled up to 512 by 512, so its centre
                        // pixel (256, 256) is blue, with no red from the left half.
                        Assert.Equal(Color.Blue.ToArgb(), tool.SelectedPicture.GetPixel(256, 256).ToArgb());

                        // Dragging the corner handle far out stops the square at the picture's edge.
                        tool.SelectedPictureArea = new Rectangle(150, 0, 25, 25);
                        // Mouse events use the picture box's coordinates, so the area is first
                        // turned into the rectangle as drawn on screen, and its bottom-right
                        // corner is used as the handle.
                        Rectangle shown = ModalDriver.Field<GSPictureTransformHelper>(tool, "m_transformHelper").GetDrawingRectangleFromPictureRectangle(tool.SelectedPictureArea);
                        ModalDriver.Call(tool, "pictureBox1_MouseDown", tool, new MouseEventArgs(MouseButtons.Left, 1, shown.Right, shown.Bottom, 0));
                        ModalDriver.Call(tool, "pictureBox1_MouseMove", tool, new MouseEventArgs(MouseButtons.Left, 1, shown.Right, shown.Bottom, 0));
                        // The drag goes 500 pixels past the corner in both directions before the
                        // button is released.
                        ModalDriver.Call(tool, "pictureBox1_MouseMove", tool, new MouseEventArgs(MouseButtons.Left, 1, shown.Right + 500, shown.Bottom + 500, 0));
                        ModalDriver.Call(tool, "pictureBox1_MouseUp", tool, new MouseEventArgs(MouseButtons.Left, 1, shown.Right + 500, shown.Bottom + 500, 0));
                        // The square grows until its right edge reaches the 200-pixel-wide
                        // picture's edge: 200 − 150 = 50. The height stays equal to the width, and
                        // 50 fits within the picture's height of 100.
                        Assert.Equal(new Rectangle(150, 0, 50, 50), tool.SelectedPictureArea);
                    }
                });
            }
        }

        [Fact]
        public void ChosenCostumeIsWrittenToTheUnlockFileKeepingItsOtherLines()
        {
            using (GameFolder folder = new GameFolder())
            {
                Directory.CreateDirectory(folder.UserFolder);
                // The unlock file starts with a key line and a costume line.
                File.WriteAllLines(folder.UserFile("unlockconfig.ini"), new[] { "costume_key=0000", "giana_costume=Original" });

                WithSettings(folder, (settings, driver) =>
                {
                    ModalDriver.Call(settings, "ActivateCostumePage", true);
                    object page = ModalDriver.Field<object>(settings, "m_costumesUserControl");
                    // Selects the LinkCrow resource string in the costume list.
                    ModalDriver.Field<ComboBox>(page, "comboBoxCostumes").SelectedItem = Properties.Resources.LinkCrow;

                    Assert.Equal(DialogResult.OK, (DialogResult)ModalDriver.Call(settings, "TrySaveSettings", false));
                }, null);

                // Only the costume line changes; the key line and the order of the lines are kept.
                Assert.Equal(new[] { "costume_key=0000", "giana_costume=LinkCrow" }, File.ReadAllLines(folder.UserFile("unlockconfig.ini")));
            }
        }

        [Theory]
        [InlineData("")]
        [InlineData("1234-5678-9ABC")]
        public void AWrongKeyUnlocksNothingAndWritesNothing(string _key)
        {
            using (GameFolder folder = new GameFolder())
            {
                // Answers the key dialog: it types _key and clicks OK through BeginInvoke, so the
                // function returns before the click runs.
                Func<Form, bool> typeKey = form =>
                {
                    GSEnterKeyDlg dialog = form as GSEnterKeyDlg;
                    if (dialog == null) return false;
                    ModalDriver.Field<TextBox>(dialog, "m_textBox").Text = _key;
                    dialog.BeginInvoke((Action)(() => ModalDriver.Field<Button>(dialog, "m_okButton").PerformClick()));
                    return true;
                };

                WithSettings(folder, (settings, driver) =>
                {
                    TabControl tabs = ModalDriver.Field<TabControl>(settings, "m_tabControl");
                    int pages = tabs.TabPages.Count;

                    // The register button opens the key dialog, which typeKey answers.
                    ModalDriver.Call(settings, "UI_OnRegisterKeyButton_Click", settings, EventArgs.Empty);

                    // An unchanged number of tabs means that no page was unlocked.
                    Assert.Equal(pages, tabs.TabPages.Count);
                }, typeKey);

                // Neither key leads to an unlock file being written.
                Assert.False(File.Exists(folder.UserFile("unlockconfig.ini")));
            }
        }

        [Fact]
        public void WrongKeysInTheUnlockFileOpenNoPage()
        {
            using (GameFolder folder = new GameFolder())
            {
                Directory.CreateDirectory(folder.UserFolder);
                // Both keys in the file are wrong, and a costume is chosen anyway.
                File.WriteAllLines(folder.UserFile("unlockconfig.ini"), new[] { "portrait_key=1111-2222", "costume_key=3333-4444", "giana_costume=LinkCrow" });

                WithSettings(folder, (settings, driver) =>
                {
                    TabControl tabs = ModalDriver.Field<TabControl>(settings, "m_tabControl");
                    int pages = tabs.TabPages.Count;

                    // Reading the unlock file adds a page only for a valid key.
                    ModalDriver.Call(settings, "AddUnlockedControls");

                    Assert.Equal(pages, tabs.TabPages.Count);
                    // The costume line is ignored while its key is wrong, so no costume is
                    // selected.
                    Assert.Equal("", settings.CostumesConfig.SelectedCostume);
                }, null);
            }
        }
    }
}
