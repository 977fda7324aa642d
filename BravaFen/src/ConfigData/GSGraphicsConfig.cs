/*
 * Holds display and rendering settings, reads and writes them as a key=value text file, and checks
 * the chosen resolution against the video modes reported by a native library.
 * InitializeResolutions should run first: it builds the ratio table from AspectRatios, asks the
 * native code for every mode, and fills the static lists of modes, mode strings, refresh rates and
 * ratios. All instances share those static lists, so FromIniFile, SetDefaultVideoMode and
 * GetValidVideoMode test a mode against whatever the last initialization found. A mode counts as
 * listed only when its full "WxHxB R Hz" text equals one of the stored strings.
 */
#region using

using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.IO;

#endregion

namespace BravaFen.ConfigData
{
    /// <summary>
    /// Describes one display mode. ToString gives "WxHxB R Hz", and Parse reads that same text
    /// back.
    /// </summary>
    public struct SBVideoMode
    {
        public int      XRes;
        public int      YRes;
        public int      BitsPerPixel;
        public int      RefreshRate;
        public int      Format;
        public string   AspectRatio;

        public override string ToString()
        {
            string strResult = string.Format("{0}x{1}x{2} {3} Hz", XRes, YRes, BitsPerPixel, RefreshRate);
            return strResult;
        }

        public string ToStringNoRate()
        {
            string strResult = string.Format("{0}x{1}x{2}", XRes, YRes, BitsPerPixel);
            return strResult;
        }

        public string ToStringNoRateNoPixelFormat()
        {
            string strResult = string.Format("{0}x{1}", XRes, YRes);
            return strResult;
        }

        /// <summary>
        /// Sets AspectRatio from the current XRes and YRes. Call it again after changing either
        /// one.
        /// </summary>
        public void ConfigureAspectRatio()
        {
            AspectRatio = GetAspectRatio(XRes, YRes);
        }

        /// <summary>
        /// Returns the key in AspectRatioValues whose width/height value, times the height, comes
        /// nearest the given width. For 1280x720, 16:9 gives 1.777…×720 ≈ 1280, a gap near 0, so
        /// "16:9" is returned. A tie keeps the ratio found first, because the test uses a strict
        /// less-than. If the table is empty (InitializeAspectRatios not yet run), the result is "".
        /// </summary>
        public static string GetAspectRatio(int _iXRes, int _iYRes)
        {
            float fMinDifference = float.MaxValue;
            string strResult = "";
            foreach(string strRatio in GSGraphicsConfig.AspectRatioValues.Keys)
            {
                float fValue = GSGraphicsConfig.AspectRatioValues[strRatio] * _iYRes;
                float fDifference = Math.Abs(fValue - _iXRes);
                if (fDifference < fMinDifference)
                {
                    fMinDifference = fDifference;
                    strResult = strRatio;
                }
            }
            return strResult;
        }

        /// <summary>
        /// Reads the text that ToString writes. "1280x720x32 60 Hz" splits on 'x' into "1280",
        /// "720" and "32 60 Hz", and the last part splits on spaces into 32 bpp and 60 Hz. Text
        /// with no 'x' throws on arrSplits[1], so the catch returns a zeroed mode whose AspectRatio
        /// is null.
        /// </summary>
        public static SBVideoMode Parse(string _resolution)
        {
            try
            {
                string[] arrSplits = _resolution.Split(new char[]{'x'}, StringSplitOptions.RemoveEmptyEntries);
                //Now there should be one, two or three items
                int     iWidth = -1;
                int     iHeight = -1;
                // Used when the text has no third 'x' part, as in "800x600". Width and height stay
                // -1 if they fail to parse.
                int     iBpp = 32;
                int     iRefreshRate = 60;
                int     iValue;

                //Width and heigth
                if (int.TryParse(arrSplits[0], out iValue)) iWidth = iValue;
                if (int.TryParse(arrSplits[1], out iValue)) iHeight = iValue;

                //Bpp and refreshrate
                if (arrSplits.Length > 2)
                {
                    string[] arrEnd = arrSplits[2].Split(new char[]{' '}, StringSplitOptions.RemoveEmptyEntries);
                    if (int.TryParse(arrEnd[0], out iValue)) iBpp = iValue;
                    if (arrEnd.Length > 1)
                    {
                        if (int.TryParse(arrEnd[1], out iValue)) iRefreshRate = iValue;
                    }
                }
                
                //Resulting struct
                SBVideoMode mode  = new SBVideoMode();
                mode.XRes = iWidth;
                mode.YRes = iHeight;
                mode.BitsPerPixel = iBpp;
                mode.RefreshRate = iRefreshRate;
                mode.ConfigureAspectRatio();
                return mode;
            }
            catch(Exception)
            {
                SBVideoMode mode = new SBVideoMode();
                return mode;
            }
        }

    
    }

