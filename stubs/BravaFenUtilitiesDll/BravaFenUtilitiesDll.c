/*
 * Stand-in for the native BravaFenUtilitiesDll.dll, built as libBravaFenUtilitiesDll.so beside
 * BravaFen.exe (Mono finds it for DllImport("BravaFenUtilitiesDll.dll")). It exports every
 * function the launcher declares, with the declared signatures.
 *
 * - Keyboard: the real key state of the X server ($DISPLAY) through XQueryKeymap.
 * - Game pad: no DirectInput here. A pad is present only when the environment variable
 *   BRAVAFEN_PAD names a text file: its first line is "dinput" or "xbox360", each further line
 *   "button N" or "axis N VALUE" (VALUE in -32768..32767) is a physical button or axis held now.
 *   The file is read again at each UpdateInputsState and UpdateControllerStatus, and at each
 *   GetCurrentPressedButton and GetCurrentPressedAxis, which the controller setup polls alone.
 * - Display adapter: a fixed list of video modes.
 * - SaveToDDS_NVTT writes an uncompressed 32-bit BGRA .dds.
 * - PackFile: the game's pack format is not known; the listed files go into one file made of a
 *   header (count, then each name and size) followed by the bytes of each file.
 */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <math.h>
#include <X11/Xlib.h>

#define EXPORT __attribute__((visibility("default")))

/* eButton values before BUTTON_END and eAnalogControl values before ANALOGCONTROL_END. */
#define BUTTON_COUNT 19
#define AXIS_COUNT 11
#define PAD_BUTTONS 32
#define PAD_AXES 8
/* eSBInput.SB_KEY_DECIMAL: up to it, the enum's values are the Linux input codes. */
#define SB_KEY_DECIMAL 83
#define X_KEYCODE_OFFSET 8

/* ---------------------------------------------------------------- keyboard */

static Display *s_display = NULL;
static char s_keymap[32];

/* Linux input code => eSBInput value, for the keys past SB_KEY_DECIMAL. */
static const struct { int code; int sbKey; } s_extraKeys[] = {
    { 86, 84 },   /* 102ND => SB_KEY_OEM_102 */
    { 87, 85 },   /* F11 */
    { 88, 86 },   /* F12 */
    { 183, 87 },  /* F13 */
    { 184, 88 },  /* F14 */
    { 185, 89 },  /* F15 */
    { 117, 96 },  /* KPEQUAL => SB_KEY_NUMPADEQUALS */
    { 165, 97 },  /* PREVIOUSSONG => SB_KEY_PREVTRACK */
    { 163, 105 }, /* NEXTSONG => SB_KEY_NEXTTRACK */
    { 96, 106 },  /* KPENTER => SB_KEY_NUMPADENTER */
    { 97, 107 },  /* RIGHTCTRL => SB_KEY_RCONTROL */
    { 113, 108 }, /* MUTE */
    { 140, 109 }, /* CALC => SB_KEY_CALCULATOR */
    { 164, 110 }, /* PLAYPAUSE */
    { 166, 111 }, /* STOPCD => SB_KEY_MEDIASTOP */
    { 114, 112 }, /* VOLUMEDOWN */
    { 115, 113 }, /* VOLUMEUP */
    { 172, 114 }, /* HOMEPAGE => SB_KEY_WEBHOME */
    { 121, 115 }, /* KPCOMMA => SB_KEY_NUMPADCOMMA */
    { 98, 116 },  /* KPSLASH => SB_KEY_DIVIDE */
    { 99, 117 },  /* SYSRQ */
    { 100, 118 }, /* RIGHTALT => SB_KEY_RMENU */
    { 119, 119 }, /* PAUSE */
    { 102, 120 }, /* HOME */
    { 103, 121 }, /* UP */
    { 104, 122 }, /* PAGEUP => SB_KEY_PRIOR */
    { 105, 123 }, /* LEFT */
    { 106, 124 }, /* RIGHT */
    { 107, 125 }, /* END */
    { 108, 126 }, /* DOWN */
    { 109, 127 }, /* PAGEDOWN => SB_KEY_NEXT */
    { 110, 128 }, /* INSERT */
    { 111, 129 }, /* DELETE */
    { 125, 130 }, /* LEFTMETA => SB_KEY_LWIN */
    { 126, 131 }, /* RIGHTMETA => SB_KEY_RWIN */
    { 127, 132 }, /* COMPOSE => SB_KEY_APPS */
    { 116, 133 }, /* POWER */
    { 142, 134 }, /* SLEEP */
    { 143, 135 }, /* WAKEUP => SB_KEY_WAKE */
};

