/*
 * Round-trip tests of GSControlsConfig and GSGraphicsConfig through their static native tables. A
 * player layout from Player.xml is changed, saved and read back, checking the keys, the pad
 * buttons and the axis direction of each control. Button and axis mappings are written into the
 * static tables, saved, reset, loaded and applied, then read out again. Because those tables are
 * shared by all tests, that test restores the defaults at the end. The graphics test checks the
 * enumerated video modes, rates and aspect ratios, and the default mode chosen from them.
 */
using System.IO;
using BravaFen.ConfigData;
using Xunit;

namespace BravaFen.Tests
{
    /// <summary>
    /// The config classes that go through the native library (the stand-in here).
    /// </summary>
    public class NativeStandInTests
    {
        /// <summary>
        /// A relative path with Windows separators, resolved from the working directory of the test
        /// run.
        /// </summary>
        private const string PLAYER_XML = @"..\data_common\Configuration\Input\Player.xml";

        [Fact]
        public void ControlsConfigSavedReadsBackWithTheSameKeyButtonAndAxisDirection()
        {
            using (GameFolder folder = new GameFolder())
            {
                // Initialize is called before FromXml in each test that reads a layout.
                GSControlsConfig.Initialize();
                GSControlsConfig config = GSControlsConfig.FromXml(PLAYER_XML);
                // Slot 0 is the keyboard input; as the read-back shows, slot 1 holds the pad input
                // (here BUTTON_A).
                config.SetControlValue(GSControlsConfig.eGameControls.Jump, "q", 0);
                string file = Path.Combine(folder.Root, "saved.xml");

                Assert.True(config.Save(file));
                GSControlsConfig read = GSControlsConfig.FromXml(file);

                GSControlInputSet jump = read.Controls[GSControlsConfig.eGameControls.Jump];
                // Inputs holds values of different enum types, so it is compared as an object
                // array.
                Assert.Equal(new object[] { GSControlsConfig.eSBInput.SB_KEY_Q, GSControlsConfig.eButton.BUTTON_A }, jump.Inputs.ToArray());
                GSControlInputSet left = read.Controls[GSControlsConfig.eGameControls.Left];
                Assert.Equal(GSControlsConfig.eAnalogControl.ANALOGCONTROL_LEFT_THUMB_X, left.Inputs[1]);
                // The sign of Triggers gives the axis direction: Left is negative and Right
                // positive on the same thumb axis.
                Assert.True(left.Triggers[1] < 0);
                Assert.True(read.Controls[GSControlsConfig.eGameControls.Right].Triggers[1] > 0);
                Assert.Equal("Default", read.Name);

                // The same key given to another control is taken from the first one.
                read.SetControlValue(GSControlsConfig.eGameControls.Crouch, "q", 0);
                // After Crouch takes "q", EnsureIsUnique clears slot 0 of the control that already
                // had it, leaving null in Jump.
                read.EnsureIsUnique(GSControlsConfig.eGameControls.Crouch, 0);
                Assert.Null(read.Controls[GSControlsConfig.eGameControls.Jump].Inputs[0]);
            }
        }

        [Fact]
        public void ControllerMappingSavedIsAppliedBackToTheNativeTables()
        {
            using (GameFolder folder = new GameFolder())
            {
                GSControlsConfig.Initialize();
                GSControlsConfig config = GSControlsConfig.FromXml(PLAYER_XML);
                // Non-default indexes, so reading back 7 and 3 shows the saved file was used.
                GSControlsConfig.MapButtonToButtonIndex((int)GSControlsConfig.eButton.BUTTON_A, 7);
                GSControlsConfig.MapAxisToAxisIndex((int)GSControlsConfig.eAnalogControl.ANALOGCONTROL_LEFT_THUMB_X, 3);
                string file = Path.Combine(folder.Root, "user_controller_mapping.xml");
                config.SaveControllerMapping(file);

                // The tables are reset to 0 before loading, so the later assertions cannot pass on
                // values left from before the save.
                GSControlsConfig.MapButtonToButtonIndex((int)GSControlsConfig.eButton.BUTTON_A, 0);
                GSControlsConfig.MapAxisToAxisIndex((int)GSControlsConfig.eAnalogControl.ANALOGCONTROL_LEFT_THUMB_X, 0);
                config.LoadControllerMapping(file);
                // LoadControllerMapping alone does not reach the static tables;
                // ApplyControlMapping writes the loaded values into them.
                config.ApplyControlMapping();

                Assert.Equal(7, GSControlsConfig.GetMappedButtonIndex((int)GSControlsConfig.eButton.BUTTON_A));
                Assert.Equal(3, GSControlsConfig.GetMappedAxisIndex((int)GSControlsConfig.eAnalogControl.ANALOGCONTROL_LEFT_THUMB_X));

                // Back to the default order for the other tests.
                GSControlsConfig.MapButtonToButtonIndex((int)GSControlsConfig.eButton.BUTTON_A, GSControlsConfig.GetInputDefaultButtonIndex((int)GSControlsConfig.eButton.BUTTON_A));
                GSControlsConfig.MapAxisToAxisIndex((int)GSControlsConfig.eAnalogControl.ANALOGCONTROL_LEFT_THUMB_X, GSControlsConfig.GetInputDefaultAxisIndex((int)GSControlsConfig.eAnalogControl.ANALOGCONTROL_LEFT_THUMB_X));
            }
        }

        [Fact]
        public void ResolutionsComeFromTheAdapterAndTheDefaultModeIsTheLargest()
        {
            // InitializeResolutions returns the same result as a direct EnumVideoModes call.
            Assert.Equal(GSGraphicsConfig.EnumVideoModes(), GSGraphicsConfig.InitializeResolutions());
            Assert.Contains("1920x1080x32 60 Hz", GSGraphicsConfig.Resolutions);
            Assert.Equal(new[] { 60, 75 }, GSGraphicsConfig.AvailableRates.ToArray());
            Assert.Contains("4:3", GSGraphicsConfig.AvailableAspectRatios);
            Assert.Contains("16:9", GSGraphicsConfig.AvailableAspectRatios);

            GSGraphicsConfig config = new GSGraphicsConfig();
            // Of the enumerated modes, the default chosen is 1920x1080, the largest listed here.
            Assert.True(config.SetDefaultVideoMode());
            Assert.Equal(1920, config.VideoMode.XRes);
            Assert.Equal(1080, config.VideoMode.YRes);
        }
    }
}