    /// <summary>
    /// Per-instance fields hold the user's choices, while static members hold the display
    /// capabilities that every instance shares.
    /// </summary>
    public class GSGraphicsConfig
    {
        #region Enums

        public enum eShaderQuality
        {
	        Low,
	        Medium,
	        High
        };

        public enum eParticleQuality
        {
	        half_resolution,
	        intermediate,
	        full_resolution
        };

        public enum eDirectX
        {
            Undetermined = 0,
            DX9,
            DX11
        }

        #endregion

        #region Attributes

        /// <summary>
        /// Each mode the native code reported, in its enumeration order. GetValidVideoMode falls
        /// back to its first entry.
        /// </summary>
        private static List<SBVideoMode>   m_videoModes = new List<SBVideoMode>();
        private static List<int>           m_availableRates = new List<int>();
        private static List<string>        m_availableAspectRatios = new List<string>();

        /// <summary>
        /// After InitializeResolutions this holds ToString strings of the modes without duplicates.
        /// GetValidVideoMode searches it to decide whether a mode is exactly available.
        /// </summary>
        private static List<string>        m_resolutions = new List<string>(new string[]{"1024x780"});
        /// <summary>
        /// Ratio names used as keys for m_aspectRatioValues. Each must have the form "a:b" and
        /// appear only once, or InitializeAspectRatios throws.
        /// </summary>
        private static List<string>        m_aspectRatios = new List<string>(new string[]{ "4:3", "16:9", "16:10", "5:3", "5:4", "3:4", "17:10"});
        private static Dictionary<string, float> m_aspectRatioValues = new Dictionary<string,float>();
        
        private eShaderQuality      m_shaderQuality;
        private eParticleQuality    m_particleQuality;
        private bool                m_shadowEnabled;
        private bool                m_distortionEnabled;
        private bool                m_antialiasingEnabled;
        private bool                m_fullScreenMode;
        /// <summary>
        /// The constructor sets this again. The initializer covers only code that runs before the
        /// constructor body.
        /// </summary>
        private bool                m_vsync = true;
        private SBVideoMode         m_videoMode = new SBVideoMode();
        private eDirectX            m_selectedDirectX;

        #endregion

        #region Functions

        /// <summary>
        /// Constructor
        /// </summary>
        public GSGraphicsConfig()
        {
            m_fullScreenMode        = true;
            m_vsync                 = true;
            m_shaderQuality         = eShaderQuality.High;
            m_particleQuality       = eParticleQuality.full_resolution;
            m_shadowEnabled         = true;
            m_distortionEnabled     = true;
            m_antialiasingEnabled   = true;
            
            //This is a wrong place, but is useful...
            m_selectedDirectX = eDirectX.Undetermined;
            // Any non-zero result from the native IsWinXP check picks DX9. Otherwise the value
            // stays Undetermined until a file or a caller sets it.
            if (IsWinXP() != 0) m_selectedDirectX = eDirectX.DX9;
        }

        #endregion

        #region Properties

        /// <summary>
        /// The static setters swap the whole list. InitializeResolutions then clears and refills
        /// whatever list is current, so other code holding the old list keeps stale data.
        /// </summary>
        public static List<string> AvailableAspectRatios
        {
            get { return  m_availableAspectRatios; }
            set { m_availableAspectRatios = value; }
        }

