/*
 * Translates between the GSControlsConfig input enums (keyboard eSBInput, eButton and
 * eAnalogControl values) and three string forms: config strings held in static dictionaries, the
 * enum member names, and localized display text. Initialize fills every static table and must run
 * before any lookup. Until it runs, each lookup finds nothing and returns null or false. Calling
 * it again clears and rebuilds the tables. Parsing turns a config string into a boxed enum by
 * searching the dictionary values, and writing turns an enum into a string by key lookup; analog
 * controls carry their direction as a leading '-'. The display table built last in Initialize is
 * keyed by config string, so the friendly-string methods round-trip through the same strings that
 * parsing and writing use.
 */
using System;
using System.Collections.Generic;
using System.Text;
using eSBInput = BravaFen.ConfigData.GSControlsConfig.eSBInput;
using eButton = BravaFen.ConfigData.GSControlsConfig.eButton;
using eAnalogControl = BravaFen.ConfigData.GSControlsConfig.eAnalogControl;
namespace BravaFen.ConfigData
{
    /**
    Utility class for converting different GSControls types into strings and back.
    */
    public class GSInputConverter
    {
        /// <summary>
        /// Config string for each keyboard input. Values must stay unique, because
        /// GetKeyInputFromString searches by value and returns the first key whose value matches.
        /// </summary>
        static Dictionary<eSBInput, string> m_inputKeyStringMapping = new Dictionary<eSBInput, string>();
        /// <summary>
        /// Config string for each button, searched by value when parsing and by key when writing,
        /// in the same way as m_inputKeyStringMapping.
        /// </summary>
        static Dictionary<eButton, string> m_buttonsStringMapping = new Dictionary<eButton, string>();
        /// <summary>
        /// Config string for each analog control. These are the only strings that may carry a
        /// leading '-' for a negative direction.
        /// </summary>
        static Dictionary<eAnalogControl, string> m_analogControlStringMapping = new Dictionary<eAnalogControl, string>();
        /// <summary>
        /// Buttons that IsPadButton accepts: 16 of the 19 mapped buttons, leaving out BUTTON_LMB,
        /// BUTTON_RMB and BUTTON_WHEEL.
        /// </summary>
        static List<eButton> m_padButtons = new List<eButton>(new eButton[] {                                                  
                eButton.BUTTON_A,
                eButton.BUTTON_B,
                eButton.BUTTON_X,
                eButton.BUTTON_Y,
                eButton.BUTTON_LEFT_SHOULDER,
                eButton.BUTTON_LEFT_TRIGGER,
                eButton.BUTTON_RIGHT_SHOULDER,
                eButton.BUTTON_RIGHT_TRIGGER,
                eButton.BUTTON_LEFT_THUMB,
                eButton.BUTTON_RIGHT_THUMB,
                eButton.BUTTON_START,
                eButton.BUTTON_BACK,
                eButton.BUTTON_DPAD_UP,
                eButton.BUTTON_DPAD_DOWN,
                eButton.BUTTON_DPAD_LEFT,
                eButton.BUTTON_DPAD_RIGHT
        });
        /// <summary>
        /// Analog controls that IsPadAnalogControl accepts: the six trigger and thumb axes. The
        /// five ANALOGCONTROL_MOUSE_* and ANALOGCONTROL_ABS_MOUSE_* entries of
        /// m_analogControlStringMapping are left out.
        /// </summary>
        static List<eAnalogControl> m_padAnalogControls = new List<eAnalogControl>(new eAnalogControl[] {
            eAnalogControl.ANALOGCONTROL_LEFT_TRIGGER,
            eAnalogControl.ANALOGCONTROL_RIGHT_TRIGGER,
            eAnalogControl.ANALOGCONTROL_LEFT_THUMB_X,
            eAnalogControl.ANALOGCONTROL_LEFT_THUMB_Y,
            eAnalogControl.ANALOGCONTROL_RIGHT_THUMB_X,
            eAnalogControl.ANALOGCONTROL_RIGHT_THUMB_Y
        });
        /// <summary>
        /// Display text keyed by config string: key strings for keyboard input, enum names for
        /// buttons and analog controls. It is filled at the end of Initialize and read in both
        /// directions by InputStringToFriendlyString and FriendlyStringToInputString.
        /// </summary>
        static Dictionary<string, string> m_inputFriendlyDisplay = new Dictionary<string, string>();


