/*
 * Runs the launcher form (SybeNoForm) on its own STA thread and invokes its private click handlers
 * by reflection. It then checks which game executable was started, what was written to config.ini,
 * and what the launcher took from the settings window. InstallGameExecutables copies both
 * executables from the build's BravaFen folder into the test's GameFolder. The started process
 * writes a log there, which WaitForGameLog polls for. A ModalDriver answers the DirectX and
 * settings dialogs that open modally during a click.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using BravaFen.ConfigData;
using BravaFen.UI;
using Xunit;

namespace BravaFen.Tests
{
    public class LauncherTests
    {
        /// <summary>
        /// Log file in the game folder root that the started executable writes. The tests expect
        /// its text to begin with the executable's name.
        /// </summary>
        private const string GAME_LOG = "gsgame.log";

        /// <summary>
        /// Puts the game stand-ins that the build writes into BravaFen into the test's game
        /// folder.
        /// </summary>
        private static void InstallGameExecutables(GameFolder _folder)
        {
            DirectoryInfo directory = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            // Walks up from the test binaries until an ancestor holds BravaFen/GSGameExe.exe. If
            // no ancestor does, Parent ends as null and the next FullName access throws.
            while (!File.Exists(Path.Combine(directory.FullName, "BravaFen", "GSGameExe.exe")))
            {
                directory = directory.Parent;
            }
            foreach (string exe in new[] { "GSGameExe.exe", "GSGameExe_DX9.exe" })
            {
                // File.Copy without overwrite throws if the target already exists in the game
                // folder.
                File.Copy(Path.Combine(directory.FullName, "BravaFen", exe), Path.Combine(_folder.Root, exe));
            }
        }

        /// <summary>
        /// Returns the log text, or "" after about five seconds without the file. An empty result
        /// makes the caller's StartsWith assertion fail instead of this helper throwing.
        /// </summary>
        private static string WaitForGameLog(GameFolder _folder)
        {
            string log = Path.Combine(_folder.Root, GAME_LOG);
            // 50 tries of 100 ms each, because the game is a separate process and writes its log
            // some time after the click returns.
            for (int i = 0; i < 50 && !File.Exists(log); ++i)
            {
                Thread.Sleep(100);
            }
            return File.Exists(log) ? File.ReadAllText(log) : "";
        }

        [Fact]
        public void PlayWithDirectX9ChosenStartsTheDirectX9GameInTheGameFolder()
        {
            using (GameFolder folder = new GameFolder())
            {
                InstallGameExecutables(folder);
                Directory.CreateDirectory(folder.UserFolder);
                // No ModalDriver is created in this test. The preset dx9 choice is what lets the
                // click go straight to starting the game without opening the DirectX dialog that
                // the next test has to answer.
                File.WriteAllText(folder.UserFile("config.ini"), "selected_dx=dx9\n");

                // RunOnOwnThread waits for the action and rethrows its exception wrapped, so a
                // failure on the form thread still fails the test.
                ModalDriver.RunOnOwnThread(() =>
                {
                    using (SybeNoForm launcher = new SybeNoForm())
                    {
                        launcher.Show();
                        ModalDriver.Call(launcher, "OnPlayGameButton_Click", launcher, EventArgs.Empty);
                    }
                });

                string log = WaitForGameLog(folder);
                // For example, the log begins with "GSGameExe_DX9.exe " followed by folder.Root.
                Assert.StartsWith("GSGameExe_DX9.exe " + folder.Root, log);
            }
        }

        [Fact]
        public void PlayWithNoChoiceAsksForDirectXAndWritesOnlyTheChoice()
        {
            using (GameFolder folder = new GameFolder())
            {
                InstallGameExecutables(folder);
                bool refusedToClose = false;
                // Returns false for every other form, so they stay unhandled and are offered
                // again. True marks this dialog as done while it stays visible.
                Func<Form, bool> chooseDirectX11 = form =>
                {
                    GSDirectXSelectForm dialog = form as GSDirectXSelectForm;
                    if (dialog == null) return false;
                    // Closing without a choice is refused.
                    FormClosingEventArgs closing = new FormClosingEventArgs(CloseReason.UserClosing, false);
                    ModalDriver.Call(dialog, "GSDirectXSelectForm_FormClosing", dialog, closing);
                    refusedToClose = closing.Cancel;
                    ModalDriver.Field<Button>(dialog, "buttonDX11").PerformClick();
                    return true;
                };

                ModalDriver.RunOnOwnThread(() =>
                {
                    // The driver is created on this thread so its timer ticks there, while the
                    // click's modal dialog runs that thread's message loop.
                    using (ModalDriver driver = new ModalDriver(chooseDirectX11))
                    using (SybeNoForm launcher = new SybeNoForm())
                    {
                        launcher.Show();
                        ModalDriver.Call(launcher, "OnPlayGameButton_Click", launcher, EventArgs.Empty);
                    }
                });

                Assert.True(refusedToClose);
                // No config.ini existed beforehand, so the file holds exactly the one line the
                // choice wrote.
                Assert.Equal(new[] { "selected_dx=dx11" }, File.ReadAllLines(folder.UserFile("config.ini")));
                // Choosing DX11 starts GSGameExe.exe instead of the DX9 executable.
                Assert.StartsWith("GSGameExe.exe ", WaitForGameLog(folder));
            }
        }

        [Fact]
        public void SettingsShowsTheSettingsWindowAndReadsTheDirectXChoiceAgain()
        {
            using (GameFolder folder = new GameFolder())
            {
                bool shown = false;
                // Captured by the handler while the modal settings window is open, and read after
                // it returns.
                string[] layouts = null;
                Func<Form, bool> changeDirectX = form =>
                {
                    GSMainForm settings = form as GSMainForm;
                    if (settings == null) return false;
                    shown = true;
                    // The Controls tab lists the predefined layouts of data_common.
                    layouts = ModalDriver.Field<ComboBox>(ModalDriver.Field<object>(settings, "m_controlsUserControl"), "comboBoxPredefinedLayouts").Items.Cast<string>().ToArray();
                    // Changed only in the window's config object and never saved. The launcher's
                    // m_launchingDirectX still ends as DX11 once the settings window closes.
                    settings.GraphicsConfig.SelectedDirectX = GSGraphicsConfig.eDirectX.DX11;
                    settings.Close();
                    return true;
                };

                ModalDriver.RunOnOwnThread(() =>
                {
                    using (ModalDriver driver = new ModalDriver(changeDirectX))
                    using (SybeNoForm launcher = new SybeNoForm())
                    {
                        launcher.Show();
                        ModalDriver.Call(launcher, "OnSettingsButton_Click", launcher, EventArgs.Empty);

                        // Asserted inside the thread while the launcher is still alive, because
                        // m_launchingDirectX is read from that instance.
                        Assert.True(shown);
                        Assert.Equal(new[] { "Keyboard" }, layouts);
                        Assert.Equal(GSGraphicsConfig.eDirectX.DX11, ModalDriver.Field<GSGraphicsConfig.eDirectX>(launcher, "m_launchingDirectX"));
                    }
                });
            }
        }
    }
}