        public static Dictionary<string, float> AspectRatioValues
        {
            get { return  m_aspectRatioValues; }
            set { m_aspectRatioValues = value; }
        }

        public static List<int> AvailableRates
        {
            get { return  m_availableRates; }
            set { m_availableRates = value; }
        }

        public static List<SBVideoMode> VideoModes
        {
            get { return m_videoModes; }
            set { m_videoModes = value; }
        }

	    public static List<string> Resolutions
        {
            get { return m_resolutions; }
            set { m_resolutions = value; }
        }
    
        public static List<string> AspectRatios
        {
            get { return m_aspectRatios; }
            set { m_aspectRatios = value; }
        }
    
        public bool FullScreenMode
        {
            get { return m_fullScreenMode; }
            set { m_fullScreenMode = value; }
        }
    
        public bool VSync
        {
            get { return m_vsync; }
            set { m_vsync = value; }
        }
    
        public eShaderQuality ShaderQuality
        {
            get { return m_shaderQuality; }
            set { m_shaderQuality = value; }
        }
    
        public eParticleQuality ParticleQuality
        {
            get { return m_particleQuality; }
            set { m_particleQuality = value; }
        }
   
        public bool ShadowsEnabled
        {
            get { return m_shadowEnabled; }
            set { m_shadowEnabled = value; }
        }
    
        public bool DistortionEnabled
        {
            get { return m_distortionEnabled; }
            set { m_distortionEnabled = value; }
        }
    
        public bool AntialiasingEnabled
        {
            get { return m_antialiasingEnabled; }
            set { m_antialiasingEnabled = value; }
        }

        public eDirectX SelectedDirectX
        {
            get { return m_selectedDirectX; }
            set { m_selectedDirectX = value; }
        }

        public SBVideoMode VideoMode
        {
            get { return m_videoMode; }
            set { m_videoMode = value; }
        }

        #endregion

        #region Functions

        /// <summary>
        /// Comparer that puts larger modes first: by width, then height, then refresh rate, then
        /// bits per pixel. Sorting 1920x1080 and 1280x720 puts 1920x1080 at index 0, and for equal
        /// sizes 75 Hz comes before 60 Hz.
        /// </summary>
        internal static int CompareVideoModesByResolution(SBVideoMode _modeA, SBVideoMode _modeB)
        {
            int iCompareWidth = _modeA.XRes == _modeB.XRes ? 0 : _modeA.XRes > _modeB.XRes ? -1 : 1;
            int iCompareHeight = _modeA.YRes == _modeB.YRes ? 0 : _modeA.YRes > _modeB.YRes ? -1 : 1;
            if (iCompareWidth != 0) return iCompareWidth;
            if (iCompareHeight != 0) return iCompareHeight;

            int iCompareRates = _modeA.RefreshRate == _modeB.RefreshRate ? 0 : _modeA.RefreshRate > _modeB.RefreshRate ? -1 : 1;
            if (iCompareRates != 0) return iCompareRates;

            int iComparePixelFormat = _modeA.BitsPerPixel == _modeB.BitsPerPixel ? 0 : _modeA.BitsPerPixel > _modeB.BitsPerPixel ? -1 : 1;
            return iComparePixelFormat;
        }