        /**
        Initializes the StringTo input conversion dictionaries.
        */
        public static void Initialize()
        {
            // Each table is cleared before it is refilled because Dictionary.Add throws
            // ArgumentException on a key that is already present, so without the clear a second
            // Initialize call would fail at the first entry.
            m_inputKeyStringMapping.Clear();
            m_inputKeyStringMapping.Add(eSBInput.SB_KEY_ESCAPE, "escape");
            m_inputKeyStringMapping.Add(eSBInput.SB_KEY_1, "1");
            m_inputKeyStringMapping.Add(eSBInput.SB_KEY_2, "2");
            m_inputKeyStringMapping.Add(eSBInput.SB_KEY_3, "3");
            m_inputKeyStringMapping.Add(eSBInput.SB_KEY_4, "4");
            m_inputKeyStringMapping.Add(eSBInput.SB_KEY_5, "5");
            m_inputKeyStringMapping.Add(eSBInput.SB_KEY_6, "6");
            m_inputKeyStringMapping.Add(eSBInput.SB_KEY_7, "7");
            m_inputKeyStringMapping.Add(eSBInput.SB_KEY_8, "8");
            m_inputKeyStringMapping.Add(eSBInput.SB_KEY_9, "9");
            m_inputKeyStringMapping.Add(eSBInput.SB_KEY_0, "0");
            // The minus key is stored as "minus", not "-". No keyboard string here begins with
            // '-', so the leading '-' that marks a negative analog direction never collides with a
            // keyboard string.
            m_inputKeyStringMapping.Add(eSBInput.SB_KEY_MINUS, "minus");
            m_inputKeyStringMapping.Add(eSBInput.SB_KEY_EQUALS, "equals");
            m_inputKeyStringMapping.Add(eSBInput.SB_KEY_BACK, "back");
            m_inputKeyStringMapping.Add(eSBInput.SB_KEY_TAB, "tab");
            m_inputKeyStringMapping.Add(eSBInput.SB_KEY_Q, "q");
            m_inputKeyStringMapping.Add(eSBInput.SB_KEY_W, "w");
            m_inputKeyStringMapping.Add(eSBInput.SB_KEY_E, "e");
            m_inputKeyStringMapping.Add(eSBInput.SB_KEY_R, "r");
            m_inputKeyStringMapping.Add(eSBInput.SB_KEY_T, "t");
            m_inputKeyStringMapping.Add(eSBInput.SB_KEY_Y, "y");
            m_inputKeyStringMapping.Add(eSBInput.SB_KEY_U, "u");
            m_inputKeyStringMapping.Add(eSBInput.SB_KEY_I, "i");
            m_inputKeyStringMapping.Add(eSBInput.SB_KEY_O, "o");
            m_inputKeyStringMapping.Add(eSBInput.SB_KEY_P, "p");
            m_inputKeyStringMapping.Add(eSBInput.SB_KEY_LBRACKET, "left bracket");
            m_inputKeyStringMapping.Add(eSBInput.SB_KEY_RBRACKET, "right bracket");
            m_inputKeyStringMapping.Add(eSBInput.SB_KEY_RETURN, "return");
            m_inputKeyStringMapping.Add(eSBInput.SB_KEY_LCONTROL, "left control");
            m_inputKeyStringMapping.Add(eSBInput.SB_KEY_A, "a");
            m_inputKeyStringMapping.Add(eSBInput.SB_KEY_S, "s");
            m_inputKeyStringMapping.Add(eSBInput.SB_KEY_D, "d");
            m_inputKeyStringMapping.Add(eSBInput.SB_KEY_F, "f");
            m_inputKeyStringMapping.Add(eSBInput.SB_KEY_G, "g");
            m_inputKeyStringMapping.Add(eSBInput.SB_KEY_H, "h");
            m_inputKeyStringMapping.Add(eSBInput.SB_KEY_J, "j");
            m_inputKeyStringMapping.Add(eSBInput.SB_KEY_K, "k");
            m_inputKeyStringMapping.Add(eSBInput.SB_KEY_L, "l");
            m_inputKeyStringMapping.Add(eSBInput.SB_KEY_SEMICOLON, ";");
            m_inputKeyStringMapping.Add(eSBInput.SB_KEY_APOSTROPHE, "\'");
            m_inputKeyStringMapping.Add(eSBInput.SB_KEY_GRAVE, "~");
            m_inputKeyStringMapping.Add(eSBInput.SB_KEY_LSHIFT, "left shift");
            m_inputKeyStringMapping.Add(eSBInput.SB_KEY_BACKSLASH, "backslash");
            m_inputKeyStringMapping.Add(eSBInput.SB_KEY_Z, "z");
            m_inputKeyStringMapping.Add(eSBInput.SB_KEY_X, "x");
            m_inputKeyStringMapping.Add(eSBInput.SB_KEY_C, "c");
            m_inputKeyStringMapping.Add(eSBInput.SB_KEY_V, "v");
            m_inputKeyStringMapping.Add(eSBInput.SB_KEY_B, "b");
            m_inputKeyStringMapping.Add(eSBInput.SB_KEY_N, "n");
            m_inputKeyStringMapping.Add(eSBInput.SB_KEY_M, "m");
            m_inputKeyStringMapping.Add(eSBInput.SB_KEY_COMMA, "comma");
            m_inputKeyStringMapping.Add(eSBInput.SB_KEY_PERIOD, "period");
            m_inputKeyStringMapping.Add(eSBInput.SB_KEY_SLASH, "slash");
            m_inputKeyStringMapping.Add(eSBInput.SB_KEY_RSHIFT, "right shift");
            m_inputKeyStringMapping.Add(eSBInput.SB_KEY_MULTIPLY, "multiply");
            m_inputKeyStringMapping.Add(eSBInput.SB_KEY_LMENU, "left menu");
            m_inputKeyStringMapping.Add(eSBInput.SB_KEY_SPACE, "space");
            m_inputKeyStringMapping.Add(eSBInput.SB_KEY_CAPITAL, "capital");
            m_inputKeyStringMapping.Add(eSBInput.SB_KEY_F1, "f1");
            m_inputKeyStringMapping.Add(eSBInput.SB_KEY_F2, "f2");
            m_inputKeyStringMapping.Add(eSBInput.SB_KEY_F3, "f3");
            m_inputKeyStringMapping.Add(eSBInput.SB_KEY_F4, "f4");
            m_inputKeyStringMapping.Add(eSBInput.SB_KEY_F5, "f5");
            m_inputKeyStringMapping.Add(eSBInput.SB_KEY_F6, "f6");
            m_inputKeyStringMapping.Add(eSBInput.SB_KEY_F7, "f7");
            m_inputKeyStringMapping.Add(eSBInput.SB_KEY_F8, "f8");
            m_inputKeyStringMapping.Add(eSBInput.SB_KEY_F9, "f9");
            m_inputKeyStringMapping.Add(eSBInput.SB_KEY_F10, "f10");
            m_inputKeyStringMapping.Add(eSBInput.SB_KEY_NUMLOCK, "numlock");
            m_inputKeyStringMapping.Add(eSBInput.SB_KEY_SCROLL, "scroll");
            m_inputKeyStringMapping.Add(eSBInput.SB_KEY_NUMPAD7, "numpad7");
            m_inputKeyStringMapping.Add(eSBInput.SB_KEY_NUMPAD8, "numpad8");
            m_inputKeyStringMapping.Add(eSBInput.SB_KEY_NUMPAD9, "numpad9");
            m_inputKeyStringMapping.Add(eSBInput.SB_KEY_SUBTRACT, "subtract");
            m_inputKeyStringMapping.Add(eSBInput.SB_KEY_NUMPAD4, "numpad4");
            m_inputKeyStringMapping.Add(eSBInput.SB_KEY_NUMPAD5, "numpad5");
            m_inputKeyStringMapping.Add(eSBInput.SB_KEY_NUMPAD6, "numpad6");
            m_inputKeyStringMapping.Add(eSBInput.SB_KEY_ADD, "add");
            m_inputKeyStringMapping.Add(eSBInput.SB_KEY_NUMPAD1, "numpad1");
            m_inputKeyStringMapping.Add(eSBInput.SB_KEY_NUMPAD2, "numpad2");
            m_inputKeyStringMapping.Add(eSBInput.SB_KEY_NUMPAD3, "numpad3");
            m_inputKeyStringMapping.Add(eSBInput.SB_KEY_NUMPAD0, "numpad0");
            m_inputKeyStringMapping.Add(eSBInput.SB_KEY_DECIMAL, "decimal");
            m_inputKeyStringMapping.Add(eSBInput.SB_KEY_OEM_102, "oem_102");
            m_inputKeyStringMapping.Add(eSBInput.SB_KEY_F11, "f11");
            m_inputKeyStringMapping.Add(eSBInput.SB_KEY_F12, "f12");
            m_inputKeyStringMapping.Add(eSBInput.SB_KEY_F13, "f13");
            m_inputKeyStringMapping.Add(eSBInput.SB_KEY_F14, "f14");
            m_inputKeyStringMapping.Add(eSBInput.SB_KEY_F15, "f15");
            m_inputKeyStringMapping.Add(eSBInput.SB_KEY_KANA, "kana");
            m_inputKeyStringMapping.Add(eSBInput.SB_KEY_ABNT_C1, "abnt_c1");
            m_inputKeyStringMapping.Add(eSBInput.SB_KEY_CONVERT, "convert");
            m_inputKeyStringMapping.Add(eSBInput.SB_KEY_NOCONVERT, "noconvert");
            m_inputKeyStringMapping.Add(eSBInput.SB_KEY_YEN, "yen");
            m_inputKeyStringMapping.Add(eSBInput.SB_KEY_ABNT_C2, "abnt_c2");
            m_inputKeyStringMapping.Add(eSBInput.SB_KEY_NUMPADEQUALS, "numpad equals");
            m_inputKeyStringMapping.Add(eSBInput.SB_KEY_PREVTRACK, "prev track");
            m_inputKeyStringMapping.Add(eSBInput.SB_KEY_AT, "at");
            m_inputKeyStringMapping.Add(eSBInput.SB_KEY_COLON, "colon");
            m_inputKeyStringMapping.Add(eSBInput.SB_KEY_UNDERLINE, "underline");
            m_inputKeyStringMapping.Add(eSBInput.SB_KEY_KANJI, "kanji");
            m_inputKeyStringMapping.Add(eSBInput.SB_KEY_STOP, "stop");
            m_inputKeyStringMapping.Add(eSBInput.SB_KEY_AX, "ax");
            m_inputKeyStringMapping.Add(eSBInput.SB_KEY_UNLABELED, "unlabeled");
            m_inputKeyStringMapping.Add(eSBInput.SB_KEY_NEXTTRACK, "next track");
            m_inputKeyStringMapping.Add(eSBInput.SB_KEY_NUMPADENTER, "numpad enter");
            m_inputKeyStringMapping.Add(eSBInput.SB_KEY_RCONTROL, "right control");
            m_inputKeyStringMapping.Add(eSBInput.SB_KEY_MUTE, "mute");
            m_inputKeyStringMapping.Add(eSBInput.SB_KEY_CALCULATOR, "calculator");
            m_inputKeyStringMapping.Add(eSBInput.SB_KEY_PLAYPAUSE, "play pause");
            m_inputKeyStringMapping.Add(eSBInput.SB_KEY_MEDIASTOP, "media stop");
            m_inputKeyStringMapping.Add(eSBInput.SB_KEY_VOLUMEDOWN, "volume down");
            m_inputKeyStringMapping.Add(eSBInput.SB_KEY_VOLUMEUP, "volume up");
            m_inputKeyStringMapping.Add(eSBInput.SB_KEY_WEBHOME, "web home");
            m_inputKeyStringMapping.Add(eSBInput.SB_KEY_NUMPADCOMMA, "numpad comma");
            m_inputKeyStringMapping.Add(eSBInput.SB_KEY_DIVIDE, "divide");
            m_inputKeyStringMapping.Add(eSBInput.SB_KEY_SYSRQ, "sysreq");
            m_inputKeyStringMapping.Add(eSBInput.SB_KEY_RMENU, "right menu");
            m_inputKeyStringMapping.Add(eSBInput.SB_KEY_PAUSE, "pause");
            m_inputKeyStringMapping.Add(eSBInput.SB_KEY_HOME, "home");
            m_inputKeyStringMapping.Add(eSBInput.SB_KEY_UP, "up");
            m_inputKeyStringMapping.Add(eSBInput.SB_KEY_PRIOR, "prior");
            m_inputKeyStringMapping.Add(eSBInput.SB_KEY_LEFT, "left");
            m_inputKeyStringMapping.Add(eSBInput.SB_KEY_RIGHT, "right");
            m_inputKeyStringMapping.Add(eSBInput.SB_KEY_END, "end");
            m_inputKeyStringMapping.Add(eSBInput.SB_KEY_DOWN, "down");
            m_inputKeyStringMapping.Add(eSBInput.SB_KEY_NEXT, "next");
            m_inputKeyStringMapping.Add(eSBInput.SB_KEY_INSERT, "insert");
            m_inputKeyStringMapping.Add(eSBInput.SB_KEY_DELETE, "delete");
            m_inputKeyStringMapping.Add(eSBInput.SB_KEY_LWIN, "left win");
            m_inputKeyStringMapping.Add(eSBInput.SB_KEY_RWIN, "right win");
            m_inputKeyStringMapping.Add(eSBInput.SB_KEY_APPS, "apps");
            m_inputKeyStringMapping.Add(eSBInput.SB_KEY_POWER, "power");
            m_inputKeyStringMapping.Add(eSBInput.SB_KEY_SLEEP, "sleep");
            m_inputKeyStringMapping.Add(eSBInput.SB_KEY_WAKE, "wake");
            m_inputKeyStringMapping.Add(eSBInput.SB_KEY_WEBSEARCH, "websearch");
            m_inputKeyStringMapping.Add(eSBInput.SB_KEY_WEBFAVORITES, "webfavorites");
            m_inputKeyStringMapping.Add(eSBInput.SB_KEY_WEBREFRESH, "webrefresh");
            m_inputKeyStringMapping.Add(eSBInput.SB_KEY_WEBSTOP, "webstop");
            m_inputKeyStringMapping.Add(eSBInput.SB_KEY_WEBFORWARD, "webforward");
            m_inputKeyStringMapping.Add(eSBInput.SB_KEY_WEBBACK, "webback");
            m_inputKeyStringMapping.Add(eSBInput.SB_KEY_MYCOMPUTER, "mycomputer");
            m_inputKeyStringMapping.Add(eSBInput.SB_KEY_MAIL, "mymail");
            m_inputKeyStringMapping.Add(eSBInput.SB_KEY_MEDIASELECT, "media select");
            m_inputKeyStringMapping.Add(eSBInput.SB_KEY_BACKSPACE, "backspace");
            m_inputKeyStringMapping.Add(eSBInput.SB_KEY_NUMPADSTAR, "numpad star");
            m_inputKeyStringMapping.Add(eSBInput.SB_KEY_LALT, "left alt");
            m_inputKeyStringMapping.Add(eSBInput.SB_KEY_CAPSLOCK, "capslock");
            m_inputKeyStringMapping.Add(eSBInput.SB_KEY_NUMPADMINUS, "numpad minus");
            m_inputKeyStringMapping.Add(eSBInput.SB_KEY_NUMPADPLUS, "numpad plus");
            m_inputKeyStringMapping.Add(eSBInput.SB_KEY_NUMPADPERIOD, "numpad period");
            m_inputKeyStringMapping.Add(eSBInput.SB_KEY_NUMPADSLASH, "numpad slash");
            m_inputKeyStringMapping.Add(eSBInput.SB_KEY_RALT, "right alt");
            m_inputKeyStringMapping.Add(eSBInput.SB_KEY_UPARROW, "up arrow");
            m_inputKeyStringMapping.Add(eSBInput.SB_KEY_PGUP, "page up");
            m_inputKeyStringMapping.Add(eSBInput.SB_KEY_LEFTARROW, "left arrow");
            m_inputKeyStringMapping.Add(eSBInput.SB_KEY_RIGHTARROW, "right arrow");
            m_inputKeyStringMapping.Add(eSBInput.SB_KEY_DOWNARROW, "down arrow");
            m_inputKeyStringMapping.Add(eSBInput.SB_KEY_PGDN, "page down");
            



            // Every button string must equal its member name. The display table built below keys
            // buttons by Enum.GetNames output, and a different string here would leave the parsed
            // string with no display entry.
            m_buttonsStringMapping.Clear();
            m_buttonsStringMapping.Add(eButton.BUTTON_A, "BUTTON_A");
            m_buttonsStringMapping.Add(eButton.BUTTON_B, "BUTTON_B");
            m_buttonsStringMapping.Add(eButton.BUTTON_X, "BUTTON_X");
            m_buttonsStringMapping.Add(eButton.BUTTON_Y, "BUTTON_Y");
            m_buttonsStringMapping.Add(eButton.BUTTON_LEFT_SHOULDER, "BUTTON_LEFT_SHOULDER");
            m_buttonsStringMapping.Add(eButton.BUTTON_LEFT_TRIGGER, "BUTTON_LEFT_TRIGGER");
            m_buttonsStringMapping.Add(eButton.BUTTON_RIGHT_SHOULDER, "BUTTON_RIGHT_SHOULDER");
            m_buttonsStringMapping.Add(eButton.BUTTON_RIGHT_TRIGGER, "BUTTON_RIGHT_TRIGGER");
            m_buttonsStringMapping.Add(eButton.BUTTON_LEFT_THUMB, "BUTTON_LEFT_THUMB");
            m_buttonsStringMapping.Add(eButton.BUTTON_RIGHT_THUMB, "BUTTON_RIGHT_THUMB");
            m_buttonsStringMapping.Add(eButton.BUTTON_START, "BUTTON_START");
            m_buttonsStringMapping.Add(eButton.BUTTON_BACK, "BUTTON_BACK");
            m_buttonsStringMapping.Add(eButton.BUTTON_DPAD_UP, "BUTTON_DPAD_UP");
            m_buttonsStringMapping.Add(eButton.BUTTON_DPAD_DOWN, "BUTTON_DPAD_DOWN");
            m_buttonsStringMapping.Add(eButton.BUTTON_DPAD_LEFT, "BUTTON_DPAD_LEFT");
            m_buttonsStringMapping.Add(eButton.BUTTON_DPAD_RIGHT, "BUTTON_DPAD_RIGHT");
            m_buttonsStringMapping.Add(eButton.BUTTON_LMB, "BUTTON_LMB");
            m_buttonsStringMapping.Add(eButton.BUTTON_RMB, "BUTTON_RMB");
            m_buttonsStringMapping.Add(eButton.BUTTON_WHEEL, "BUTTON_WHEEL");
            
            // Eleven analog controls can be written or parsed with a '-' direction prefix, and
            // only the first six also count as pad controls.
            m_analogControlStringMapping.Clear();
            m_analogControlStringMapping.Add(eAnalogControl.ANALOGCONTROL_LEFT_TRIGGER, "ANALOGCONTROL_LEFT_TRIGGER");
            m_analogControlStringMapping.Add(eAnalogControl.ANALOGCONTROL_RIGHT_TRIGGER, "ANALOGCONTROL_RIGHT_TRIGGER");
            m_analogControlStringMapping.Add(eAnalogControl.ANALOGCONTROL_LEFT_THUMB_X, "ANALOGCONTROL_LEFT_THUMB_X");
            m_analogControlStringMapping.Add(eAnalogControl.ANALOGCONTROL_LEFT_THUMB_Y, "ANALOGCONTROL_LEFT_THUMB_Y");
            m_analogControlStringMapping.Add(eAnalogControl.ANALOGCONTROL_RIGHT_THUMB_X, "ANALOGCONTROL_RIGHT_THUMB_X");
            m_analogControlStringMapping.Add(eAnalogControl.ANALOGCONTROL_RIGHT_THUMB_Y, "ANALOGCONTROL_RIGHT_THUMB_Y");
            m_analogControlStringMapping.Add(eAnalogControl.ANALOGCONTROL_MOUSE_X, "ANALOGCONTROL_MOUSE_X");
            m_analogControlStringMapping.Add(eAnalogControl.ANALOGCONTROL_MOUSE_Y, "ANALOGCONTROL_MOUSE_Y");
            m_analogControlStringMapping.Add(eAnalogControl.ANALOGCONTROL_MOUSE_WHEEL, "ANALOGCONTROL_MOUSE_WHEEL");
            m_analogControlStringMapping.Add(eAnalogControl.ANALOGCONTROL_ABS_MOUSE_X, "ANALOGCONTROL_ABS_MOUSE_X");
            m_analogControlStringMapping.Add(eAnalogControl.ANALOGCONTROL_ABS_MOUSE_Y, "ANALOGCONTROL_ABS_MOUSE_Y");

            // The display table is built last because it reads m_inputKeyStringMapping. Its keys
            // from all three sources must be distinct, since Add throws on a duplicate. The
            // keyboard strings above are lowercase words, digits or symbols, so they differ from
            // the uppercase button and analog names.
            m_inputFriendlyDisplay.Clear();


            // For each keyboard entry, the display text is looked up by enum name and stored under
            // the config string. For example, SB_KEY_ESCAPE looks up the resource "SB_KEY_ESCAPE"
            // and, if there is none, stores "escape" under the key "escape".
            foreach (GSControlsConfig.eSBInput eInput in m_inputKeyStringMapping.Keys)
            {
                string strKeyString = m_inputKeyStringMapping[eInput];
                string strKey = System.Enum.GetName(typeof(eSBInput), eInput);
                string strLocalizedString = GetLocalizedText(strKey);
                // ResourceManager.GetString returns null when no resource has that name, so
                // keyboard keys fall back to their config string and always get non-empty display
                // text.
                if (string.IsNullOrEmpty(strLocalizedString))
                {
                    strLocalizedString = strKeyString;
                }
                m_inputFriendlyDisplay.Add(strKeyString, strLocalizedString);
            }

            // Buttons and analog controls are keyed by every name Enum.GetNames reports, and that
            // covers the mapped strings because those equal the names. Unlike keyboard keys, their
            // display text gets no fallback, so it is null wherever the resources lack the name.
            string[] enumNames = System.Enum.GetNames(typeof(eButton));
            foreach (string strEnumName in enumNames)
            {
                m_inputFriendlyDisplay.Add(strEnumName, GetLocalizedText(strEnumName));
            }

            // This is the same pass for analog controls. A negative direction is not stored here;
            // the friendly-string methods add it as a '-' prefix.
            enumNames = System.Enum.GetNames(typeof(eAnalogControl));
            foreach (string strEnumName in enumNames)
            {
                m_inputFriendlyDisplay.Add(strEnumName, GetLocalizedText(strEnumName));
            }


        }
        /**
        Converts _strInput into the corresponding control input
        @param _strInput input string
        @return parsed control input or null
        */
        public static object GetControlInputFromString(string _strInput)
        {
            // The direction output is discarded, so callers get only the boxed enum or null.
            float fDirection;
            return (GetControlInputFromString(_strInput, out fDirection));
        }
        /**
        Converts _strInput into the corresponding control input. This version also
        outputs direction ,that is either a 1.0f for 'positive' direction or -1.0f for 'negative' 
        direction.
        @param _strInput input string
        @param _fDirection output of control direction for this type of input.
        @return parsed control input or null
        */
        public static object GetControlInputFromString(string _strInput, out float _fDirection)
        {
            // The direction defaults to 1.0f. Only the analog branch rewrites it, so a button or
            // key match always reports 1.0f.
            _fDirection = 1.0f;
            object oControlInput = null;
            // The order is buttons, then keyboard, then analog. A string such as
            // "-ANALOGCONTROL_LEFT_TRIGGER" matches neither of the first two tables and reaches
            // the analog parser, which strips the sign.
            oControlInput = GetButtonInputFromString(_strInput);
            if (oControlInput == null)
            {                
                oControlInput = GetKeyInputFromString(_strInput);
            }
           
