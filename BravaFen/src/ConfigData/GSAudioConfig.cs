#if !MONOTOUCH
using System.IO;
#endif

using System;
using System.Windows.Forms;

using System.Globalization;

namespace BravaFen.ConfigData
{
    /// <summary>
    /// Audio settings holder for BravaFen app.
    /// </summary>
    public class GSAudioConfig
    {
        public enum eMusicStyle : int
        {
            Both = 0,
            Cute = 1,
            Punk = 2
        };

        eMusicStyle m_musicStyle;
        bool m_soundEnabled = true;
        int m_soundEffectsVolume = 50;
        int m_musicVolume = 50;
        int m_ambientVolume = 50;
        int m_voiceVolume = 50;

        public GSAudioConfig()
        {
        }

        public bool SoundEnabled
        {
            get { return m_soundEnabled; }
            set { m_soundEnabled = value; }
        }
        public int MusicVolume
        {
            get { return m_musicVolume; }
            set { m_musicVolume = value; }
        }
        public int SoundEffectsVolume
        {
            get { return m_soundEffectsVolume; }
            set { m_soundEffectsVolume = value; }
        }
        public int AmbientVolume
        {
            get { return m_ambientVolume; }
            set { m_ambientVolume = value; }
        }
        public int VoiceVolume
        {
            get { return m_voiceVolume; }
            set { m_voiceVolume = value; }
        }

        public eMusicStyle MusicStyle
        {
            get { return m_musicStyle; }
            set { m_musicStyle = value; }
        }

        public static GSAudioConfig FromIniFile(string _filename)
        {
            GSAudioConfig audios = new GSAudioConfig();

#if !MONOTOUCH
            if (!File.Exists(_filename))
                return audios;

            FileStream fileConfig = new FileStream(_filename, FileMode.Open, FileAccess.Read);
            StreamReader readConfig = new StreamReader(fileConfig);
            while (!readConfig.EndOfStream)
            {
                string data = readConfig.ReadLine();
                if (data.Contains("="))
                {
                    string[] parts = data.Split(new char[] { '=' }, StringSplitOptions.RemoveEmptyEntries);
                    if (parts.Length == 2)
                    {
                        if (parts[0].ToLower() == "music_volume")
                        {
                            int value;
                            if (int.TryParse(parts[1], out value))
                            {
                                audios.m_musicVolume = value;
                            }
                        }
                        else if (parts[0].ToLower() == "sound_volume")
                        {
                            int value;
                            if (int.TryParse(parts[1], out value))
                            {
                                audios.m_soundEffectsVolume = value;
                            }
                        }
                        else if (parts[0].ToLower() == "ambient_volume")
                        {
                            int value;
                            if (int.TryParse(parts[1], out value))
                            {
                                audios.m_ambientVolume = value;
                            }
                        }
                        else if (parts[0].ToLower() == "voice_volume")
                        {
                            int value;
                            if (int.TryParse(parts[1], out value))
                            {
                                audios.m_voiceVolume = value;
                            }
                        }
                        else if (parts[0].ToLower() == "sound_enabled")
                        {
                            bool value;
                            if (bool.TryParse(parts[1], out value))
                            {
                                audios.m_soundEnabled = value;
                            }
                        }
                        else if (parts[0].ToLower() == "music_style")
                        {
                            audios.m_musicStyle = eMusicStyle.Both;
                            if (parts[1].ToLower() == "cute")
                            {
                                audios.m_musicStyle = eMusicStyle.Cute;
                            }
                            else if (parts[1].ToLower() == "punk")
                            {
                                audios.m_musicStyle = eMusicStyle.Punk;
                            }
                        }
                    }
                }
            }
            fileConfig.Close();

#endif //!MONOTOUCH
            return audios;
        }

        internal static string MusicStyleToString(eMusicStyle _style)
        {
            switch (_style)
            {
                case eMusicStyle.Cute:
                    return "cute";

                case eMusicStyle.Punk:
                    return "punk";
            }

            return "both";
        }

        internal static eMusicStyle StringToMusicStyle(string _style)
        {
            eMusicStyle music = eMusicStyle.Both;
            if(_style.ToLower() == "cute")
            {
                music = eMusicStyle.Cute;
            }
            else if (_style.ToLower() == "punk")
            {
                music = eMusicStyle.Punk;
            }
            return music;
        }

        public bool Save(string _filename)
        {
            try
            {
                #if !MONOTOUCH
                FileStream file_stream = new FileStream(_filename, FileMode.Create, FileAccess.Write);
                StreamWriter stream_writer = new StreamWriter(file_stream);

                stream_writer.WriteLine(string.Format(CultureInfo.InvariantCulture, "music_volume={0}", m_musicVolume));
                stream_writer.WriteLine(string.Format(CultureInfo.InvariantCulture, "sound_volume={0}", m_soundEffectsVolume));
                stream_writer.WriteLine(string.Format(CultureInfo.InvariantCulture, "ambient_volume={0}", m_ambientVolume));
                stream_writer.WriteLine(string.Format(CultureInfo.InvariantCulture, "voice_volume={0}", m_voiceVolume));
                stream_writer.WriteLine(string.Format(CultureInfo.InvariantCulture, "sound_enabled={0}", m_soundEnabled.ToString().ToLower()));
                stream_writer.WriteLine(string.Format(CultureInfo.InvariantCulture, "music_style={0}", MusicStyleToString(m_musicStyle)));

                stream_writer.Close();
#endif //!MONOTOUCH
                return true;
            }
            catch(Exception)
            {
                return false;
            }
        }
    }
}