static int IsKeyDown(int _linuxCode)
{
    int keycode = _linuxCode + X_KEYCODE_OFFSET;
    return keycode < 256 && (s_keymap[keycode / 8] & (1 << (keycode % 8))) != 0;
}

/* ---------------------------------------------------------------- game pad */

static int s_padKind = 0; /* 0: none, 1: dinput, 2: xbox360 */
static int s_padButtons[PAD_BUTTONS];
static int s_padAxes[PAD_AXES];
static int s_buttonMap[BUTTON_COUNT];
static int s_axisMap[AXIS_COUNT];
static int s_mapsReady = 0;

EXPORT int GetInputDefaultButtonIndex(int _button)
{
    /* The pad buttons A..BACK in order; the D-pad (a hat) and the mouse buttons have none. */
    return (_button >= 0 && _button < 12) ? _button : -1;
}

EXPORT int GetInputDefaultAxisIndex(int _axis)
{
    /* Sticks first (left X, Y, right X, Y), then the left and right triggers. */
    static const int defaults[AXIS_COUNT] = { 4, 5, 0, 1, 2, 3, -1, -1, -1, -1, -1 };
    return (_axis >= 0 && _axis < AXIS_COUNT) ? defaults[_axis] : -1;
}

static void EnsureMaps(void)
{
    int i;
    if (s_mapsReady) return;
    for (i = 0; i < BUTTON_COUNT; ++i) s_buttonMap[i] = GetInputDefaultButtonIndex(i);
    for (i = 0; i < AXIS_COUNT; ++i) s_axisMap[i] = GetInputDefaultAxisIndex(i);
    s_mapsReady = 1;
}

static void ReadPadFile(void)
{
    const char *path = getenv("BRAVAFEN_PAD");
    FILE *file;
    char line[256];
    int index, value;

    s_padKind = 0;
    memset(s_padButtons, 0, sizeof(s_padButtons));
    memset(s_padAxes, 0, sizeof(s_padAxes));
    if (path == NULL || path[0] == '\0' || (file = fopen(path, "r")) == NULL) return;

    if (fgets(line, sizeof(line), file) != NULL)
    {
        if (strncmp(line, "xbox360", 7) == 0) s_padKind = 2;
        else if (strncmp(line, "dinput", 6) == 0) s_padKind = 1;
    }
    while (s_padKind != 0 && fgets(line, sizeof(line), file) != NULL)
    {
        if (sscanf(line, "button %d", &index) == 1 && index >= 0 && index < PAD_BUTTONS)
            s_padButtons[index] = 1;
        else if (sscanf(line, "axis %d %d", &index, &value) == 2 && index >= 0 && index < PAD_AXES)
            s_padAxes[index] = value < -32768 ? -32768 : (value > 32767 ? 32767 : value);
    }
    fclose(file);
}

static float AxisValue(int _physicalAxis)
{
    float value;
    if (_physicalAxis < 0 || _physicalAxis >= PAD_AXES) return 0.0f;
    value = s_padAxes[_physicalAxis] / 32767.0f;
    return value < -1.0f ? -1.0f : value;
}

EXPORT int InitDirectInput(void)
{
    EnsureMaps();
    ReadPadFile();
    return 0;
}