            if (oControlInput == null)
            {
                // When nothing matches, this call still sets _fDirection while the result is null.
                // Non-null input gets DEFAULT_ANALOG_TRIGGER_THRESHOLD, or its negative after a
                // leading '-', and null input gets 1.0f.
                oControlInput = GetAnalogInputFromString(_strInput, out _fDirection);
            }
            return (oControlInput);
        }
        /**
        Converts _strInput into the corresponding control input. This version also
        outputs direction ,that is either the positive default analog trigger threshold for 'positive'
        direction or its negative for 'negative' direction.
        @param _strInput input string
        @param _fDirection output of control direction for this type of input.
        @return parsed control input or null
        */
        public static object GetAnalogInputFromString(string _strInput, out float _fDirection)
        {
            // Null is handled first because StartsWith would throw on it. The direction is then
            // 1.0f rather than the threshold.
            if (_strInput == null)
            {
                _fDirection = 1.0f;
                return (null);
            }
            string strLocalInput = _strInput;
            // The direction carries the threshold magnitude, not 1.0f. Example:
            // "-ANALOGCONTROL_RIGHT_THUMB_Y" is reduced to "ANALOGCONTROL_RIGHT_THUMB_Y", the
            // direction becomes -DEFAULT_ANALOG_TRIGGER_THRESHOLD, and the boxed
            // ANALOGCONTROL_RIGHT_THUMB_Y is returned.
            _fDirection = GSControlsConfig.DEFAULT_ANALOG_TRIGGER_THRESHOLD;
            // Only one leading '-' is removed, so "--X" is looked up as "-X" and fails. A bare "-"
            // leaves an empty string, which matches nothing, but the direction stays negative.
            if (strLocalInput.StartsWith("-"))
            {
                // Remove the negative
                strLocalInput = strLocalInput.Substring(1);
                // Set the direction
                _fDirection = -GSControlsConfig.DEFAULT_ANALOG_TRIGGER_THRESHOLD;
            }
            // ContainsValue and the loop each scan every entry, so a lookup takes time linear in
            // the table size. The == comparison is ordinal and case-sensitive, so
            // "analogcontrol_mouse_x" does not match.
            if (m_analogControlStringMapping.ContainsValue(strLocalInput))
            {
                foreach (GSControlsConfig.eAnalogControl eInput in m_analogControlStringMapping.Keys)
                {
                    if (m_analogControlStringMapping[eInput] == strLocalInput)
                    {
                        // The enum is returned boxed as object. Callers tell the kind apart by its
                        // runtime type, as GetInputString and IsPadButton do.
                        return (eInput);
                    }
                }
            }
            return (null);
        }
        /**
        Converts _strInput into the corresponding keyboard input
        @param _strInput input string
        @return parsed keyboard input or null
        */
        public static object GetKeyInputFromString(string _strInput)
        {
            // The search is by value, exact and case-sensitive: "Q" and "Escape" return null,
            // while "q" and "escape" match. A null argument fails ContainsValue and returns null
            // without throwing.
            if (m_inputKeyStringMapping.ContainsValue(_strInput))
            {
                foreach (GSControlsConfig.eSBInput eInput in m_inputKeyStringMapping.Keys)
                {
                    if (m_inputKeyStringMapping[eInput] == _strInput)
                    {
                        return (eInput);
                    }
                }
                
            }
            return (null);
        }
        /**
        Converts _strInput into the corresponding button input
        @param _strInput input string
        @return parsed button input or null
        */
        public static object GetButtonInputFromString(string _strInput)
        {
            // This is the same search over button strings. "BUTTON_LMB" parses here even though
            // IsPadButton later rejects it.
            if (m_buttonsStringMapping.ContainsValue(_strInput))
            {
                foreach (GSControlsConfig.eButton eInput in m_buttonsStringMapping.Keys)
                {
                    if (m_buttonsStringMapping[eInput] == _strInput)
                    {
                        return (eInput);
                    }
                }

            }        