        /// <summary>
        /// Picks the largest mode, after sorting, among those with the refresh rate at index 0 of
        /// m_availableRates, then passes it through GetValidVideoMode. Returns false when no rates
        /// are known or no mode uses that rate, and then m_videoMode is left unchanged.
        /// </summary>
        public bool SetDefaultVideoMode()
        {
            //Largest resolution for the first available refresh rate
            if (m_availableRates.Count <= 0) return false;
            foreach(int iRate in m_availableRates)
            {
                List<SBVideoMode> listVideo = GetVideoModesWithRefreshRate(m_availableRates[0]);
                listVideo.Sort(new Comparison<SBVideoMode>(CompareVideoModesByResolution));
                foreach (SBVideoMode videoMode in listVideo)
                {
                    m_videoMode = GetValidVideoMode(videoMode);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Refresh rate is ignored here: width, height and bits per pixel must all match some
        /// enumerated mode.
        /// </summary>
        public bool IsValidVideoMode(SBVideoMode _videoMode)
        {
            foreach (SBVideoMode mode in m_videoModes)
            {
                if (mode.XRes == _videoMode.XRes && mode.YRes == _videoMode.YRes && mode.BitsPerPixel == _videoMode.BitsPerPixel)
                {
                    return true;
                }
            }
            return false;
        }
        
        /// <summary>
        /// A missing file gives the constructor defaults with no video mode chosen. Each line must
        /// be "key=value" with exactly two non-empty parts around '=', so "width=" or "a=b=c" are
        /// skipped. Keys, and the enum values, are compared in lower case. Bool values use
        /// bool.TryParse, which accepts "true"/"false" in any case. Unknown keys and values that
        /// fail to parse leave the current setting alone. A later duplicate key overwrites an
        /// earlier one.
        /// </summary>
        public static GSGraphicsConfig FromIniFile(string _filename)
        {
            GSGraphicsConfig graphicsConfig = new GSGraphicsConfig();
            if (!File.Exists(_filename)) return graphicsConfig;
            var fileStream = new FileStream(_filename, FileMode.Open, FileAccess.Read);
            var reader = new StreamReader((Stream)fileStream);

            int     iWidth = -1;
            int     iHeight = -1;
            // -1 stays when the file has no refresh_rate. That mode text then matches no stored
            // string, so GetValidVideoMode takes the first mode with the same width and height.
            int     iRefreshRate = -1;
            int     iBppToUse = 32;


            //Start reading the file
            while (!reader.EndOfStream)
            {
                string strLine = reader.ReadLine();
                if (strLine.Contains("=") == true)
                {
                    string[] strSplitLine = strLine.Split(new char[] { '=' }, StringSplitOptions.RemoveEmptyEntries);
                    if (strSplitLine.Length == 2)
                    {
	                    if(strSplitLine[0].ToLower() == "width")
	                    {
		                    int iValue;
		                    if(int.TryParse(strSplitLine[1], out iValue)) iWidth = iValue;
	                    }
	                    else if(strSplitLine[0].ToLower() == "height")
	                    {
		                    int iValue;
		                    if(int.TryParse(strSplitLine[1], out iValue)) iHeight = iValue;
                        }
	                    else if(strSplitLine[0].ToLower() == "fullscreen")
	                    {
		                    bool bValue = false;
		                    if(bool.TryParse(strSplitLine[1], out bValue)) graphicsConfig.FullScreenMode = bValue;
                        }
                        else if (strSplitLine[0].ToLower() == "vsync")
	                    {
		                    bool bValue = false;
		                    if(bool.TryParse(strSplitLine[1], out bValue)) graphicsConfig.VSync = bValue;
	                    }
	                    else if(strSplitLine[0].ToLower() == "shader_quality")
	                    {
		                    if(strSplitLine[1].ToLower() == "low") graphicsConfig.ShaderQuality = eShaderQuality.Low;
		                    else if(strSplitLine[1].ToLower() == "medium") graphicsConfig.ShaderQuality = eShaderQuality.Medium;
		                    else if(strSplitLine[1].ToLower() == "high") graphicsConfig.ShaderQuality = eShaderQuality.High;
	                    }
	                    else if(strSplitLine[0].ToLower() == "particle_quality")
	                    {
		                    if(strSplitLine[1].ToLower() == "half_resolution") graphicsConfig.ParticleQuality = eParticleQuality.half_resolution;
		                    else if(strSplitLine[1].ToLower() == "intermediate") graphicsConfig.ParticleQuality = eParticleQuality.intermediate;
		                    else if(strSplitLine[1].ToLower() == "full_resolution") graphicsConfig.ParticleQuality = eParticleQuality.full_resolution;
	                    }
	                    else if(strSplitLine[0].ToLower() == "distortion")
	                    {
		                    bool bValue = false;
		                    if(bool.TryParse(strSplitLine[1], out bValue)) graphicsConfig.DistortionEnabled = bValue;
	                    }
	                    else if(strSplitLine[0].ToLower() == "shadows")
	                    {
		                    bool bValue = false;
		                    if(bool.TryParse(strSplitLine[1], out bValue)) graphicsConfig.ShadowsEnabled = bValue;
	                    }
	                    else if(strSplitLine[0].ToLower() == "antialiasing")
	                    {
		                    bool bValue = false;
		                    if(bool.TryParse(strSplitLine[1], out bValue)) graphicsConfig.AntialiasingEnabled = bValue;
                        }
	                    else if(strSplitLine[0].ToLower() == "bits_per_pixel")
	                    {
		                    // Only 16 is kept. Any other number that parses, such as 24, becomes
		                    // 32.
		                    int iValue = 16;
		                    if(int.TryParse(strSplitLine[1], out iValue))
		                    {
			                    if(iValue == 16) iBppToUse = iValue;
			                    else iBppToUse = 32;
		                    }
	                    }
	                    else if(strSplitLine[0].ToLower() == "refresh_rate")
	                    {
		                    int iValue;
		                    if(int.TryParse(strSplitLine[1], out iValue)) iRefreshRate = iValue;
	                    }
                        else if(strSplitLine[0].ToLower() == "selected_dx")
                        {
                            // An unrecognized value resets this to Undetermined, even if the
                            // constructor had chosen DX9.
                            graphicsConfig.SelectedDirectX = eDirectX.Undetermined;
                            if(strSplitLine[1].ToLower()=="dx11") graphicsConfig.SelectedDirectX = eDirectX.DX11;
                            else if (strSplitLine[1].ToLower() == "dx9") graphicsConfig.SelectedDirectX = eDirectX.DX9;
                        }
                    }
                }
            }

            //Filter to find if we are in the resolution list or something near to this one
            if (iWidth > 0 && iHeight > 0)
            {
                SBVideoMode video = new SBVideoMode();
                video.XRes = iWidth;
                video.YRes = iHeight;
                video.BitsPerPixel = iBppToUse;
                video.RefreshRate = iRefreshRate;
                video.ConfigureAspectRatio();
                // GetValidVideoMode keeps the mode only when its text is exactly listed. Otherwise
                // it returns the first enumerated mode with the same size, or the first mode of
                // all.
                graphicsConfig.m_videoMode = GetValidVideoMode(video);
            }
            else
            {
                graphicsConfig.SetDefaultVideoMode();
            }

	        //Close
	        fileStream.Close();
            return graphicsConfig;
        }

        /// <summary>
        /// FileMode.Create truncates, so afterwards the file holds only the selected_dx line.
        /// Reading it back with FromIniFile gives default settings plus this DirectX choice, and
        /// calls SetDefaultVideoMode because no size is present.
        /// </summary>
        public bool SaveOnlyDirectX(string _filename)
        {
            try
            {
                var fileStream = new FileStream(_filename, FileMode.Create, FileAccess.Write);
                var writer = new StreamWriter((Stream)fileStream);
                // The lower-cased enum name ("dx9", "dx11" or "undetermined") is what FromIniFile
                // reads back. "undetermined" matches neither branch there, so it loads as
                // Undetermined.
                writer.WriteLine(string.Format("selected_dx={0}", m_selectedDirectX.ToString().ToLower()));
               
                writer.Close();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Writes every setting in the key=value form FromIniFile reads. Any I/O exception is
        /// caught and reported only by the false return value.
        /// </summary>
        public bool Save(string _filename)
        {
            try
            {
                var fileStream = new FileStream(_filename, FileMode.Create, FileAccess.Write);
                var writer = new StreamWriter((Stream)fileStream);

	            //Write the config
                SBVideoMode selectedVideo = m_videoMode;
                int iWidth;
                int iHeight;
                int iBPP;
                int iRRate;
                iWidth = selectedVideo.XRes;
                iHeight = selectedVideo.YRes;
                iBPP = selectedVideo.BitsPerPixel;
                iRRate = selectedVideo.RefreshRate;

                writer.WriteLine(string.Format("width={0}", iWidth));
                writer.WriteLine(string.Format("height={0}", iHeight));
                writer.WriteLine(string.Format("bits_per_pixel={0}", iBPP));
                writer.WriteLine(string.Format("refresh_rate={0}", iRRate));
                // Booleans are lower-cased to "true"/"false". bool.TryParse reads either case
                // back.
                writer.WriteLine(string.Format("fullscreen={0}", m_fullScreenMode.ToString().ToLower()));
                writer.WriteLine(string.Format("vsync={0}", m_vsync.ToString().ToLower()));
                // Enum names are lower-cased so they match the string comparisons in FromIniFile,
                // such as "full_resolution" or "high".
                writer.WriteLine(string.Format("shader_quality={0}", m_shaderQuality.ToString().ToLower()));
                writer.WriteLine(string.Format("particle_quality={0}", m_particleQuality.ToString().ToLower()));
                writer.WriteLine(string.Format("distortion={0}", m_distortionEnabled.ToString().ToLower()));
                writer.WriteLine(string.Format("shadows={0}", m_shadowEnabled.ToString().ToLower()));
                writer.WriteLine(string.Format("antialiasing={0}", m_antialiasingEnabled.ToString().ToLower()));
                writer.WriteLine(string.Format("selected_dx={0}", m_selectedDirectX.ToString().ToLower()));
	            //Close
                writer.Close();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Returns the number of modes the native code reported, or 0 if any step throws. After an
        /// exception the lists may be partly filled, since they were cleared first.
        /// </summary>
        public static int InitializeResolutions()
        {
            try
            {
                // Must run before the loop, because ConfigureAspectRatio looks up
                // AspectRatioValues.
                InitializeAspectRatios();

                //Clear the list
                m_resolutions.Clear();
                m_videoModes.Clear();
                m_availableRates.Clear();
                m_availableAspectRatios.Clear();

                //Read the resolution and fill the list
                int iModes = EnumVideoModes();
                for (int iIndexMode = 0; iIndexMode < iModes; ++iIndexMode)
                {
                    SBVideoMode vidMode = new SBVideoMode();
                    // The native side fills the struct through the ref argument. Its return value
                    // is not checked.
                    GetVideoMode(iIndexMode, ref vidMode);
                    vidMode.ConfigureAspectRatio();
                    m_videoModes.Add(vidMode);

                    //Fill the list of available resolutions
                    string strVideoMode = vidMode.ToString();
                    // Modes differing only in fields that ToString leaves out, such as Format,
                    // give the same string and are stored once. m_videoModes still keeps every
                    // one.
                    if(m_resolutions.Contains(strVideoMode) == false)
		                m_resolutions.Add(strVideoMode);
                    if (m_availableRates.Contains(vidMode.RefreshRate) == false)
                        m_availableRates.Add(vidMode.RefreshRate);
                    if (m_availableAspectRatios.Contains(vidMode.AspectRatio) == false)
                        m_availableAspectRatios.Add(vidMode.AspectRatio);
                }
                return iModes;
            }
            catch (Exception)
            {
                return 0;
            }
    }
        
        /// <summary>
        /// Returns a new list of matches in enumeration order, empty when none have that rate.
        /// Changing it leaves m_videoModes as it was.
        /// </summary>
        public static List<SBVideoMode> GetVideoModesWithRefreshRate(int _iRefreshRate)
        {
            List<SBVideoMode> listModes = new List<SBVideoMode>();
            foreach(SBVideoMode item in m_videoModes)
            {
                if (item.RefreshRate == _iRefreshRate) listModes.Add(item);
            }
            return listModes;
        }


        /// <summary>
        /// Match is by the ratio string ConfigureAspectRatio gave, such as "16:9". Calls can be
        /// chained on the results of the other filters.
        /// </summary>
        public static List<SBVideoMode> GetVideoModesWithAspectRatio(string _aspectRatio, List<SBVideoMode> _sourceVideoModes)
        {
            List<SBVideoMode> listModes = new List<SBVideoMode>();
            foreach(SBVideoMode item in _sourceVideoModes)
            {
                if (item.AspectRatio == _aspectRatio) listModes.Add(item);
            }
            return listModes;
        }

        public static List<SBVideoMode> GetVideoModesWithPixelFormat(int _iBitsPerPixel, List<SBVideoMode> _sourceVideoModes)
        {
            List<SBVideoMode> listModes = new List<SBVideoMode>();
            foreach (SBVideoMode item in _sourceVideoModes)
            {
                if (item.BitsPerPixel == _iBitsPerPixel) listModes.Add(item);
            }
            return listModes;
        }

        #region Private methods

        /// <summary>
        /// Turns each "a:b" string into a/b, so "16:9" gives 1.777… and "4:3" gives 1.333….
        /// TryParse results are not checked, so a part that fails to parse becomes 0. A repeated
        /// key makes Dictionary.Add throw.
        /// </summary>
        private static void InitializeAspectRatios()
        {
            m_aspectRatioValues.Clear();
            foreach (string item in m_aspectRatios)
            {
                string[] strVals = item.Split(new char[] { ':' }, StringSplitOptions.RemoveEmptyEntries);
                float fWidth, fHeight, fFinalValue;
                float.TryParse(strVals[0], out fWidth);
                float.TryParse(strVals[1], out fHeight);
                fFinalValue = fWidth / fHeight;
                m_aspectRatioValues.Add(item, fFinalValue);
            }
        }

        /// <summary>
        /// Returns the given mode when its full ToString text is listed. Otherwise it returns the
        /// first enumerated mode with the same width and height, which can have another refresh
        /// rate or bit depth. If there is none, it returns the first enumerated mode.
        /// </summary>
        private static SBVideoMode GetValidVideoMode(SBVideoMode _videoMode)
	    {
            if (m_resolutions.Contains(_videoMode.ToString()) == true)
                return _videoMode;

            //Else use the first mode with the same resolution
            foreach (SBVideoMode item in m_videoModes)
            {
                if (item.XRes == _videoMode.XRes && item.YRes == _videoMode.YRes)
                {
                    return item;
                }
            }

            return m_videoModes[0];
	    }

        /// <summary>
        /// Defaults to 1280x720 unless the text is exactly two 'x'-separated integers. "1920x1080"
        /// gives 1920 and 1080, while "1920x1080x32" has three parts and keeps the defaults.
        /// </summary>
        private void GetWidthAndHeight(out int _iWidth, out int _iHeight, string _resolution)
        {
            _iWidth = 1280;
            _iHeight = 720;
            if (_resolution.Contains("x") == true)
            {
                //Ex. 1280x720
                string[] strSizes = _resolution.Split(new char[] { 'x' }, StringSplitOptions.RemoveEmptyEntries);
                if (strSizes.Length == 2)
                {
                    int iWidth = -1, iHeight = -1;
                    bool bWidth = int.TryParse(strSizes[0], out iWidth);
                    bool bHeight = int.TryParse(strSizes[1], out iHeight);
                    if (bWidth)
                    {
                        if (bHeight)
                        {
                            _iWidth = iWidth;
                            _iHeight = iHeight;
                        }
                    }
                }
            }
        }

        #endregion

        #region BravaFenUtilitiesDll functions

        /// <summary>
        /// Native call that enumerates display modes and returns how many there are.
        /// InitializeResolutions uses it as the index bound for GetVideoMode.
        /// </summary>
        [DllImport("BravaFenUtilitiesDll.dll", CharSet = CharSet.Auto,
        CallingConvention = CallingConvention.StdCall)]
        public static extern int EnumVideoModes();

        /// <summary>
        /// Copies mode number _numVideoMode into the given struct through ref.
        /// </summary>
        [DllImport("BravaFenUtilitiesDll.dll", CharSet = CharSet.Auto,
        CallingConvention = CallingConvention.StdCall)]
        public static extern int GetVideoMode(int _numVideoMode, ref SBVideoMode _videoMode);

        /// <summary>
        /// Native platform check. The constructor treats any non-zero result as true.
        /// </summary>
        [DllImport("BravaFenUtilitiesDll.dll", CharSet = CharSet.Auto,
        CallingConvention = CallingConvention.StdCall)]
        public static extern int IsWinXP();

        #endregion


        #endregion
    }
}