EXPORT int UpdateInputsState(void *_handle)
{
    (void)_handle;
    memset(s_keymap, 0, sizeof(s_keymap));
    if (s_display == NULL) s_display = XOpenDisplay(NULL);
    if (s_display != NULL) XQueryKeymap(s_display, s_keymap);
    ReadPadFile();
    return 0;
}

EXPORT int GetInGameKeysState(unsigned char *_keys, int _maxCount)
{
    int code;
    size_t i;
    memset(_keys, 0, (size_t)_maxCount);
    for (code = 1; code <= SB_KEY_DECIMAL && code < _maxCount; ++code)
    {
        if (IsKeyDown(code)) _keys[code] = 0x80;
    }
    for (i = 0; i < sizeof(s_extraKeys) / sizeof(s_extraKeys[0]); ++i)
    {
        if (s_extraKeys[i].sbKey < _maxCount && IsKeyDown(s_extraKeys[i].code)) _keys[s_extraKeys[i].sbKey] = 0x80;
    }
    return 0;
}

EXPORT int GetInGameButtonsState(unsigned char *_states, int _maxCount)
{
    int i, physical;
    EnsureMaps();
    for (i = 0; i < _maxCount; ++i)
    {
        physical = i < BUTTON_COUNT ? s_buttonMap[i] : -1;
        _states[i] = (physical >= 0 && physical < PAD_BUTTONS && s_padButtons[physical]) ? 0x80 : 0;
    }
    return 0;
}

EXPORT int GetInGameAnalogsControlState(float *_values, int _maxCount)
{
    int i;
    EnsureMaps();
    for (i = 0; i < _maxCount; ++i)
    {
        _values[i] = i < AXIS_COUNT ? AxisValue(s_axisMap[i]) : 0.0f;
    }
    return 0;
}

/* The controller setup polls these two alone, so they read the pad again. */
EXPORT int GetCurrentPressedButton(void)
{
    int i;
    ReadPadFile();
    for (i = 0; i < PAD_BUTTONS; ++i)
    {
        if (s_padButtons[i]) return i;
    }
    return -1;
}

/* The axis pushed furthest, or -1 (and 0) when every axis rests at 0. */
EXPORT int GetCurrentPressedAxis(short *_value)
{
    int i, best = -1;
    ReadPadFile();
    for (i = 0; i < PAD_AXES; ++i)
    {
        if (s_padAxes[i] != 0 && (best < 0 || abs(s_padAxes[i]) > abs(s_padAxes[best]))) best = i;
    }
    *_value = best < 0 ? 0 : (short)s_padAxes[best];
    return best;
}

EXPORT int ButtonPressed(void)
{
    return GetCurrentPressedButton() != -1;
}

EXPORT int AnalogControlPressed(float _triggerThreshold)
{
    int i;
    for (i = 0; i < PAD_AXES; ++i)
    {
        if (fabsf(AxisValue(i)) >= _triggerThreshold) return 1;
    }
    return 0;
}

EXPORT int HasController(void) { return s_padKind != 0; }
EXPORT int HasControllerXBox360(void) { return s_padKind == 2; }
EXPORT void GetControllerName(void) { }
EXPORT int IsTriggerAnAxis(void) { return 0; }
/* A plain pad's D-pad is a point-of-view hat, not four buttons. */
EXPORT int IsDPadAPOV(void) { return 1; }

EXPORT int UpdateControllerStatus(void)
{
    ReadPadFile();
    return s_padKind != 0;
}

EXPORT int GetMappedButtonIndex(int _button)
{
    EnsureMaps();
    return (_button >= 0 && _button < BUTTON_COUNT) ? s_buttonMap[_button] : -1;
}

EXPORT void MapButtonToButtonIndex(int _button, int _buttonIndex)
{
    EnsureMaps();
    if (_button >= 0 && _button < BUTTON_COUNT) s_buttonMap[_button] = _buttonIndex;
}

