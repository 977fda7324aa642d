/*
 * Tests the settings window (GSMainForm) through its private controls, which are reached by
 * reflection. Each test runs inside WithSettings, which opens the window on its own STA thread in
 * a fresh GameFolder. There a ModalDriver answers each message box in turn from the given results
 * and keeps its text. A test changes the controls, calls TrySaveSettings through Save, and then
 * reads the user folder's ini and xml files back. It compares the driver's kept texts with the
 * resource strings to check which prompts appeared and in what order. Some tests open a second
 * GSMainForm to check what the next start reads.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BravaFen.ConfigData;
using BravaFen.UI;
using Xunit;

namespace BravaFen.Tests
{
    /// <summary>
    /// What the settings window does, through GSMainForm as the launcher opens it.
    /// </summary>
    public class SettingsWindowTests
    {
        /// <summary>
        /// Opens the settings window in a fresh game folder, runs _test with message boxes answered
        /// from _answers, and closes the window.
        /// </summary>
        private static void WithSettings(Action<GSMainForm, ModalDriver, GameFolder> _test, Func<Form, bool> _dialogs, params DialogResult[] _answers)
        {
            using (GameFolder folder = new GameFolder())
            {
                ModalDriver.RunOnOwnThread(() =>
                {
                    // The inner using disposes the window first, so the driver is still ticking
                    // and can answer any prompt shown while the window closes.
                    using (ModalDriver driver = new ModalDriver(_dialogs, _answers))
                    using (GSMainForm settings = new GSMainForm())
                    {
                        settings.Show();
                        // _test runs on the window's thread, so it can set controls directly
                        // without Invoke.
                        _test(settings, driver, folder);
                    }
                });
            }
        }

        private static void WithSettings(Action<GSMainForm, ModalDriver, GameFolder> _test, params DialogResult[] _answers)
        {
            WithSettings(_test, null, _answers);
        }

        private static DialogResult Save(GSMainForm _settings)
        {
            // TrySaveSettings returns a boxed DialogResult; Call hands it back as object.
            return (DialogResult)ModalDriver.Call(_settings, "TrySaveSettings", false);
        }

        private static T Control<T>(GSMainForm _settings, string _userControl, string _control)
        {
            // Two lookups: the user control field on the window, then the named control field on
            // that user control.
            return ModalDriver.Field<T>(ModalDriver.Field<object>(_settings, _userControl), _control);
        }

        private static string Ini(GameFolder _folder, string _name, string _tag)
        {
            // Returns what follows "tag=" on the first line that starts with it; "language=fr"
            // with tag "language" gives "fr". First throws if no line has the tag.
            return File.ReadAllLines(_folder.UserFile(_name)).First(line => line.StartsWith(_tag + "=")).Substring(_tag.Length + 1);
        }

        #region Controls

        [Fact]
        public void PredefinedLayoutIsSavedByItsFileName()
        {
            WithSettings((settings, driver, folder) =>
            {
                Control<RadioButton>(settings, "m_controlsUserControl", "radioButtonPredefinedLayout").Checked = true;
                Control<ComboBox>(settings, "m_controlsUserControl", "comboBoxPredefinedLayouts").SelectedItem = "Keyboard";

                Assert.Equal(DialogResult.OK, Save(settings));

                // The combo shows "Keyboard", but the ini stores the layout's file name.
                Assert.Equal("input_keyboard.xml", Ini(folder, "inputconfig.ini", "InputConfig"));
                Assert.Equal("AUTO_TWO", Ini(folder, "inputconfig.ini", "InputMode"));
                Assert.Equal(new[] { Properties.Resources.Settings_Saved_Successfull }, driver.Messages);
                // A predefined layout writes no user_input.xml.
                Assert.False(File.Exists(folder.UserFile("user_input.xml")));

                // A user layout named like a shipped one is listed by its file name, and the next
                // start selects that file.
                File.Copy(Path.Combine(folder.Root, "data_common", "Configuration", "Input", "input_keyboard.xml"), folder.UserFile("input_mine.xml"));
                // Points the ini at a copy of the shipped layout under a new file name in the user
                // folder.
                File.WriteAllText(folder.UserFile("inputconfig.ini"), File.ReadAllText(folder.UserFile("inputconfig.ini")).Replace("input_keyboard.xml", "input_mine.xml"));
                using (GSMainForm next = new GSMainForm())
                {
                    next.Show();
                    // The copy keeps the shipped layout's content but is listed and selected by
                    // its file name without extension.
                    Assert.Equal("input_mine", Control<ComboBox>(next, "m_controlsUserControl", "comboBoxPredefinedLayouts").SelectedItem);
                }
            });
        }

        [Fact]
        public void KeyPressedInACustomLayoutBoxIsSavedInTheUserLayout()
        {
            WithSettings((settings, driver, folder) =>
            {
                Dictionary<GSControlsConfig.eGameControls, GSInputSetUserControl> views = Control<Dictionary<GSControlsConfig.eGameControls, GSInputSetUserControl>>(settings, "m_controlsUserControl", "m_controlInputViews");
                GSInputSetUserControl jump = views[GSControlsConfig.eGameControls.Jump];
                // The first text box of the Jump view, which holds slot 0.
                TextBox box = ModalDriver.Field<List<TextBox>>(jump, "m_textBoxes")[0];

                // The key is held down on the X server while the box handles the key events.
                Process.Start("xdotool", "keydown q").WaitForExit();
                try
                {
                    // The key handlers are called directly with Keys.Q; the box then shows the
                    // lowercase "q".
                    ModalDriver.Call(jump, "OnTextBox_KeyDown", box, new KeyEventArgs(System.Windows.Forms.Keys.Q));
                    ModalDriver.Call(jump, "OnTextBox_KeyUp", box, new KeyEventArgs(System.Windows.Forms.Keys.Q));
                }
                finally
                {
                    Process.Start("xdotool", "keyup q").WaitForExit();
                }
                Assert.Equal("q", box.Text);

                Assert.Equal(DialogResult.OK, Save(settings));

                // A custom layout is saved as user_input.xml rather than under a shipped name.
                Assert.Equal("user_input.xml", Ini(folder, "inputconfig.ini", "InputConfig"));
                GSControlsConfig saved = GSControlsConfig.FromXml(folder.UserFile("user_input.xml"));
                Assert.Equal(GSControlsConfig.eSBInput.SB_KEY_Q, saved.Controls[GSControlsConfig.eGameControls.Jump].Inputs[0]);
            });
        }

        [Fact]
        public void NewLayoutRefusesAnEmptyOrTakenNameIsListedAndCanBeRemoved()
        {
            // One name per showing of the dialog: "" is refused, the first "My Layout" is
            // accepted, and the second is refused as taken.
            Queue<string> names = new Queue<string>(new[] { "", "My Layout", "My Layout" });
            bool typing = false;
            Func<Form, bool> typeName = form =>
            {
                GSNewLayoutNameForm dialog = form as GSNewLayoutNameForm;
                // typing keeps a second name from being typed while a click is still pending; an
                // empty queue leaves later showings alone.
                if (dialog == null || typing || names.Count == 0) return false;
                // The dialog stays open after a refused name and is offered again.
                typing = true;
                ModalDriver.Field<TextBox>(dialog, "m_textBox").Text = names.Dequeue();
                // The OK click can open a message box modally, so it runs after this tick returns,
                // and a later tick answers the box.
                dialog.BeginInvoke((Action)(() =>
                {
                    ModalDriver.Field<Button>(dialog, "m_okButton").PerformClick();
                    typing = false;
                }));
                // Returns false so the dialog is never marked handled and is offered again after a
                // refused name.
                return false;
            };

            // Empty name: refused (OK); taken name on the second save: Cancel; removal: Yes.
            WithSettings((settings, driver, folder) =>
            {
                object controls = ModalDriver.Field<object>(settings, "m_controlsUserControl");
                ComboBox layouts = Control<ComboBox>(settings, "m_controlsUserControl", "comboBoxPredefinedLayouts");
                string file = folder.UserFile("input_My_Layout.xml");

                // The empty name brings Layout_Name_Invalid, answered OK; "My Layout" then saves
                // input_My_Layout.xml, with the space turned into an underscore.
                ModalDriver.Call(controls, "buttonSaveAsNewLayout_Click", controls, EventArgs.Empty);

                Assert.Equal(Properties.Resources.Layout_Name_Invalid, driver.Messages[0]);
                Assert.True(File.Exists(file));
                Assert.Contains("My Layout", layouts.Items.Cast<string>());
                Assert.Equal("My Layout", layouts.SelectedItem);

                // The same name again brings Layout_Filename_Already_Exists, answered with the
                // second result, Cancel.
                ModalDriver.Call(controls, "buttonSaveAsNewLayout_Click", controls, EventArgs.Empty);
                Assert.Equal(Properties.Resources.Layout_Filename_Already_Exists, driver.Messages[1]);

                // Removal brings a question answered with the third result, Yes, which deletes the
                // file and removes the list entry.
                ModalDriver.Call(controls, "buttonRemoveLayout_Click", controls, EventArgs.Empty);
                Assert.False(File.Exists(file));
                Assert.DoesNotContain("My Layout", layouts.Items.Cast<string>());
            }, typeName, DialogResult.OK, DialogResult.Cancel, DialogResult.Yes);
        }

        [Fact]
        public void ControllerSetupMapsAPushedAxisAndAPressedButtonAndTheNextSaveWritesThem()
        {
            // A unique temporary file per run, so parallel or leftover runs do not share pad
            // states.
            string pad = Path.Combine(Path.GetTempPath(), "bravafen_pad_" + Guid.NewGuid().ToString("N") + ".txt");
            File.WriteAllText(pad, "dinput\n");
            Environment.SetEnvironmentVariable("BRAVAFEN_PAD", pad);
            // hold rewrites the whole file: first line "dinput", second line the current state,
            // empty when nothing is held.
            Action<string> hold = state => File.WriteAllText(pad, "dinput\n" + state + "\n");
            Func<Form, bool> setUp = form =>
            {
                GSControlGameControllerSetup setup = form as GSControlGameControllerSetup;
                if (setup == null) return false;
                // The pad is moved from another thread while the dialog waits for it.
                new System.Threading.Thread(() =>
                {
                    // Axis 5 is held for 700 ms and released; the saved mapping expects
                    // ANALOGCONTROL_LEFT_THUMB_X on axis_index 5.
                    hold("axis 5 -30000");
                    System.Threading.Thread.Sleep(700);
                    hold("");
                    System.Threading.Thread.Sleep(700);
                    // Invoke waits until BUTTON_A's text box is clicked on the dialog's thread, so
                    // button 9 is only held once that entry is waiting.
                    setup.Invoke((Action)(() =>
                    {
                        System.Collections.IDictionary entries = ModalDriver.Field<System.Collections.IDictionary>(setup, "m_inputsDisplayEntries");
                        ModalDriver.Call(setup, "On_Textbox_Click", ModalDriver.Field<TextBox>(entries[GSControlsConfig.eButton.BUTTON_A], "m_textbox"), EventArgs.Empty);
                    }));
                    hold("button 9");
                    System.Threading.Thread.Sleep(700);
                    hold("");
                    System.Threading.Thread.Sleep(700);
                    // BeginInvoke, so this thread does not wait on the save-and-close click.
                    setup.BeginInvoke((Action)(() => ModalDriver.Field<Button>(setup, "buttonSaveAndClose").PerformClick()));
                }).Start();
                // Returning true stops the driver from starting a second pad thread for the same
                // showing.
                return true;
            };

            try
            {
                WithSettings((settings, driver, folder) =>
                {
                    object controls = ModalDriver.Field<object>(settings, "m_controlsUserControl");
                    ModalDriver.Call(controls, "buttonConfigureGameController_Click", controls, EventArgs.Empty);

                    // The mapping set in the dialog reaches user_controller_mapping.xml only
                    // through this save.
                    Assert.Equal(DialogResult.OK, Save(settings));

                    string mapping = File.ReadAllText(folder.UserFile("user_controller_mapping.xml"));
                    Assert.Contains("<Button name=\"BUTTON_A\" button_index=\"9\" />", mapping);
                    Assert.Contains("<Axis name=\"ANALOGCONTROL_LEFT_THUMB_X\" axis_index=\"5\" />", mapping);
                }, setUp, DialogResult.Yes);
            }
            finally
            {
                Environment.SetEnvironmentVariable("BRAVAFEN_PAD", null);
                File.Delete(pad);
                // Runs after the variable is cleared and the file deleted, so later tests do not
                // see this test's pad.
                GSControlsConfig.UpdateControllerStatus();
            }
        }

        #endregion

        #region Graphics, audio and game options

        [Fact]
        public void GraphicsChoicesAreSavedOverALongerConfigFile()
        {
            WithSettings((settings, driver, folder) =>
            {
                // 4000 characters, longer than the saved settings. Since no '#' is left, the save
                // replaces the whole file rather than writing over its start.
                File.WriteAllText(folder.UserFile("config.ini"), new string('#', 4000) + "\n");
                Control<ComboBox>(settings, "m_graphicsUserControl", "m_aspectRatioCB").SelectedItem = "4:3";
                Control<ComboBox>(settings, "m_graphicsUserControl", "m_resolutionCB").SelectedItem = "1024x768";
                ComboBox shaders = Control<ComboBox>(settings, "m_graphicsUserControl", "m_shaderQualityCB");
                shaders.SelectedItem = Properties.Resources.Low;

                Assert.Equal(DialogResult.OK, Save(settings));

                Assert.DoesNotContain("#", File.ReadAllText(folder.UserFile("config.ini")));
                GSGraphicsConfig read = GSGraphicsConfig.FromIniFile(folder.UserFile("config.ini"));
                Assert.Equal(1024, read.VideoMode.XRes);
                Assert.Equal(768, read.VideoMode.YRes);
                Assert.Equal(GSGraphicsConfig.eShaderQuality.Low, read.ShaderQuality);
            });
        }

        [Fact]
        public void AudioChoicesAreSavedAndReadBack()
        {
            WithSettings((settings, driver, folder) =>
            {
                // 20 and 90 are read back unchanged as MusicVolume and VoiceVolume.
                Control<TrackBar>(settings, "m_audioUserControl", "m_volumeTrackBar").Value = 20;
                Control<TrackBar>(settings, "m_audioUserControl", "m_voiceVolumeTrackBar").Value = 90;
                // Checking m_soundCheckbox is read back as SoundEnabled false.
                Control<CheckBox>(settings, "m_audioUserControl", "m_soundCheckbox").Checked = true;
                Control<ComboBox>(settings, "m_audioUserControl", "comboBoxMusicStyle").SelectedItem = Properties.Resources.MusicStyle_Cute;

                Assert.Equal(DialogResult.OK, Save(settings));

                GSAudioConfig read = GSAudioConfig.FromIniFile(folder.UserFile("audioconfig.ini"));
                Assert.Equal(20, read.MusicVolume);
                Assert.Equal(90, read.VoiceVolume);
                Assert.False(read.SoundEnabled);
                Assert.Equal(GSAudioConfig.eMusicStyle.Cute, read.MusicStyle);
            });
        }

        [Fact]
        public void GameLanguageIsSavedAndShownAtTheNextStart()
        {
            WithSettings((settings, driver, folder) =>
            {
                // Single throws unless the options control holds exactly one ComboBox, the
                // language list.
                ModalDriver.Field<GSGameOptionsSelectionDlg>(settings, "m_gameOptionsUserControl").Controls.OfType<ComboBox>().Single().SelectedItem = "French";

                Assert.Equal(DialogResult.OK, Save(settings));
                // The language is stored as its code: French gives "fr".
                Assert.Equal("fr", Ini(folder, "locale.ini", "language"));

                using (GSMainForm next = new GSMainForm())
                {
                    next.Show();
                    GSGameOptionsSelectionDlg options = ModalDriver.Field<GSGameOptionsSelectionDlg>(next, "m_gameOptionsUserControl");
                    // The next window shows the language from locale.ini.
                    Assert.Equal("fr", options.SelectedLanguage);

                    // Closing after another choice asks to save it; No keeps the saved language.
                    options.Controls.OfType<ComboBox>().Single().SelectedItem = "English";
                    // A changed choice on close brings Save_Before_Close, answered with the second
                    // result, No.
                    next.Close();
                }
                // The closed window's timers stop with it; a tick on its disposed controls throws.
                for (DateTime end = DateTime.Now.AddMilliseconds(300); DateTime.Now < end; System.Threading.Thread.Sleep(10))
                {
                    // Pumps messages for 300 ms so any pending tick runs inside this test, where
                    // an exception would surface.
                    Application.DoEvents();
                }
                // The first message is the save's success box (OK), the second the close prompt
                // (No).
                Assert.Equal(new[] { Properties.Resources.Settings_Saved_Successfull, Properties.Resources.Save_Before_Close }, driver.Messages);
                Assert.Equal("fr", Ini(folder, "locale.ini", "language"));
            }, DialogResult.OK, DialogResult.No);
        }

        #endregion

        #region Save prompts

        [Fact]
        public void LeavingAModifiedTabAsksToSaveCancelStaysAndYesSaves()
        {
            WithSettings((settings, driver, folder) =>
            {
                TabControl tabs = ModalDriver.Field<TabControl>(settings, "m_tabControl");
                tabs.SelectedTab = ModalDriver.Field<TabPage>(settings, "m_audioTabPage");
                // Changing the volume marks the audio tab as modified.
                Control<TrackBar>(settings, "m_audioUserControl", "m_volumeTrackBar").Value = 30;

                TabControlCancelEventArgs leaving = new TabControlCancelEventArgs(tabs.SelectedTab, tabs.SelectedIndex, false, TabControlAction.Deselecting);
                // The first TabChange_AskSave is answered Cancel: the tab change is cancelled and
                // nothing is written.
                ModalDriver.Call(settings, "OnTabControl_DeSelecting", tabs, leaving);
                Assert.True(leaving.Cancel);
                Assert.False(File.Exists(folder.UserFile("audioconfig.ini")));

                leaving = new TabControlCancelEventArgs(tabs.SelectedTab, tabs.SelectedIndex, false, TabControlAction.Deselecting);
                // The second is answered Yes: the settings are saved and the tab may be left.
                ModalDriver.Call(settings, "OnTabControl_DeSelecting", tabs, leaving);
                Assert.False(leaving.Cancel);
                Assert.Equal(30, GSAudioConfig.FromIniFile(folder.UserFile("audioconfig.ini")).MusicVolume);
                Assert.Equal(new[] { Properties.Resources.TabChange_AskSave, Properties.Resources.TabChange_AskSave }, driver.Messages);
            }, DialogResult.Cancel, DialogResult.Yes);
        }

        [Fact]
        public void AnInvalidVideoModeIsReportedAndNotSaved()
        {
            using (GameFolder folder = new GameFolder())
            {
                Directory.CreateDirectory(folder.UserFolder);
                File.WriteAllLines(folder.UserFile("config.ini"), new[] { "width=333", "height=222", "bits_per_pixel=32", "refresh_rate=60" });
                // Taken before the run, so an unchanged time afterwards shows config.ini was not
                // rewritten.
                DateTime written = File.GetLastWriteTimeUtc(folder.UserFile("config.ini"));

                ModalDriver.RunOnOwnThread(() =>
                {
                    using (ModalDriver driver = new ModalDriver(DialogResult.OK))
                    using (GSMainForm settings = new GSMainForm())
                    {
                        settings.Show();
                        // No listed resolution is chosen, so the config's mode is what is saved.
                        Control<ComboBox>(settings, "m_graphicsUserControl", "m_resolutionCB").Items.Clear();
                        // The same 333x222 mode as in the file, which the window reports as
                        // invalid.
                        settings.GraphicsConfig.VideoMode = new SBVideoMode { XRes = 333, YRes = 222, BitsPerPixel = 32, RefreshRate = 60 };

                        // The save still returns OK; only the video settings are skipped.
                        Assert.Equal(DialogResult.OK, Save(settings));

                        Assert.Equal(new[] { Properties.Resources.Video_Settings_Invalid_Not_Saved }, driver.Messages);
                    }
                });

                Assert.Equal(written, File.GetLastWriteTimeUtc(folder.UserFile("config.ini")));
                // The other settings are still written, as the new audioconfig.ini shows.
                Assert.True(File.Exists(folder.UserFile("audioconfig.ini")));
            }
        }

        #endregion
    }
}
