/*
 * Holds one input layout that binds each game action to a few alternative keys, controller buttons
 * or analog axes, and moves it to and from an XML file whose root element is Inputs. Loading first
 * reads every Layout, Input, ElementSet and Controller child, and only then builds each action's
 * input set, so a Set can name an ElementSet that appears anywhere in the file. Saving rebuilds
 * the whole document from the current bindings and regenerates the element sets they reference.
 * Controller button and axis indices are kept in two dictionaries and reach the native input
 * library only through ApplyControlMapping. Static wrappers poll that library for currently
 * pressed buttons and axes; SetControlValue writes one binding slot and EnsureIsUnique then
 * removes the same input from every other slot.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Runtime.InteropServices;
using System.IO;

namespace BravaFen.ConfigData
{
    public class GSControlsConfig
    {
        #region internal data
        /// <summary>
        /// Prefix of every element set name written by Save; the rest is the input's enum member
        /// name from ToString, e.g. UserSettings_SB_KEY_S, so enum member names become part of
        /// saved files.
        /// </summary>
        internal static string USER_SETTINGS_PREFIX = "UserSettings_";
        /// <summary>
        /// Slot count given to each default input set, and the cap Save applies to modifiable
        /// inputs per action; read-only inputs are written even beyond it.
        /// </summary>
        internal static int DEFAULT_INPUT_NUM_ALTERNATIVES = 2;
        /// <summary>
        /// Minimum absolute analog value that counts as pressed in GetPressedAnalogControls; also
        /// passed to the native AnalogControlPressed check.
        /// </summary>
        internal static float DEFAULT_ANALOG_TRIGGER_THRESHOLD = 0.5f;
        #endregion

        #region public macros

        public enum eInputGameMode
        {
            AUTO_TWO = 0,
            MANUAL_TWO,
            MANUAL_ONE
        };

        /// <summary>
        /// Stored in the Layout element's device_type attribute as keyboard, game_controller or
        /// both; any other or missing value loads as Both.
        /// </summary>
        public enum eInputDevice
        {
            Keyboard,
            GameController,
            Both
        }

        /// <summary>
        /// Values run from 0 in declaration order, SB_KEY_NONE first and SB_KEY_END_MARKER last;
        /// Save writes member names into element set names, so these names appear in saved files.
        /// </summary>
        public enum eSBInput
        {
            SB_KEY_NONE = 0,
            SB_KEY_ESCAPE,
            SB_KEY_1,
            SB_KEY_2,
            SB_KEY_3,
            SB_KEY_4,
            SB_KEY_5,
            SB_KEY_6,
            SB_KEY_7,
            SB_KEY_8,
            SB_KEY_9,
            SB_KEY_0,
            SB_KEY_MINUS,
            SB_KEY_EQUALS,
            SB_KEY_BACK,
            SB_KEY_TAB,
            SB_KEY_Q,
            SB_KEY_W,
            SB_KEY_E,
            SB_KEY_R,
            SB_KEY_T,
            SB_KEY_Y,
            SB_KEY_U,
            SB_KEY_I,
            SB_KEY_O,
            SB_KEY_P,
            SB_KEY_LBRACKET,
            SB_KEY_RBRACKET,
            SB_KEY_RETURN,
            SB_KEY_LCONTROL,
            SB_KEY_A,
            SB_KEY_S,
            SB_KEY_D,
            SB_KEY_F,
            SB_KEY_G,
            SB_KEY_H,
            SB_KEY_J,
            SB_KEY_K,
            SB_KEY_L,
            SB_KEY_SEMICOLON,
            SB_KEY_APOSTROPHE,
            SB_KEY_GRAVE,
            SB_KEY_LSHIFT,
            SB_KEY_BACKSLASH,
            SB_KEY_Z,
            SB_KEY_X,
            SB_KEY_C,
            SB_KEY_V,
            SB_KEY_B,
            SB_KEY_N,
            SB_KEY_M,
            SB_KEY_COMMA,
            SB_KEY_PERIOD,				/* . on main keyboard */
            SB_KEY_SLASH,				/* / on main keyboard */
            SB_KEY_RSHIFT,
            SB_KEY_MULTIPLY,			/* * on numeric keypad */
            SB_KEY_LMENU,				/* left Alt */
            SB_KEY_SPACE,
            SB_KEY_CAPITAL,
            SB_KEY_F1,
            SB_KEY_F2,
            SB_KEY_F3,
            SB_KEY_F4,
            SB_KEY_F5,
            SB_KEY_F6,
            SB_KEY_F7,
            SB_KEY_F8,
            SB_KEY_F9,
            SB_KEY_F10,
            SB_KEY_NUMLOCK,
            SB_KEY_SCROLL,				/* Scroll Lock */
            SB_KEY_NUMPAD7,
            SB_KEY_NUMPAD8,
            SB_KEY_NUMPAD9,
            SB_KEY_SUBTRACT,			/* - on numeric keypad */
            SB_KEY_NUMPAD4,
            SB_KEY_NUMPAD5,
            SB_KEY_NUMPAD6,
            SB_KEY_ADD,					/* + on numeric keypad */
            SB_KEY_NUMPAD1,
            SB_KEY_NUMPAD2,
            SB_KEY_NUMPAD3,
            SB_KEY_NUMPAD0,
            SB_KEY_DECIMAL,				/* . on numeric keypad */
            SB_KEY_OEM_102,				/* <> or \| on RT 102-key keyboard (Non-U.S.) */
            SB_KEY_F11,
            SB_KEY_F12,
            SB_KEY_F13,					/*                     (NEC PC98) */
            SB_KEY_F14,					/*                     (NEC PC98) */
            SB_KEY_F15,					/*                     (NEC PC98) */
            SB_KEY_KANA,				/* (Japanese keyboard)            */
            SB_KEY_ABNT_C1,				/* / ? on Portugese (Brazilian) keyboards */
            SB_KEY_CONVERT,				/* (Japanese keyboard)            */
            SB_KEY_NOCONVERT,			/* (Japanese keyboard)            */
            SB_KEY_YEN,					/* (Japanese keyboard)            */
            SB_KEY_ABNT_C2,				/* Numpad . on Portugese (Brazilian) keyboards */
            SB_KEY_NUMPADEQUALS,		/* = on numeric keypad (NEC PC98) */
            SB_KEY_PREVTRACK,			/* Previous Track (SB_DIK_CIRCUMFLEX on Japanese keyboard) */
            SB_KEY_AT,					/*                     (NEC PC98) */
            SB_KEY_COLON,				/*                     (NEC PC98) */
            SB_KEY_UNDERLINE,			/*                     (NEC PC98) */
            SB_KEY_KANJI,				/* (Japanese keyboard)            */
            SB_KEY_STOP,				/*                     (NEC PC98) */
            SB_KEY_AX,					/*                     (Japan AX) */
            SB_KEY_UNLABELED,			/*                        (J3100) */
            SB_KEY_NEXTTRACK,			/* Next Track */
            SB_KEY_NUMPADENTER,			/* Enter on numeric keypad */
            SB_KEY_RCONTROL,
            SB_KEY_MUTE,				/* Mute */
            SB_KEY_CALCULATOR,			/* Calculator */
            SB_KEY_PLAYPAUSE,			/* Play / Pause */
            SB_KEY_MEDIASTOP,			/* Media Stop */
            SB_KEY_VOLUMEDOWN,			/* Volume - */
            SB_KEY_VOLUMEUP,			/* Volume + */
            SB_KEY_WEBHOME,				/* Web home */
            SB_KEY_NUMPADCOMMA,			/* , on numeric keypad (NEC PC98) */
            SB_KEY_DIVIDE,				/* / on numeric keypad */
            SB_KEY_SYSRQ,
            SB_KEY_RMENU,				/* right Alt */
            SB_KEY_PAUSE,				/* Pause */
            SB_KEY_HOME,				/* Home on arrow keypad */
            SB_KEY_UP,					/* UpArrow on arrow keypad */
            SB_KEY_PRIOR,				/* PgUp on arrow keypad */
            SB_KEY_LEFT,				/* LeftArrow on arrow keypad */
            SB_KEY_RIGHT,				/* RightArrow on arrow keypad */
            SB_KEY_END,					/* End on arrow keypad */
            SB_KEY_DOWN,				/* DownArrow on arrow keypad */
            SB_KEY_NEXT,				/* PgDn on arrow keypad */
            SB_KEY_INSERT,				/* Insert on arrow keypad */
            SB_KEY_DELETE,				/* Delete on arrow keypad */
            SB_KEY_LWIN,
            SB_KEY_RWIN,
            SB_KEY_APPS,				/* AppMenu key */
            SB_KEY_POWER,
            SB_KEY_SLEEP,
            SB_KEY_WAKE,
            SB_KEY_WEBSEARCH,			/* Web Search */
            SB_KEY_WEBFAVORITES,		/* Web Favorites */
            SB_KEY_WEBREFRESH,			/* Web Refresh */
            SB_KEY_WEBSTOP,				/* Web Stop */
            SB_KEY_WEBFORWARD,			/* Web Forward */
            SB_KEY_WEBBACK,				/* Web Back */
            SB_KEY_MYCOMPUTER,			/* My Computer */
            SB_KEY_MAIL,				/* Mail */
            SB_KEY_MEDIASELECT,			/* Media Select */
            SB_KEY_BACKSPACE,			/* backspace */
            SB_KEY_NUMPADSTAR,			/* * on numeric keypad */
            SB_KEY_LALT,				/* left Alt */
            SB_KEY_CAPSLOCK,			/* CapsLock */
            SB_KEY_NUMPADMINUS,			/* - on numeric keypad */
            SB_KEY_NUMPADPLUS,			/* + on numeric keypad */
            SB_KEY_NUMPADPERIOD,		/* . on numeric keypad */
            SB_KEY_NUMPADSLASH,			/* / on numeric keypad */
            SB_KEY_RALT,				/* right Alt */
            SB_KEY_UPARROW,				/* UpArrow on arrow keypad */
            SB_KEY_PGUP,				/* PgUp on arrow keypad */
            SB_KEY_LEFTARROW,			/* LeftArrow on arrow keypad */
            SB_KEY_RIGHTARROW,			/* RightArrow on arrow keypad */
            SB_KEY_DOWNARROW,			/* DownArrow on arrow keypad */
            SB_KEY_PGDN,				/* PgDn on arrow keypad */
            SB_KEY_END_MARKER
        }

        /// <summary>
        /// Button mapping indices
        /// </summary>
        public enum eButton
        {
            /// <summary>
            /// Order matters: GetPressedButtons turns buffer index i into (eButton)i and the native
            /// mapping calls receive (int)button, so positions line up with the native library's
            /// button slots; the 19 members before BUTTON_END match the buffer size used there.
            /// </summary>
            BUTTON_A,
            BUTTON_B,
            BUTTON_X,
            BUTTON_Y,
            BUTTON_LEFT_SHOULDER,
            BUTTON_LEFT_TRIGGER,
            BUTTON_RIGHT_SHOULDER,
            BUTTON_RIGHT_TRIGGER,
            BUTTON_LEFT_THUMB,
            BUTTON_RIGHT_THUMB,
            BUTTON_START,
            BUTTON_BACK,
            BUTTON_DPAD_UP,
            BUTTON_DPAD_DOWN,
            BUTTON_DPAD_LEFT,
            BUTTON_DPAD_RIGHT,
            BUTTON_LMB,
            BUTTON_RMB,
            BUTTON_WHEEL,

            BUTTON_END
        }

        /// <summary>
        /// Axis mapping indices
        /// </summary>
        public enum eAnalogControl
        {
            /// <summary>
            /// Same positional rule as eButton: GetPressedAnalogControls casts buffer index i to
            /// this enum, and the 11 members before ANALOGCONTROL_END match its buffer size.
            /// </summary>
            ANALOGCONTROL_LEFT_TRIGGER,
            ANALOGCONTROL_RIGHT_TRIGGER,
            ANALOGCONTROL_LEFT_THUMB_X,
            ANALOGCONTROL_LEFT_THUMB_Y,
            ANALOGCONTROL_RIGHT_THUMB_X,
            ANALOGCONTROL_RIGHT_THUMB_Y,
            ANALOGCONTROL_MOUSE_X,
            ANALOGCONTROL_MOUSE_Y,
            ANALOGCONTROL_MOUSE_WHEEL,
            ANALOGCONTROL_ABS_MOUSE_X,
            ANALOGCONTROL_ABS_MOUSE_Y,

            ANALOGCONTROL_END
        }

        public enum eGameControls
        {
            /// <summary>
            /// None is what GetGameControlFromName returns for an unknown name; the constructor
            /// gives it no default set or display name.
            /// </summary>
            Left,
            Right,
            Up,

            Jump,
            Crouch,
            Swirl,
            Dash,
            Morph,

            CameraLeft,
            CameraRight,
            CameraUp,
            CameraDown,

            Pause,
            Back,

            None
        }
        #endregion


        // output attributes for the control
        private XmlDocument m_document;

        /// <summary>
        /// Current bindings per action, the state that is edited and saved; filled with duplicated
        /// defaults by the constructor and replaced per action by SetFromXmlData on load.
        /// </summary>
        private Dictionary<eGameControls, GSControlInputSet> m_controlInputSets = new Dictionary<eGameControls, GSControlInputSet>();
        /// <summary>
        /// Built-in bindings: slot 0 of each action holds a keyboard key with trigger 0.5;
        /// ResetToDefault copies from here.
        /// </summary>
        private Dictionary<eGameControls, GSControlInputSet> m_defaultControls = new Dictionary<eGameControls, GSControlInputSet>();
        /// <summary>
        /// Display name to action, used in both directions: Input name attributes are looked up
        /// here on load, and GetControlName reverses it on save.
        /// </summary>
        private Dictionary<string, eGameControls> m_displayControl = new Dictionary<string, eGameControls>();

        /// <summary>
        /// Input element per action; filled by RegisterControlXmlNode on load, cleared by Save and
        /// refilled with the new elements it creates.
        /// </summary>
        private Dictionary<eGameControls, XmlNode> m_controlXmlNodes = new Dictionary<eGameControls, XmlNode>();
        /// <summary>
        /// Named element sets that Set elements refer to by name; read from the file on load and
        /// rebuilt from the bindings on save.
        /// </summary>
        private List<GSElementSet> m_elementSet = new List<GSElementSet>();

        /// <summary>
        /// Index per controller button as read from a Controller element, -1 when unmapped or
        /// unparsable; pushed to the native library by ApplyControlMapping.
        /// </summary>
        private Dictionary<eButton, int> m_controllerButtonsMapping = new Dictionary<eButton, int>();
        /// <summary>
        /// Axis counterpart of m_controllerButtonsMapping, with the same -1 rule.
        /// </summary>
        private Dictionary<eAnalogControl, int> m_controllerAxisMapping = new Dictionary<eAnalogControl, int>();

        /// <summary>
        /// True when the Layout element's swirl_dash_mode is one_button; Save writes the attribute
        /// only when true.
        /// </summary>
        private bool m_SwirldDashOneButtonSupported = false;

        /// <summary>
        /// Process-wide config exposed through DefaultConfig; this class only stores and returns
        /// it.
        /// </summary>
        private static GSControlsConfig s_defaultConfig = null;

        private string m_name = "Undefined";

        private eInputDevice m_inputDevice = eInputDevice.Both;

        /// <summary>
        /// Fills the fourteen display names and default sets, then copies the defaults into the
        /// current bindings, so a fresh instance is usable at once and FromXml starts from these
        /// values.
        /// </summary>
        public GSControlsConfig()
        {
            m_displayControl["MoveLeft"] = eGameControls.Left;
            m_displayControl["MoveRight"] = eGameControls.Right;
            m_displayControl["MoveUp"] = eGameControls.Up;
            m_displayControl["Jump"] = eGameControls.Jump;
            m_displayControl["Crouch"] = eGameControls.Crouch;
            m_displayControl["Swirl"] = eGameControls.Swirl;
            m_displayControl["Dash"] = eGameControls.Dash;
            m_displayControl["Morph"] = eGameControls.Morph;

            m_displayControl["CameraLeft"] = eGameControls.CameraLeft;
            m_displayControl["CameraRight"] = eGameControls.CameraRight;
            m_displayControl["CameraUp"] = eGameControls.CameraUp;
            m_displayControl["CameraDown"] = eGameControls.CameraDown;

            m_displayControl["Pause"] = eGameControls.Pause;
            m_displayControl["Back"] = eGameControls.Back;

            m_defaultControls[eGameControls.Left] = new GSControlInputSet(DEFAULT_INPUT_NUM_ALTERNATIVES);
            m_defaultControls[eGameControls.Right] = new GSControlInputSet(DEFAULT_INPUT_NUM_ALTERNATIVES);
            m_defaultControls[eGameControls.Up] = new GSControlInputSet(DEFAULT_INPUT_NUM_ALTERNATIVES);

            m_defaultControls[eGameControls.Jump] = new GSControlInputSet(DEFAULT_INPUT_NUM_ALTERNATIVES);
            m_defaultControls[eGameControls.Crouch] = new GSControlInputSet(DEFAULT_INPUT_NUM_ALTERNATIVES);
            m_defaultControls[eGameControls.Swirl] = new GSControlInputSet(DEFAULT_INPUT_NUM_ALTERNATIVES);
            m_defaultControls[eGameControls.Dash] = new GSControlInputSet(DEFAULT_INPUT_NUM_ALTERNATIVES);
            m_defaultControls[eGameControls.Morph] = new GSControlInputSet(DEFAULT_INPUT_NUM_ALTERNATIVES);

            m_defaultControls[eGameControls.CameraLeft] = new GSControlInputSet(DEFAULT_INPUT_NUM_ALTERNATIVES);
            m_defaultControls[eGameControls.CameraRight] = new GSControlInputSet(DEFAULT_INPUT_NUM_ALTERNATIVES);
            m_defaultControls[eGameControls.CameraUp] = new GSControlInputSet(DEFAULT_INPUT_NUM_ALTERNATIVES);
            m_defaultControls[eGameControls.CameraDown] = new GSControlInputSet(DEFAULT_INPUT_NUM_ALTERNATIVES);

            m_defaultControls[eGameControls.Pause] = new GSControlInputSet(DEFAULT_INPUT_NUM_ALTERNATIVES);
            m_defaultControls[eGameControls.Back] = new GSControlInputSet(DEFAULT_INPUT_NUM_ALTERNATIVES);

            // Defaults are keyboard-only, one key per action in slot 0; slot 1 stays as the set's
            // constructor left it.
            Dictionary<eGameControls, object> defaultControlInput = new Dictionary<eGameControls, object>();
			defaultControlInput.Add(eGameControls.Left, eSBInput.SB_KEY_LEFT);
			defaultControlInput.Add(eGameControls.Right, eSBInput.SB_KEY_RIGHT);
            defaultControlInput.Add(eGameControls.Up, eSBInput.SB_KEY_UP);
            defaultControlInput.Add(eGameControls.Jump, eSBInput.SB_KEY_S);
            defaultControlInput.Add(eGameControls.Crouch, eSBInput.SB_KEY_DOWN);
            defaultControlInput.Add(eGameControls.Swirl, eSBInput.SB_KEY_A);
            defaultControlInput.Add(eGameControls.Dash, eSBInput.SB_KEY_D);
            defaultControlInput.Add(eGameControls.Morph, eSBInput.SB_KEY_SPACE);
            defaultControlInput.Add(eGameControls.CameraLeft, eSBInput.SB_KEY_J);
			defaultControlInput.Add(eGameControls.CameraRight, eSBInput.SB_KEY_L);
			defaultControlInput.Add(eGameControls.CameraUp, eSBInput.SB_KEY_I);
            defaultControlInput.Add(eGameControls.CameraDown, eSBInput.SB_KEY_K);
            defaultControlInput.Add(eGameControls.Pause, eSBInput.SB_KEY_RETURN);
            defaultControlInput.Add(eGameControls.Back, eSBInput.SB_KEY_BACK);

            foreach (eGameControls type in defaultControlInput.Keys)
            {
                // Writes slot 0 in place, so it relies on the count-taking GSControlInputSet
                // constructor having created that slot.
                m_defaultControls[type].Inputs[0] = defaultControlInput[type];
                m_defaultControls[type].Triggers[0] = 0.5f;
            }

            // This gives m_controlInputSets its keys; SetFromXmlData and SaveControlsToXmlNodes
            // walk those keys, so an action absent here is neither loaded nor saved.
            ResetToDefault();
        }

        #region member data accessor
        /// <summary>
        /// The setter swaps the whole dictionary; loading, saving and EnsureIsUnique then work on
        /// the new object and only its keys.
        /// </summary>
        public Dictionary<eGameControls, GSControlInputSet> Controls
        {
            get { return m_controlInputSets; }
            set { m_controlInputSets = value; }
        }

        public Dictionary<string, eGameControls> DisplayControl
        {
            get { return m_displayControl; }
            set { m_displayControl = value; }
        }

        public Dictionary<eGameControls, GSControlInputSet> DefaultControls
        {
            get { return m_defaultControls; }
            set { m_defaultControls = value; }
        }

        public List<GSElementSet> ElementSet
        {
            get { return m_elementSet; }
            set { m_elementSet = value; }
        }
     
		/// <summary>
		/// Static, so one value is shared by every instance and caller.
		/// </summary>
		public static GSControlsConfig DefaultConfig
		{
			get { return s_defaultConfig; }
			set { s_defaultConfig = value; }
		}

        public string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        public eInputDevice InputDevice
        {
            get { return m_inputDevice; }
            set { m_inputDevice = value; }
        }

        public bool SwirldDashOneButtonEnabled
        {
            get { return m_SwirldDashOneButtonSupported; }
            set { m_SwirldDashOneButtonSupported = value; }
        }

        #endregion

        #region API functions
        /// <summary>
        /// Returns null when the file cannot be loaded or its root element is not Inputs. Otherwise
        /// the result is a new instance, so anything the file omits keeps the constructor's value:
        /// name Undefined, device Both, swirl mode off.
        /// </summary>
        public static GSControlsConfig FromXml(string _filename)
        {
            GSControlsConfig config = new GSControlsConfig();

            XmlDocument document = new XmlDocument();
            // A null resolver keeps the loader from fetching external DTDs or entities the file
            // references.
            document.XmlResolver = null;

            try
            {
                // load the config file
                document.Load(_filename);
            }
            catch (Exception)
            {
                // Any load failure, such as a missing file or malformed XML, is reported as null
                // rather than thrown.
                return null;
            }

            config.m_document = document;

            XmlNode root = document.DocumentElement;
            if (root == null || root.Name != "Inputs")
            {
                return null;
            }

            // Children are handled in document order, but bindings are built only after the loop.
            // A later Layout or Controller element overwrites an earlier one, and a repeated Input
            // name keeps the last node.
            for (XmlNode node = root.FirstChild; node != null; node = node.NextSibling)
            {
                if (node.NodeType == XmlNodeType.Element && node.Name == "Input")
                {
                    config.RegisterControlXmlNode(node);
                }

                if (node.NodeType == XmlNodeType.Element && node.Name == "ElementSet")
                {
                    GSElementSet set = GSElementSet.FromXml(node);
                    if (set != null)
                    {
                        config.ElementSet.Add(set);
                    }
                }

                if (node.NodeType == XmlNodeType.Element && node.Name == "Controller")
                {
                    config.SetControllerMapping(node);
                }

                if (node.NodeType == XmlNodeType.Element && node.Name == "Layout")
                {
                    // A missing or empty name keeps the current name.
                    string name = SafeGetXmlAttributeValue(node.Attributes.GetNamedItem("name"));
                    if (!String.IsNullOrEmpty(name))
                    {
                        config.m_name = name;
                    }

                    // Only game_controller and keyboard are recognised; both, any other value, or
                    // a missing attribute give Both.
                    string device = SafeGetXmlAttributeValue(node.Attributes.GetNamedItem("device_type"));
                    eInputDevice inputDevice = eInputDevice.Both;
                    if (!String.IsNullOrEmpty(device))
                    {
                        if (device == "game_controller") inputDevice = eInputDevice.GameController;
                        else if (device == "keyboard") inputDevice = eInputDevice.Keyboard;

                    }
                    config.m_inputDevice = inputDevice;

                    // SafeGetXmlAttributeValue returns "" rather than null, so only the exact
                    // value one_button turns the mode on and a missing attribute turns it off.
                    string swirlDashMode = SafeGetXmlAttributeValue(node.Attributes.GetNamedItem("swirl_dash_mode"));
                    if(swirlDashMode != null && swirlDashMode == "one_button")
                        config.m_SwirldDashOneButtonSupported = true;
                    else
                        config.m_SwirldDashOneButtonSupported = false;
                }
            }

            // Has to follow the loop, because it reads m_controlXmlNodes and m_elementSet, which
            // the loop fills.
            config.SetFromXmlData();

            return config;
        }

        /// <summary>
        /// Rebuilds both mapping dictionaries from one Controller element; clearing first drops
        /// entries that this element does not list. Nothing reaches the native layer until
        /// ApplyControlMapping.
        /// </summary>
        private void SetControllerMapping(XmlNode _parentNode)
        {
            m_controllerButtonsMapping.Clear();
            m_controllerAxisMapping.Clear();

            for (XmlNode node = _parentNode.FirstChild; node != null; node = node.NextSibling)
            {
                if (node.NodeType == XmlNodeType.Element && node.Name == "Button")
                {
                    string name = SafeGetXmlAttributeValue(node.Attributes.GetNamedItem("name"));
                    string buttonIndex = SafeGetXmlAttributeValue(node.Attributes.GetNamedItem("button_index"));

                    // Names the converter does not recognise are skipped; a recognised name with a
                    // missing or non-numeric button_index is stored as -1, and a repeated name
                    // keeps its last index.
                    object input = GSInputConverter.GetButtonInputFromString(name);
                    if (input != null)
                    {
                        eButton button = (eButton)input;
                        int iIndex = -1;
                        if (!int.TryParse(buttonIndex, out iIndex)) iIndex = -1;
                        m_controllerButtonsMapping[button] = iIndex;
                    }
                }
                else if (node.NodeType == XmlNodeType.Element && node.Name == "Axis")
                {
                    string name = SafeGetXmlAttributeValue(node.Attributes.GetNamedItem("name"));
                    string axisIndex = SafeGetXmlAttributeValue(node.Attributes.GetNamedItem("axis_index"));
                    float trigger;

                    // Only the axis index is kept; the trigger the converter outputs is not used
                    // here.
                    object input = GSInputConverter.GetAnalogInputFromString(name, out trigger);
                    if (input != null)
                    {
                        eAnalogControl control = (eAnalogControl)input;
                        int iIndex = -1;
                        if (!int.TryParse(axisIndex, out iIndex)) iIndex = -1;
                        m_controllerAxisMapping[control] = iIndex;
                    }
                }
            }

            // These checks ask the native library about the controller attached now, so they
            // depend on the device present at load time. When triggers are an axis or the d-pad is
            // a POV hat, those buttons get -1 whatever the file says.
            if (IsTriggerAnAxis())
            {
                m_controllerButtonsMapping[eButton.BUTTON_LEFT_TRIGGER] = -1;
                m_controllerButtonsMapping[eButton.BUTTON_RIGHT_TRIGGER] = -1;
            }

            if (IsDPadAPOV())
            {
                m_controllerButtonsMapping[eButton.BUTTON_DPAD_DOWN] = -1;
                m_controllerButtonsMapping[eButton.BUTTON_DPAD_UP] = -1;
                m_controllerButtonsMapping[eButton.BUTTON_DPAD_LEFT] = -1;
                m_controllerButtonsMapping[eButton.BUTTON_DPAD_RIGHT] = -1;
            }
        }

        /// <summary>
        /// Returns false for names not in m_displayControl, including the "" that a missing
        /// attribute yields; FromXml ignores the result.
        /// </summary>
        private bool RegisterControlXmlNode(XmlNode _xmlNode)
        {
            string name = SafeGetXmlAttributeValue(_xmlNode.Attributes.GetNamedItem("name"));
            eGameControls type = GetGameControlFromName(name);
            if (type != eGameControls.None)
            {
                m_controlXmlNodes[type] = _xmlNode;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Turns a missing attribute or a null value into "", so callers can compare strings and
        /// use String.IsNullOrEmpty without null checks.
        /// </summary>
        public static string SafeGetXmlAttributeValue(XmlNode _attribute)
        {
            if (_attribute == null) return "";
            if (_attribute.Value == null) return "";

            return _attribute.Value;
        }

        /// <summary>
        /// Each action gets a new set from the parameterless constructor, so an action with no
        /// Input element loses its defaults. The keys are copied first so the loop does not
        /// enumerate the dictionary it writes to.
        /// </summary>
        private void SetFromXmlData()
        {
            // initialize the control overridable state
            List<eGameControls> types = new List<eGameControls>(m_controlInputSets.Keys);
			foreach (eGameControls controlType in types)
            {
                m_controlInputSets[controlType] = new GSControlInputSet();

                if (m_controlXmlNodes.ContainsKey(controlType))
                {
                    GSControlInputSet inputSet = m_controlInputSets[controlType];
                    InitializeInputSetFromXmlNode(inputSet, m_controlXmlNodes[controlType]);// init the GSControlData from the XML data
                }
            }
        }

        /// <summary>
        /// Clears the set and then appends three lists that GetControlXmlNodeInputValues fills in
        /// step, so Inputs, Triggers and CanModify stay aligned by index.
        /// </summary>
        private void InitializeInputSetFromXmlNode(GSControlInputSet _inputSet, XmlNode _controlXmlNode)
        {
            List<float> triggerValues = new List<float>();
            List<bool> editables = new List<bool>();
            List<object> inputs = GetControlXmlNodeInputValues(_controlXmlNode, triggerValues, editables);

            _inputSet.Clear();
            _inputSet.Inputs.AddRange(inputs);
            _inputSet.Triggers.AddRange(triggerValues);
            _inputSet.CanModify.AddRange(editables);
        }

        /// <summary>
        /// For each Set child it looks up the named element set, takes that set's first active
        /// element, converts the element's button string to an input and keeps the element's
        /// trigger. A Set whose element set is missing, has no active element, or whose string does
        /// not convert adds nothing. The two output lists are cleared first.
        /// </summary>
        private List<object> GetControlXmlNodeInputValues(XmlNode _xmlNode, List<float> _triggerValues, List<bool> _editableValues)
        {
            List<object> listInputs = new List<object>();
            _triggerValues.Clear();
            _editableValues.Clear();

            if (_xmlNode == null)
            {
                return listInputs;
            }

            for (XmlNode node = _xmlNode.FirstChild; node != null; node = node.NextSibling)
            {
                if (node.NodeType == XmlNodeType.Element && node.Name == "Set")
                {
                    string elementSetName = SafeGetXmlAttributeValue(node.Attributes.GetNamedItem("name"));

                    GSElementSet elementSet = FindElementSetWithName(elementSetName);

                    GSElementSet.SBElement element = null;
                    if (elementSet != null)
                    {
						element = elementSet.GetFirstActiveElement();
                    }

                    object input = null;
                    float trigger = 1.0f;

                    if (element != null)
                    {
                        input = GSInputConverter.GetControlInputFromString(element.Button);
                        trigger = element.Trigger;
                    }

                    // A repeated input within one action is dropped together with its trigger and
                    // read_only flag; boxed enums compare by type and value, so the same key in
                    // two Sets is kept once.
                    if (input != null && !listInputs.Contains(input))
                    {
                        listInputs.Add(input);
                        _triggerValues.Add(trigger);
                        // bool.TryParse ignores case and yields false on failure, so
                        // read_only="True" stores CanModify false, while a missing or unreadable
                        // value leaves the input editable.
                        string readOnly = SafeGetXmlAttributeValue(node.Attributes.GetNamedItem("read_only"));

                        bool bReadOnly = false;

                        if(!String.IsNullOrEmpty(readOnly))
                        {
                            bool.TryParse(readOnly, out bReadOnly);
                        }

                        _editableValues.Add(!bReadOnly);
                    }
                }
            }

            return listInputs;
        }

        /// <summary>
        /// Builds a new document from current state instead of editing the loaded one. Element sets
        /// read from the file are discarded and recreated from the bindings, so only sets that a
        /// saved input refers to are written. Returns false only when writing the file fails; an
        /// exception from the earlier steps is not caught. m_document and m_controlXmlNodes end up
        /// pointing to the new document.
        /// </summary>
        public bool Save(string _filename)
        {
            ElementSet.Clear(); // Flush out the element set
            m_controlXmlNodes.Clear();

            m_document = new XmlDocument();

            XmlNode rootNode = m_document.CreateElement("Inputs");
            m_document.AppendChild(rootNode);

			SaveLayoutInfo(rootNode);
			// Controls must come before element sets, because SaveControlsToXmlNodes fills
			// m_elementSet, which the loop below writes.
			SaveControlsToXmlNodes(rootNode);

            foreach (GSElementSet elementSet in m_elementSet)
            {
                elementSet.UpdateXml(m_document.DocumentElement);
            }

            // Written only when the native library reports a controller; the indices come from the
            // native mapping, not from m_controllerButtonsMapping.
            if (HasController())
                SaveControllerMapping(rootNode);

            try
            {
                m_document.Save(_filename);
            }
            catch (Exception)
            {
                return false;
            }
           

            return true;
        }

		/// <summary>
		/// Writes the values FromXml reads back; both loads as Both through its fallback, and
		/// swirl_dash_mode is left out when off, which also loads as off.
		/// </summary>
		private void SaveLayoutInfo(XmlNode rootNode)
		{
			XmlNode layoutNode = m_document.CreateElement("Layout");
			rootNode.AppendChild(layoutNode);
	
			XmlAttribute attribute = m_document.CreateAttribute("name");
			attribute.Value = Name;
			layoutNode.Attributes.Append(attribute);

            attribute = m_document.CreateAttribute("device_type");

            switch(m_inputDevice)
            {
                case eInputDevice.Keyboard:
                    attribute.Value = "keyboard";
                    break;
                case eInputDevice.GameController:
                    attribute.Value = "game_controller";
                    break;
                case eInputDevice.Both:
                    attribute.Value = "both";
                    break;
            }
            layoutNode.Attributes.Append(attribute);

            if(m_SwirldDashOneButtonSupported)
            {
                attribute = m_document.CreateAttribute("swirl_dash_mode");
                attribute.Value = "one_button";
                layoutNode.Attributes.Append(attribute);
            }
		}

        /// <summary>
        /// Since Save cleared m_controlXmlNodes, each action gets a new Input element appended to
        /// the root in dictionary key order. RemoveAll clears a node's attributes and children
        /// before refilling it. The name comes from GetControlName ("" if no display name maps to
        /// the action); typematic is always false and FromXml never reads it.
        /// </summary>
        private void SaveControlsToXmlNodes(XmlNode _rootNode)
		{
            foreach (eGameControls type in m_controlInputSets.Keys)
			{
				// ensure we have xml nodes for this
				if(!m_controlXmlNodes.ContainsKey(type))
				{
					XmlNode node = m_document.CreateElement("Input");
					_rootNode.AppendChild(node);

					m_controlXmlNodes[type] = node;
				}

				XmlNode controlNode = m_controlXmlNodes[type];
				controlNode.RemoveAll();

				XmlAttribute attribute = m_document.CreateAttribute("name");
                attribute.Value = GetControlName(type);
				controlNode.Attributes.Append(attribute);

				attribute = m_document.CreateAttribute("typematic");
				attribute.Value = "false";
				controlNode.Attributes.Append(attribute);

				SetControlInputsToXmlNode(controlNode, type, m_controlInputSets[type]);
			}
		}

        /// <summary>
        /// A null set writes an Input with no Set children. Each written input gets a Set naming
        /// its element set plus a read_only flag, and a matching element set is created when none
        /// exists yet.
        /// </summary>
        private void SetControlInputsToXmlNode(XmlNode _controlNode, eGameControls _gameControl, GSControlInputSet _inputSet)
        {
            int inputCount = 0;

            if (_inputSet != null)
            {
                inputCount = _inputSet.Inputs.Count;
            }

            // Limit the number of modifiable alternatives
            int iCollisionCount = 0;
            for (int i = 0; i < inputCount; ++i)
            {
                // Get next unprocessed input
                object input = _inputSet.Inputs[i];

                // Null slots, such as ones EnsureIsUnique cleared, are skipped. Each written input
                // counts toward the cap, but a modifiable one is written only while fewer than
                // DEFAULT_INPUT_NUM_ALTERNATIVES have been written: [read-only A, B, C] writes A
                // and B, while [B, C, read-only A] writes all three. Triggers[i] and CanModify[i]
                // are read for the same i, so those lists must be at least as long as Inputs.
                if (input != null)
                {
                    // Only save the first inputs defined, plus any read-only ones
                    if (iCollisionCount < DEFAULT_INPUT_NUM_ALTERNATIVES || !_inputSet.CanModify[i])
                    {
                        ++iCollisionCount;

                        XmlNode eventNode = m_document.CreateElement("Set");
                        _controlNode.AppendChild(eventNode);

                        // Set the name of the event
                        XmlAttribute attribute = m_document.CreateAttribute("name");
                        eventNode.Attributes.Append(attribute);

                        // An analog input with a negative trigger gets a minus sign after the
                        // prefix, so UserSettings_ANALOGCONTROL_LEFT_THUMB_X and
                        // UserSettings_-ANALOGCONTROL_LEFT_THUMB_X become separate element sets,
                        // one per direction.
                        string userInputName = USER_SETTINGS_PREFIX + input.ToString();
                        if (input.GetType() == typeof(eAnalogControl) && _inputSet.Triggers[i] < 0)
                        {
                            userInputName = USER_SETTINGS_PREFIX + "-" + input.ToString();
                        }

                        eventNode.Attributes["name"].Value = userInputName;

                        // Check to see if there's already a set of this type
                        GSElementSet elementSet = FindElementSetWithName(userInputName);

                        // If there's no set for this yet, create one
                        if (elementSet == null)
                        {
                            // An input already written for an earlier action reuses that set, so
                            // the trigger stored is the one from the first action saved with it.
                            elementSet = CreateElementSet(userInputName, input, _inputSet.Triggers[i]);
                            m_elementSet.Add(elementSet);
                        }


                        attribute = m_document.CreateAttribute("read_only");
                        eventNode.Attributes.Append(attribute);

                        // bool.ToString gives True or False, which the loader's TryParse reads
                        // back.
                        bool bReadOnly = !_inputSet.CanModify[i];
                        eventNode.Attributes["read_only"].Value = bReadOnly.ToString();
                    }
                }
            }
        }

        /// <summary>
        /// Linear search with an exact name match that returns the first hit, or null when no set
        /// has the name, as happens for every name just after Save clears the list.
        /// </summary>
        private GSElementSet FindElementSetWithName(string _name)
        {
            foreach (GSElementSet elementSet in m_elementSet)
            {
                if (elementSet.Name == _name) return elementSet;
            }

            return null;
        }

        /// <summary>
        /// Builds a set holding one active element for the input. ElementType follows the input's
        /// runtime enum type, and any other type leaves the element's default. The trigger is
        /// stored so a reload reads the same value back.
        /// </summary>
        private GSElementSet CreateElementSet(string _name, object _input, float _fTrigger)
        {
            GSElementSet elementSet = new GSElementSet();
            elementSet.Name = _name;

            GSElementSet.SBElement element = new GSElementSet.SBElement();
            element.Active = true;
            Type inputType = _input.GetType();
            if(inputType == typeof(eButton))
            {
                element.ElementType = GSElementSet.ElementType.button;
            }
            else if(inputType == typeof(eSBInput))
            {
                element.ElementType = GSElementSet.ElementType.key;
            }
            else if(inputType == typeof(eAnalogControl))
            {
                element.ElementType = GSElementSet.ElementType.analog;
            }

            element.Button = GSInputConverter.GetInputString(_input);
            element.Trigger = _fTrigger;

            elementSet.Elements.Add(element);

            return elementSet;
        }

        /// <summary>
        /// Writes only the controller mapping to its own file: an Inputs root with one Controller
        /// child, the shape LoadControllerMapping reads. Unlike Save it does not check
        /// HasController and does not catch write errors.
        /// </summary>
        public void SaveControllerMapping(string _filename)
        {
            XmlDocument document = new XmlDocument();

            XmlNode rootNode = document.CreateElement("Inputs");
            document.AppendChild(rootNode);

            SaveControllerMapping(rootNode);

            document.Save(_filename);
        }

        /// <summary>
        /// Creates nodes through the parent's owner document, so it serves both m_document and a
        /// standalone document. It writes 16 Button elements, A through DPAD_RIGHT, and 4 Axis
        /// elements for the two thumbsticks' X and Y. Indices come from GetMappedButtonIndex and
        /// GetMappedAxisIndex, so the native mapping currently applied is what gets written.
        /// </summary>
        private void SaveControllerMapping(XmlNode _parentNode)
        {
            XmlNode rootNode = _parentNode.OwnerDocument.CreateElement("Controller");
            _parentNode.AppendChild(rootNode);


            Array buttonTypes = Enum.GetValues(typeof(eButton));
            foreach (eButton type in buttonTypes)
            {
                switch (type)
                {
                    // Skip the mouse buttons
                    case eButton.BUTTON_LMB: continue;
                    case eButton.BUTTON_RMB: continue;
                    case eButton.BUTTON_WHEEL: continue;
                    case eButton.BUTTON_END: continue;
                }

                XmlNode node = _parentNode.OwnerDocument.CreateElement("Button");
                rootNode.AppendChild(node);

                XmlAttribute attribute = _parentNode.OwnerDocument.CreateAttribute("name");
                attribute.Value = GSInputConverter.GetInputString(type); 

                node.Attributes.Append(attribute);

                attribute = _parentNode.OwnerDocument.CreateAttribute("button_index");
                // Trigger and d-pad buttons get -1 under the same native checks that
                // SetControllerMapping applies, so writing and reading agree for the attached
                // controller.
                int index = GetMappedButtonIndex((int)type);

                // If the trigger is setup at an axis, we need to save out accordingly
                switch(type)
                {
                    case eButton.BUTTON_LEFT_TRIGGER:
                    case eButton.BUTTON_RIGHT_TRIGGER:
                        if (IsTriggerAnAxis()) index = -1;
                        break;
                    case eButton.BUTTON_DPAD_UP:
                    case eButton.BUTTON_DPAD_DOWN:
                    case eButton.BUTTON_DPAD_LEFT:
                    case eButton.BUTTON_DPAD_RIGHT:
                        if (IsDPadAPOV()) index = -1;
                        break;
                }

                attribute.Value = index.ToString();
                node.Attributes.Append(attribute);
            }

            Array controlTypes = Enum.GetValues(typeof(eAnalogControl));
            foreach (eAnalogControl type in controlTypes)
            {
                switch (type)
                {
                    // Skip the triggers and the mouse axes
                    case eAnalogControl.ANALOGCONTROL_LEFT_TRIGGER: continue;
                    case eAnalogControl.ANALOGCONTROL_RIGHT_TRIGGER: continue;
                    case eAnalogControl.ANALOGCONTROL_MOUSE_X: continue;
                    case eAnalogControl.ANALOGCONTROL_MOUSE_Y: continue;
                    case eAnalogControl.ANALOGCONTROL_MOUSE_WHEEL: continue;
                    case eAnalogControl.ANALOGCONTROL_ABS_MOUSE_X: continue;
                    case eAnalogControl.ANALOGCONTROL_ABS_MOUSE_Y: continue;
                    case eAnalogControl.ANALOGCONTROL_END: continue;
                }

                XmlNode node = _parentNode.OwnerDocument.CreateElement("Axis");

                rootNode.AppendChild(node);

                XmlAttribute attribute = _parentNode.OwnerDocument.CreateAttribute("name");
                attribute.Value = GSInputConverter.GetInputString(type);

                node.Attributes.Append(attribute);


                attribute = _parentNode.OwnerDocument.CreateAttribute("axis_index");
                int index = GetMappedAxisIndex((int)type);
                attribute.Value = index.ToString();
                node.Attributes.Append(attribute);
            }
        }

        #endregion

        #region GameControls
        /// <summary>
        /// Starts the native input layer first and then the converter.
        /// </summary>
        public static void Initialize()
        {
            InitDirectInput();
            GSInputConverter.Initialize();
        }

        /// <summary>
        /// Converts the string to an input and a trigger and overwrites slot _num without adding
        /// slots. The action must be present and _num inside the existing lists, or the dictionary
        /// or list indexer throws. Copies of the input on other actions stay until EnsureIsUnique
        /// clears them.
        /// </summary>
        public void SetControlValue(eGameControls _control, string _strValue, int _num)
        {
            float trigger;
            object input = GSInputConverter.GetControlInputFromString(_strValue, out trigger);

            m_controlInputSets[_control].Inputs[_num] = input;
            m_controlInputSets[_control].Triggers[_num] = trigger;
        }

        /// <summary>
        /// The native functions below come from BravaFenUtilitiesDll.dll; button and axis arguments
        /// that this class passes are the int values of eButton and eAnalogControl.
        /// </summary>
        [DllImport("BravaFenUtilitiesDll.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        public static extern int InitDirectInput();

        [DllImport("BravaFenUtilitiesDll.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        public static extern int UpdateInputsState(IntPtr _handle);

        /// <summary>
        /// Fills a caller-owned buffer of _iMaxCount entries.
        /// </summary>
        [DllImport("BravaFenUtilitiesDll.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        public static extern int GetInGameButtonsState(byte[] _aButtonsState, int _iMaxCount);

        [DllImport("BravaFenUtilitiesDll.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        public static extern int GetInGameAnalogsControlState(float[] _afAnalogValues, int _iMaxCount);

        [DllImport("BravaFenUtilitiesDll.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        public static extern int GetInGameKeysState(byte[] _aubKeys, int _iMaxCount);

        [DllImport("BravaFenUtilitiesDll.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        public static extern bool ButtonPressed();

        [DllImport("BravaFenUtilitiesDll.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        public static extern bool AnalogControlPressed(float _fTriggerThreshold);

        [DllImport("BravaFenUtilitiesDll.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        public static extern bool HasController();

        [DllImport("BravaFenUtilitiesDll.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        public static extern void GetControllerName();

        [DllImport("BravaFenUtilitiesDll.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        public static extern int GetMappedButtonIndex(int _button);

        [DllImport("BravaFenUtilitiesDll.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        public static extern void MapButtonToButtonIndex(int _button, int _buttonIndex);

        [DllImport("BravaFenUtilitiesDll.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        public static extern int GetMappedAxisIndex(int _axis);

        [DllImport("BravaFenUtilitiesDll.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        public static extern void MapAxisToAxisIndex(int _axis, int _axisIndex);

        [DllImport("BravaFenUtilitiesDll.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        public static extern int GetInputDefaultButtonIndex(int _button);

        [DllImport("BravaFenUtilitiesDll.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        public static extern int GetInputDefaultAxisIndex(int _axis);

        [DllImport("BravaFenUtilitiesDll.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        public static extern bool IsTriggerAnAxis();
        
        [DllImport("BravaFenUtilitiesDll.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        public static extern bool IsDPadAPOV();

        [DllImport("BravaFenUtilitiesDll.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        public static extern bool HasControllerXBox360();

        [DllImport("BravaFenUtilitiesDll.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        public static extern bool UpdateControllerStatus();


        /// <summary>
        /// The list is cleared and stays empty unless ButtonPressed reports something. The buffer
        /// holds 19 entries, one per eButton value before BUTTON_END, so index i maps to
        /// (eButton)i, mouse buttons included; a non-zero byte means pressed. The count the native
        /// call returns is not used.
        /// </summary>
        public static void GetPressedButtons(List<object> _pressedInputs)
        {
            _pressedInputs.Clear();

            bool pressed = ButtonPressed();

            if (pressed)
            {
                int maxCount = 19;
                byte[] states = new byte[maxCount];

                GetInGameButtonsState(states, maxCount);

                for (int i = 0; i < maxCount; ++i)
                {
                    if (states[i] != 0)
                    {
                        _pressedInputs.Add((eButton)i);
                    }
                }
            }
        }

        /// <summary>
        /// The threshold test uses the absolute value, and the signed value is kept at the same
        /// index as its control: states[3] = -0.8 adds ANALOGCONTROL_LEFT_THUMB_Y with -0.8, while
        /// 0.3 on any axis is skipped. The buffer holds 11 entries, one per eAnalogControl value
        /// before ANALOGCONTROL_END.
        /// </summary>
        public static void GetPressedAnalogControls(List<object> _pressedInputs, List<float> _analogValues)
        {
            _pressedInputs.Clear();
            _analogValues.Clear();

            bool pressed = AnalogControlPressed(DEFAULT_ANALOG_TRIGGER_THRESHOLD);

            if (pressed)
            {
                int maxCount = 11;
                float[] states = new float[maxCount];

                GetInGameAnalogsControlState(states, maxCount);

                for (int i = 0; i < maxCount; ++i)
                {
                    if (Math.Abs(states[i]) >= DEFAULT_ANALOG_TRIGGER_THRESHOLD)
                    {
                        _pressedInputs.Add((eAnalogControl)i);
                        _analogValues.Add(states[i]);
                    }
                }
            }
        }

        /// <summary>
        /// Each action that has a default gets a duplicate, so editing the bindings never changes
        /// m_defaultControls; actions without a default entry keep their current set.
        /// </summary>
        public void ResetToDefault()
        {
            foreach (eGameControls key in m_defaultControls.Keys)
			{
                m_controlInputSets[key] = m_defaultControls[key].Duplicate();
            }
        }

        /// <summary>
        /// Removes the input held in _control's slot _numAlternative from every other slot. Nothing
        /// happens if the action is missing or the slot is not defined. FindInput reports one index
        /// per set, and that slot is nulled unless it is the slot being checked. Example: Jump
        /// holds SB_KEY_S in slot 0; after SetControlValue puts SB_KEY_S into Dash slot 0,
        /// EnsureIsUnique(Dash, 0) nulls Jump's slot 0.
        /// </summary>
        public void EnsureIsUnique(eGameControls _control, int _numAlternative)
        {
            if (m_controlInputSets.ContainsKey(_control) && m_controlInputSets[_control].IsInputDefined(_numAlternative))
            {
                object inputToVerify = m_controlInputSets[_control].Inputs[_numAlternative];

                List<eGameControls> keys = new List<eGameControls>(m_controlInputSets.Keys);

                foreach (eGameControls key in keys)
                {
                    GSControlInputSet inputSet = m_controlInputSets[key];
                    if (inputSet != null)
                    {
                        int index = inputSet.FindInput(inputToVerify);
                        bool sameUiControlsAlternativeDefined = (key == _control && index == _numAlternative);

                        if (index >= 0 && !sameUiControlsAlternativeDefined)
						{
							inputSet.Inputs[index] = null;
						}
					}
				}
			}
        }
        #endregion

        #region Controls
        /// <summary>
        /// Reverse lookup by linear search; returns the first display name mapped to the action, or
        /// "" when none is.
        /// </summary>
        public string GetControlName(eGameControls _gameControl)
        {
            foreach (string name in m_displayControl.Keys)
            {
                if (m_displayControl[name] == _gameControl) return name;
            }

            return "";
        }

 

        /// <summary>
        /// Unknown names, including "", give None; the name must not be null, since ContainsKey is
        /// called on it.
        /// </summary>
        public eGameControls GetGameControlFromName(string _controlName)
        {
            if (!m_displayControl.ContainsKey(_controlName))
            {
                return eGameControls.None;
            }

            eGameControls control = m_displayControl[_controlName];
            return control;
        }

        /// <summary>
        /// Copies only the bindings, duplicated so the copies are independent. Name, device, swirl
        /// mode, element sets and controller mapping keep the new instance's constructor values.
        /// </summary>
        public static GSControlsConfig FromConfig(GSControlsConfig _controlsConfig)
        {
            GSControlsConfig controlConfig = new GSControlsConfig();

            controlConfig.m_controlInputSets.Clear();

            foreach (eGameControls key in _controlsConfig.m_controlInputSets.Keys)
            {
                controlConfig.m_controlInputSets[key] = _controlsConfig.m_controlInputSets[key].Duplicate();
            }

            return controlConfig;
        }
		#endregion

		/// <summary>
		/// Pushes every stored button and axis index, -1 included, into the native library; entries
		/// the file did not list are not touched there.
		/// </summary>
		public void ApplyControlMapping()
		{
			foreach(eButton button in m_controllerButtonsMapping.Keys)
			{
				MapButtonToButtonIndex((int)button, m_controllerButtonsMapping[button]);
			}

			foreach(eAnalogControl control in m_controllerAxisMapping.Keys)
			{
				MapAxisToAxisIndex((int)control, m_controllerAxisMapping[control]);
			}
		}

		/// <summary>
		/// A missing file is ignored, but a malformed one throws from Load. Only the first
		/// Controller element under the root element is applied.
		/// </summary>
		public void LoadControllerMapping(string _filename)
		{
            // Unlike FromXml, the root element's name is not checked.
            if (!File.Exists(_filename)) return;

			XmlDocument document = new XmlDocument();
			document.XmlResolver = null;
			document.Load(_filename);

			XmlNode root = document.DocumentElement;
			if(root == null) return;

			// Only the stored dictionaries change here; ApplyControlMapping has to be called
			// afterwards for the native library to use them.
			for(XmlNode node = root.FirstChild; node != null; node = node.NextSibling)
			{
				if(node.NodeType == XmlNodeType.Element && node.Name == "Controller")
				{					
					SetControllerMapping(node);
					return;
				}
			}
		}
    }    
}
