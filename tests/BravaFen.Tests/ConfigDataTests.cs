/*
 * Checks that the audio and portrait settings written by Save come back the same from FromIniFile
 * and FromXml, and how each reader handles a value it does not know or a picture whose source is
 * missing. Every test works inside its own GameFolder, which is removed on dispose.
 */
using System.Drawing;
using System.IO;
using BravaFen.ConfigData;
using Xunit;

namespace BravaFen.Tests
{
    public class ConfigDataTests
    {
        [Fact]
        public void AudioConfigSavedReadsBackTheSameValues()
        {
            using (GameFolder folder = new GameFolder())
            {
                string file = Path.Combine(folder.Root, "audioconfig.ini");
                // The four volumes differ from one another, so a volume written under the wrong
                // key shows up as a wrong position in the array compared below.
                GSAudioConfig config = new GSAudioConfig { SoundEnabled = false, MusicVolume = 10, SoundEffectsVolume = 20, AmbientVolume = 30, VoiceVolume = 40, MusicStyle = GSAudioConfig.eMusicStyle.Punk };

                Assert.True(config.Save(file));
                GSAudioConfig read = GSAudioConfig.FromIniFile(file);

                Assert.False(read.SoundEnabled);
                Assert.Equal(new[] { 10, 20, 30, 40 }, new[] { read.MusicVolume, read.SoundEffectsVolume, read.AmbientVolume, read.VoiceVolume });
                Assert.Equal(GSAudioConfig.eMusicStyle.Punk, read.MusicStyle);
            }
        }

        [Fact]
        public void AudioConfigWithAnUnknownMusicStyleGivesBoth()
        {
            using (GameFolder folder = new GameFolder())
            {
                string file = Path.Combine(folder.Root, "audioconfig.ini");
                // The file is written by hand: its music_style value is one the reader does not
                // know, and music_volume follows it.
                File.WriteAllLines(file, new[] { "music_style=disco", "music_volume=70" });

                GSAudioConfig read = GSAudioConfig.FromIniFile(file);

                // The unknown style is read as Both, and the next line is still read, as the
                // volume of 70 shows.
                Assert.Equal(GSAudioConfig.eMusicStyle.Both, read.MusicStyle);
                Assert.Equal(70, read.MusicVolume);
            }
        }

        [Fact]
        public void PortraitConfigSavesOnlyPicturesWhoseSourceExistsAndReadsThemBack()
        {
            using (GameFolder folder = new GameFolder())
            {
                string source = Path.Combine(folder.Root, "cute.png");
                // A blank 40 by 30 bitmap gives the cute picture a source that exists;
                // missing.png, the dark source, is never written.
                new Bitmap(40, 30).Save(source);
                GSPortraitConfig config = new GSPortraitConfig();
                GSPictureInfo cute = config.CutePictureInfo;
                cute.SourceImageFilename = source;
                cute.OutputFilename = "cute.png";
                // A 30 by 30 square starting at x 5 ends at x 35, inside the 40 by 30 source.
                cute.Area = new Rectangle(5, 0, 30, 30);
                config.CutePictureInfo = cute;
                GSPictureInfo dark = config.DarkPictureInfo;
                dark.SourceImageFilename = Path.Combine(folder.Root, "missing.png");
                config.DarkPictureInfo = dark;
                string file = Path.Combine(folder.Root, "portrait.xml");

                Assert.True(config.Save(file));
                GSPortraitConfig read = GSPortraitConfig.FromXml(file);

                Assert.Equal(source, read.CutePictureInfo.SourceImageFilename);
                Assert.Equal(new Rectangle(5, 0, 30, 30), read.CutePictureInfo.Area);
                // World is never set by the test; it is read back from the slot the picture was
                // saved in.
                Assert.Equal(GSPortraitConfig.ePictureWorld.Cute, read.CutePictureInfo.World);
                // The dark picture's source did not exist, so nothing of it is saved and its
                // source name reads back empty.
                Assert.True(string.IsNullOrEmpty(read.DarkPictureInfo.SourceImageFilename));
            }
        }
    }
}