EXPORT int GetMappedAxisIndex(int _axis)
{
    EnsureMaps();
    return (_axis >= 0 && _axis < AXIS_COUNT) ? s_axisMap[_axis] : -1;
}

EXPORT void MapAxisToAxisIndex(int _axis, int _axisIndex)
{
    EnsureMaps();
    if (_axis >= 0 && _axis < AXIS_COUNT) s_axisMap[_axis] = _axisIndex;
}

EXPORT int MapCurrentButtonTo360(int _button)
{
    int index = GetCurrentPressedButton();
    if (index != -1) MapButtonToButtonIndex(_button, index);
    return index;
}

EXPORT int MapCurrentAxisTo360(int _axis)
{
    short value;
    int index = GetCurrentPressedAxis(&value);
    if (index != -1) MapAxisToAxisIndex(_axis, index);
    return index;
}

/* ---------------------------------------------------------------- display adapter */

/* Same field order as SBVideoMode; the string field stays null. */
typedef struct
{
    int XRes;
    int YRes;
    int BitsPerPixel;
    int RefreshRate;
    int Format;
    const char *AspectRatio;
} SBVideoMode;

static const int s_resolutions[][2] = { { 800, 600 }, { 1024, 768 }, { 1280, 720 }, { 1280, 800 }, { 1366, 768 }, { 1920, 1080 } };
static const int s_rates[] = { 60, 75 };
static const int s_bits[] = { 16, 32 };
#define VIDEO_MODE_COUNT (6 * 2 * 2)

EXPORT int EnumVideoModes(void)
{
    return VIDEO_MODE_COUNT;
}

EXPORT int GetVideoMode(int _numVideoMode, SBVideoMode *_videoMode)
{
    if (_numVideoMode < 0 || _numVideoMode >= VIDEO_MODE_COUNT) return -1;
    _videoMode->XRes = s_resolutions[_numVideoMode / 4][0];
    _videoMode->YRes = s_resolutions[_numVideoMode / 4][1];
    _videoMode->BitsPerPixel = s_bits[(_numVideoMode / 2) % 2];
    _videoMode->RefreshRate = s_rates[_numVideoMode % 2];
    _videoMode->Format = _videoMode->BitsPerPixel == 32 ? 21 : 23;
    _videoMode->AspectRatio = NULL;
    return 0;
}

EXPORT int IsWinXP(void) { return 0; }

/* ---------------------------------------------------------------- files */

/* UTF-16 from the managed side to a UTF-8 path, backslashes turned into slashes. */
static char *ToPath(const uint16_t *_text)
{
    size_t length = 0, i, out = 0;
    char *path;
    if (_text == NULL) return NULL;
    while (_text[length] != 0) ++length;
    path = malloc(length * 3 + 1);
    for (i = 0; i < length; ++i)
    {
        uint16_t c = _text[i] == '\\' ? '/' : _text[i];
        if (c == '/' && out > 0 && path[out - 1] == '/') continue;
        if (c < 0x80) path[out++] = (char)c;
        else if (c < 0x800) { path[out++] = (char)(0xC0 | (c >> 6)); path[out++] = (char)(0x80 | (c & 0x3F)); }
        else { path[out++] = (char)(0xE0 | (c >> 12)); path[out++] = (char)(0x80 | ((c >> 6) & 0x3F)); path[out++] = (char)(0x80 | (c & 0x3F)); }
    }
    path[out] = '\0';
    return path;
}

static void WriteUInt32(FILE *_file, uint32_t _value)
{
    unsigned char bytes[4] = { (unsigned char)_value, (unsigned char)(_value >> 8), (unsigned char)(_value >> 16), (unsigned char)(_value >> 24) };
    fwrite(bytes, 1, 4, _file);
}