            return (null);
        }
        /**
        Converts _eInput into the corresponding keyboard input string
        @param _eInput keyboard input
        @return converted string
        */
        public static string GetKeyInputString(eSBInput _eInput)
        {
            // ContainsKey guards the indexer, which would throw KeyNotFoundException for an
            // eSBInput value missing from the table, such as a cast integer. Null is returned
            // instead.
            if (m_inputKeyStringMapping.ContainsKey(_eInput))
            {
                return(m_inputKeyStringMapping[_eInput]);
            }
            return (null);
        }
        /**
        Converts _eAnalogInput and _fValue into the corresponding analog input string
        @param _eAnalogInput analog input
        @param _fValue direction value (can be 1.0f for 'positive direction, or -1.0f
        for 'negative' direction).
        @return converted string
        */
        public static string GetAnalogInputString(eAnalogControl _eAnalogInput, float _fValue)
        {
            // Any value below zero adds the '-' prefix, whether it is -1.0f or the negative
            // threshold produced by GetAnalogInputFromString. Zero and positive values write the
            // bare name. For example, (ANALOGCONTROL_LEFT_THUMB_X, -0.5f) gives
            // "-ANALOGCONTROL_LEFT_THUMB_X".
            if (m_analogControlStringMapping.ContainsKey(_eAnalogInput))
            {
                string strAnalog = m_analogControlStringMapping[_eAnalogInput];
                if (_fValue < 0.0f)
                {
                    strAnalog = "-" + strAnalog;
                }
                return (strAnalog);
            }
            return (null);
        }
        /**
        Converts _eButton into the corresponding button input string
        @param _eButton button input
        @return converted string
        */
        public static string GetButtonInputString(eButton _eButton)
        {
            // An eButton value with no entry returns null, so GetInputString does not throw on
            // unmapped values.
            if (m_buttonsStringMapping.ContainsKey(_eButton))
            {
                return (m_buttonsStringMapping[_eButton]);
            }
            return (null);
        }
        /**
        Converts _input into the corresponding input string for an input where
        there is not direction, like buttons or keyboard input.
        @param _input input object.
        @return converted string
        */
        public static string GetInputString(object _input)
        {
            // With a direction of 1.0f, an analog control passed here is written without the '-'
            // prefix.
            return (GetInputString(_input, 1.0f));
        }
        /**
        Converts _input into the corresponding input string for an input where
        there is direction, like analog inputs.
        @param _input input object.
        @param _fDirection direction value, can be 1.0f or -1.0f
        @return converted string
        */
        public static string GetInputString(object _input, float _fDirection)
        {
            // Dispatch uses the exact runtime type of the boxed value, so the object must be one
            // of the three enums itself. A boxed int or a string, even one equal to an enum value,
            // returns null.
            if (_input == null)
            {
                return (null);
            }
            Type oType = _input.GetType();
            if (oType == typeof(eSBInput))
            {
                return (GetKeyInputString((eSBInput)_input));
            }
            else if (oType == typeof(eButton))
            {
                return (GetButtonInputString((eButton)_input));
            }
            else if (oType == typeof(eAnalogControl))
            {
                // Only this branch uses _fDirection; keys and buttons ignore it.
                return (GetAnalogInputString((eAnalogControl)_input, _fDirection));
            } 
            return (null);
        }
        /**
        Converts _enumString into corresponding input object.
        @param _enumString string.
        @return input object or null.
        */
        public static object GetInputFromEnumString(string _enumString)
        {
            // Unlike GetControlInputFromString, this parses enum member names such as
            // "SB_KEY_ESCAPE" or "BUTTON_A", ignoring case. It tries eSBInput, then eButton, then
            // eAnalogControl, and the first enum that accepts the string wins.
            object oParsed = null;