EXPORT unsigned int SaveToDDS_NVTT(const uint16_t *_filepath, const unsigned char *_data, int _width, int _height, int _hasAlpha)
{
    char *path = ToPath(_filepath);
    FILE *file = path != NULL ? fopen(path, "wb") : NULL;
    int i;
    free(path);
    if (file == NULL || _data == NULL || _width <= 0 || _height <= 0)
    {
        if (file != NULL) fclose(file);
        return 1;
    }

    fwrite("DDS ", 1, 4, file);
    WriteUInt32(file, 124);                         /* header size */
    WriteUInt32(file, 0x1 | 0x2 | 0x4 | 0x8 | 0x1000); /* caps, height, width, pitch, pixel format */
    WriteUInt32(file, (uint32_t)_height);
    WriteUInt32(file, (uint32_t)_width);
    WriteUInt32(file, (uint32_t)_width * 4);        /* pitch */
    WriteUInt32(file, 0);                           /* depth */
    WriteUInt32(file, 0);                           /* mipmaps */
    for (i = 0; i < 11; ++i) WriteUInt32(file, 0);  /* reserved */
    WriteUInt32(file, 32);                          /* pixel format size */
    WriteUInt32(file, _hasAlpha ? 0x41 : 0x40);     /* RGB, with alpha */
    WriteUInt32(file, 0);                           /* no fourcc */
    WriteUInt32(file, 32);
    WriteUInt32(file, 0x00FF0000);
    WriteUInt32(file, 0x0000FF00);
    WriteUInt32(file, 0x000000FF);
    WriteUInt32(file, _hasAlpha ? 0xFF000000u : 0);
    WriteUInt32(file, 0x1000);                      /* texture */
    for (i = 0; i < 4; ++i) WriteUInt32(file, 0);   /* caps2..4, reserved */

    /* The locked 32 bpp ARGB bitmap is B, G, R, A in memory, as the masks say. */
    fwrite(_data, 4, (size_t)_width * (size_t)_height, file);
    fclose(file);
    return 0;
}

EXPORT int PackFile(const uint16_t *_rootDirectory, const uint16_t *_sourceListFilePath, const uint16_t *_packedFilePath, const uint16_t *_localEncoding)
{
    char *root = ToPath(_rootDirectory), *listPath = ToPath(_sourceListFilePath), *packedPath = ToPath(_packedFilePath);
    char names[64][512], line[512], full[1200];
    long sizes[64];
    int count = 0, i, result = 1;
    FILE *list, *packed, *source;
    (void)_localEncoding;

    if (root == NULL || listPath == NULL || packedPath == NULL || (list = fopen(listPath, "r")) == NULL) goto done;
    while (count < 64 && fgets(line, sizeof(line), list) != NULL)
    {
        line[strcspn(line, "\r\n")] = '\0';
        if (line[0] == '\0') continue;
        for (i = 0; line[i] != '\0'; ++i) if (line[i] == '\\') line[i] = '/';
        strcpy(names[count], line);
        snprintf(full, sizeof(full), "%s/%s", root, line);
        if ((source = fopen(full, "rb")) == NULL) { fclose(list); result = 2; goto done; }
        fseek(source, 0, SEEK_END);
        sizes[count++] = ftell(source);
        fclose(source);
    }
    fclose(list);

    if ((packed = fopen(packedPath, "wb")) == NULL) goto done;
    fwrite("BFPK", 1, 4, packed);
    WriteUInt32(packed, (uint32_t)count);
    for (i = 0; i < count; ++i)
    {
        WriteUInt32(packed, (uint32_t)strlen(names[i]));
        fwrite(names[i], 1, strlen(names[i]), packed);
        WriteUInt32(packed, (uint32_t)sizes[i]);
    }
    for (i = 0; i < count; ++i)
    {
        char buffer[8192];
        size_t read;
        snprintf(full, sizeof(full), "%s/%s", root, names[i]);
        source = fopen(full, "rb");
        while (source != NULL && (read = fread(buffer, 1, sizeof(buffer), source)) > 0) fwrite(buffer, 1, read, packed);
        if (source != NULL) fclose(source);
    }
    fclose(packed);
    result = 0;

done:
    free(root);
    free(listPath);
    free(packedPath);
    return result;
}