            // Enum.Parse also accepts numeric strings without checking that they name a member.
            // Input like "5" is therefore always returned as an eSBInput and never reaches the
            // later enums.
            oParsed = ParseEnum(_enumString, typeof(eSBInput));
            if (oParsed != null)
            {
                return (oParsed);
            }
            oParsed = ParseEnum(_enumString, typeof(eButton));
            if (oParsed != null)
            {
                return (oParsed);
            }
            oParsed = ParseEnum(_enumString, typeof(eAnalogControl));
            if (oParsed != null)
            {
                return (oParsed);
            }
            return (null);
        }
        /**
        Returns whether _input is a pad button.
        @param _input input object.
        @return whether the input is a pad button.
        */
        public static bool IsPadButton(object _input)
        {
            if (_input == null)
            {
                return (false);
            }
            // Only a boxed eButton can pass. Null was turned away above, and any other type falls
            // through to false.
            if (_input.GetType() == typeof(eButton))
            {
                eButton eRegularButton = (eButton)_input;
                // Being mapped in m_buttonsStringMapping does not make a button a pad button; only
                // membership in m_padButtons counts.
                if (m_padButtons.Contains(eRegularButton))
                {
                    return (true);
                }
            }
            return (false);
        }
        /**
        Returns whether _input is a pad analog control.
        @param _input input object.
        @return whether the input is a pad analog control.
        */
        public static bool IsPadAnalogControl(object _input)
        {
            if (_input == null)
            {
                return (false);
            }
            if (_input.GetType() == typeof(eAnalogControl))
            {
                eAnalogControl eAnalogInput = (eAnalogControl)_input;
                // ANALOGCONTROL_MOUSE_* and ANALOGCONTROL_ABS_MOUSE_* values fail this check, even
                // though they parse and write the same way as the pad axes.
                if (m_padAnalogControls.Contains(eAnalogInput))
                {
                    return (true);
                }
            }
            return (false);
        }
        /**
        Converts _inputString into corresponding display string
        @param _inputString string
        @return displayable string or null
        */
        public static string InputStringToFriendlyString(string _inputString)
        {
            // Null or empty input returns null before StartsWith is reached.
            if (string.IsNullOrEmpty(_inputString))
            {
                return (null);
            }
            string strInput = _inputString;
            bool bNegative = false;
            // The Length check keeps a lone "-" whole, so it is looked up as "-". The minus key is
            // stored as "minus", so that lookup returns null.
            if (strInput.StartsWith("-") && (strInput.Length > 1))
            {
                strInput = strInput.Substring(1);
                bNegative = true;
            }
            // Example: "-ANALOGCONTROL_MOUSE_X" is looked up as "ANALOGCONTROL_MOUSE_X", and its
            // display text comes back with '-' prepended. "q" returns the text found for SB_KEY_Q,
            // or "q" itself if the resources have none.
            if (m_inputFriendlyDisplay.ContainsKey(strInput))
            {
                string strFriendly = m_inputFriendlyDisplay[strInput];
                if (bNegative)
                {
                    // If the stored text is null, an unsigned input returns null but a signed one
                    // returns "-", because string concatenation treats null as empty.
                    strFriendly = "-" + strFriendly;
                }
                return (strFriendly);
            }
            return (null);
        }
        /**
        Converts _friendlyString into corresponding input string
        @param _friendlyString string
        @return input string or null
        */
        public static string FriendlyStringToInputString(string _friendlyString)
        {
            // The argument must not be null. StartsWith is called on it without a check, so null
            // throws NullReferenceException.
            string strFriendly = _friendlyString;
            bool bNegative = false;
            // Sign handling mirrors InputStringToFriendlyString, so a signed friendly string
            // produced there converts back to the signed input string.
            if (strFriendly.StartsWith("-") && (strFriendly.Length > 1))
            {
                strFriendly = strFriendly.Substring(1);
                bNegative = true;
            }
            // This is a linear search over display text with ordinal comparison. If two inputs
            // share the same text, the key the dictionary enumerates first is returned, so
            // distinct inputs with equal localized names cannot both be recovered.
            foreach (string strKey in m_inputFriendlyDisplay.Keys)
            {
                if (m_inputFriendlyDisplay[strKey] == strFriendly)
                {
                    string strInput = strKey;
                    if (bNegative)
                    {
                        strInput = "-" + strInput;
                    }
                    return (strInput);
                }
            }            
            return (null);
        }

        #region Private Methods
        /// <summary>
        /// Wraps Enum.Parse with ignoreCase set to true and turns every failure into null: null,
        /// empty, an unknown name or an out-of-range number. This lets GetInputFromEnumString try
        /// each enum in turn.
        /// </summary>
        private static object ParseEnum(string _enumString, Type _enumType)
        {
            try
            {
                return Enum.Parse(_enumType, _enumString, true);
            }
            catch (Exception)
            {
                // not a valid enum string
                return (null);
            }
        }

        /// <summary>
        /// ResourceManager.GetString looks the name up for the current UI culture and returns null
        /// when it is absent. Initialize stores the results, so a later change of culture takes
        /// effect only after another Initialize call.
        /// </summary>
        private static string GetLocalizedText(string _strKey)
        {
            return (BravaFen.Properties.Resources.ResourceManager.GetString(_strKey));
        }
        #endregion

    }
}
