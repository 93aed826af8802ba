/*
 * Stand-in for the handheld's native SYSCTL.DLL, which exists only on the Windows CE device.
 * It is no device: each named value lives in the environment variable SYSCTL_<name>, which gives
 * its starting content; a Set call stores its value there for the life of the process, and a value
 * never given makes its Get call return FALSE with zeroed outputs. Actions print one line to
 * standard error. The scanner posts its notifications to the newest live window named "BCRNotifyWnd"
 * by the Microsoft.WindowsCE.Forms stand-in.
 */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

typedef int BOOL;
typedef uint16_t WCHAR;
typedef unsigned char BYTE;
typedef void (*MessageCallback)(int Msg);

#define TRUE 1
#define FALSE 0
#define MAX_PATH 260
#define MAX_BARCODE 1024
#define WM_BCR_NOTIFY 0x80B4
#define NO_EVENT 0xBC00
#define START_SCAN 0xBC01
#define STOP_SCAN 0xBC02
#define RECEIVE_BARCODE 0xBC03
#define SCAN_FAILED 0xBC04

extern char **environ;

/* UTF-16 text to UTF-8, at most size bytes with the NUL. */
static void to_utf8(const WCHAR *in, char *out, size_t size)
{
	size_t n = 0;
	for (; *in && n + 4 < size; in++) {
		if (*in < 0x80)
			out[n++] = (char)*in;
		else if (*in < 0x800) {
			out[n++] = (char)(0xC0 | *in >> 6);
			out[n++] = (char)(0x80 | (*in & 0x3F));
		} else {
			out[n++] = (char)(0xE0 | *in >> 12);
			out[n++] = (char)(0x80 | (*in >> 6 & 0x3F));
			out[n++] = (char)(0x80 | (*in & 0x3F));
		}
	}
	out[n] = 0;
}

/* UTF-8 text to UTF-16, at most size chars with the NUL. */
static void from_utf8(const char *in, WCHAR *out, size_t size)
{
	const unsigned char *p = (const unsigned char *)in;
	size_t n = 0;
	while (*p && n + 1 < size) {
		if (*p < 0x80)
			out[n++] = *p++;
		else if (*p < 0xE0) {
			out[n++] = (WCHAR)((p[0] & 0x1F) << 6 | (p[1] & 0x3F));
			p += 2;
		} else {
			out[n++] = (WCHAR)((p[0] & 0x0F) << 12 | (p[1] & 0x3F) << 6 | (p[2] & 0x3F));
			p += 3;
		}
	}
	out[n] = 0;
}

static const char *value(const char *name)
{
	char key[64];
	snprintf(key, sizeof key, "SYSCTL_%s", name);
	return getenv(key);
}

static void store(const char *name, const char *text)
{
	char key[64];
	snprintf(key, sizeof key, "SYSCTL_%s", name);
	setenv(key, text, 1);
}

static BOOL get_text(const char *name, WCHAR *out, size_t size)
{
	const char *v = value(name);
	if (!v)
		return FALSE;
	from_utf8(v, out, size);
	return TRUE;
}

static BOOL set_text(const char *name, const WCHAR *in)
{
	char text[MAX_PATH * 3 + 4];
	to_utf8(in, text, sizeof text);
	store(name, text);
	return TRUE;
}

static BOOL get_num(const char *name, unsigned *out)
{
	const char *v = value(name);
	*out = v ? (unsigned)strtoul(v, NULL, 0) : 0;
	return v != NULL;
}

static BOOL set_num(const char *name, unsigned n)
{
	char text[16];
	snprintf(text, sizeof text, "%u", n);
	store(name, text);
	return TRUE;
}

static BOOL action(const char *what, int arg)
{
	if (arg < 0)
		fprintf(stderr, "SYSCTL: %s\n", what);
	else
		fprintf(stderr, "SYSCTL: %s %d\n", what, arg);
	return TRUE;
}

#define GET_NUM(T, FN, NAME) \
	BOOL FN(T *out) { unsigned n; BOOL ok = get_num(NAME, &n); *out = (T)n; return ok; }
#define SET_NUM(T, FN, NAME) \
	BOOL FN(T in) { return set_num(NAME, (unsigned)in); }
#define GET_TEXT(FN, NAME) \
	BOOL FN(WCHAR *out) { return get_text(NAME, out, MAX_PATH); }
#define SET_TEXT(FN, NAME) \
	BOOL FN(const WCHAR *in) { return set_text(NAME, in); }

/* WLAN and Bluetooth */
GET_NUM(unsigned, SysGetWLANPower, "WLAN_POWER")
SET_NUM(unsigned, SysSetWLANPower, "WLAN_POWER")
GET_TEXT(SysGetWLANPHYAddress, "WLAN_ADDRESS")
GET_NUM(unsigned, SysGetBluetoothPower, "BT_POWER")
SET_NUM(unsigned, SysSetBluetoothPower, "BT_POWER")
GET_TEXT(SysGetBluetoothPHYAddress, "BT_ADDRESS")

/* Device information */
GET_TEXT(SysGetModelName, "MODEL_NAME")
GET_TEXT(SysGetFirmwareVersion, "FIRMWARE_VERSION")
GET_TEXT(SysGetConfigNumber, "CONFIG_NUMBER")
GET_TEXT(SysGetSerialNumber, "SERIAL_NUMBER")
GET_TEXT(SysGetLibraryVersion, "LIBRARY_VERSION")

BOOL SysGetMemorySize(unsigned *rom, unsigned *ram)
{
	return get_num("ROM_SIZE", rom) & get_num("RAM_SIZE", ram);
}

/* Keypad and function keys */
GET_NUM(BYTE, SysGetKBDInputMode, "KBD_INPUT_MODE")
SET_NUM(BYTE, SysSetKBDInputMode, "KBD_INPUT_MODE")

BOOL SysGetKeypadState(unsigned vk, BOOL *lock)
{
	char name[32];
	unsigned n;
	BOOL ok;
	snprintf(name, sizeof name, "KEY_LOCK_%u", vk);
	ok = get_num(name, &n);
	*lock = n != 0;
	return ok;
}

BOOL SysSetKeypadState(unsigned vk, BOOL lock)
{
	char name[32];
	snprintf(name, sizeof name, "KEY_LOCK_%u", vk);
	return set_num(name, lock != 0);
}

BOOL SysGetFxKeyPrograms(unsigned vk, WCHAR *file, WCHAR *parameters)
{
	char name[32];
	snprintf(name, sizeof name, "FXKEY_%u_PARAMETERS", vk);
	get_text(name, parameters, MAX_PATH);
	snprintf(name, sizeof name, "FXKEY_%u_FILE", vk);
	return get_text(name, file, MAX_PATH);
}

BOOL SysSetFxKeyPrograms(unsigned vk, const WCHAR *file, const WCHAR *parameters)
{
	char name[32];
	snprintf(name, sizeof name, "FXKEY_%u_PARAMETERS", vk);
	set_text(name, parameters);
	snprintf(name, sizeof name, "FXKEY_%u_FILE", vk);
	return set_text(name, file);
}

/* Boot programs: SYSCTL_BOOT_<mode>_<priority> */
static char *find_boot(unsigned mode, int skip)
{
	char prefix[32];
	char **e;
	snprintf(prefix, sizeof prefix, "SYSCTL_BOOT_%u_", mode);
	for (e = environ; *e; e++)
		if (strncmp(*e, prefix, strlen(prefix)) == 0 && skip-- == 0)
			return *e;
	return NULL;
}

int SysGetNumberOfBootProgram(unsigned mode)
{
	int n = 0;
	while (find_boot(mode, n))
		n++;
	return n;
}

BOOL SysRemoveAllBootProgram(unsigned mode)
{
	char *e;
	while ((e = find_boot(mode, 0)) != NULL) {
		char key[64];
		snprintf(key, sizeof key, "%.*s", (int)strcspn(e, "="), e);
		unsetenv(key);
	}
	return TRUE;
}

BOOL SysGetBootProgram(unsigned mode, int priority, WCHAR *file)
{
	char name[32];
	snprintf(name, sizeof name, "BOOT_%u_%d", mode, priority);
	return get_text(name, file, MAX_PATH);
}

BOOL SysSetBootProgram(unsigned mode, int priority, const WCHAR *file)
{
	char name[32];
	snprintf(name, sizeof name, "BOOT_%u_%d", mode, priority);
	return set_text(name, file);
}

/* Barcode reader */
/* Live windows named "BCRNotifyWnd", newest first: the scanner posts to the newest. */
struct window { MessageCallback callback; struct window *next; };
static struct window *bcr_windows;
static int last_event = NO_EVENT;
static WCHAR last_barcode[MAX_BARCODE];
static BOOL have_barcode;

/* The Microsoft.WindowsCE.Forms stand-in destroys its windows here. */
void StubDestroyWindow(MessageCallback callback)
{
	struct window **at = &bcr_windows;
	while (*at && (*at)->callback != callback)
		at = &(*at)->next;
	if (*at) {
		struct window *gone = *at;
		*at = gone->next;
		free(gone);
	}
}

/* The Microsoft.WindowsCE.Forms stand-in names its windows here. */
void StubRegisterWindow(const WCHAR *name, MessageCallback callback)
{
	char text[64];
	to_utf8(name, text, sizeof text);
	StubDestroyWindow(callback);
	if (strcmp(text, "BCRNotifyWnd") == 0) {
		struct window *added = malloc(sizeof *added);
		added->callback = callback;
		added->next = bcr_windows;
		bcr_windows = added;
	}
}

static void post(int event)
{
	last_event = event;
	if (bcr_windows)
		bcr_windows->callback(WM_BCR_NOTIFY);
}

GET_NUM(BOOL, BCGetPower, "BCR_POWER")
SET_NUM(BOOL, BCSetPower, "BCR_POWER")
GET_NUM(BYTE, BCGetOutputMode, "BCR_OUTPUT_MODE")
SET_NUM(BYTE, BCSetOutputMode, "BCR_OUTPUT_MODE")
GET_NUM(BYTE, BCGetTerminalChar, "BCR_TERMINAL_CHAR")
SET_NUM(BYTE, BCSetTerminalChar, "BCR_TERMINAL_CHAR")
GET_TEXT(BCGetPrefix, "BCR_PREFIX")
SET_TEXT(BCSetPrefix, "BCR_PREFIX")
GET_TEXT(BCGetSuffix, "BCR_SUFFIX")
SET_TEXT(BCSetSuffix, "BCR_SUFFIX")
GET_NUM(BYTE, BCGetVibratorState, "BCR_VIBRATOR")
SET_NUM(BYTE, BCSetVibratorState, "BCR_VIBRATOR")
GET_NUM(BOOL, BCGetBuzzerState, "BCR_BUZZER")
SET_NUM(BOOL, BCSetBuzzerState, "BCR_BUZZER")

/* Each scan reads the next of the barcodes in SYSCTL_BARCODES, separated by ';'. */
BOOL BCStartScan(void)
{
	unsigned power;
	const char *list, *prefix, *suffix;
	char barcode[MAX_BARCODE * 3], rest[MAX_BARCODE * 3];
	size_t len;
	if (!get_num("BCR_POWER", &power) || !power)
		return FALSE;
	post(START_SCAN);
	list = value("BARCODES");
	if (!list || !*list) {
		post(SCAN_FAILED);
		return TRUE;
	}
	prefix = value("BCR_PREFIX");
	suffix = value("BCR_SUFFIX");
	len = strcspn(list, ";");
	snprintf(barcode, sizeof barcode, "%s%.*s%s", prefix ? prefix : "", (int)len, list, suffix ? suffix : "");
	snprintf(rest, sizeof rest, "%s", list[len] ? list + len + 1 : "");
	store("BARCODES", rest);
	from_utf8(barcode, last_barcode, MAX_BARCODE);
	have_barcode = TRUE;
	post(RECEIVE_BARCODE);
	return TRUE;
}

BOOL BCStopScan(void)
{
	post(STOP_SCAN);
	return TRUE;
}

BOOL BCGetLastNotifyEvent(int *event)
{
	*event = last_event;
	return last_event != NO_EVENT;
}

BOOL BCGetLastBarcode(WCHAR *barcode)
{
	if (have_barcode)
		memcpy(barcode, last_barcode, sizeof last_barcode);
	return have_barcode;
}

/* Backlight */
GET_NUM(BYTE, SysGetScreenBrightness, "BRIGHTNESS")
SET_NUM(BYTE, SysSetScreenBrightness, "BRIGHTNESS")
GET_NUM(unsigned, SysGetBrightnessTimer, "BRIGHTNESS_TIMER")
SET_NUM(unsigned, SysSetBrightnessTimer, "BRIGHTNESS_TIMER")
GET_NUM(BYTE, SysGetKeypadBacklight, "KEYPAD_BACKLIGHT")
SET_NUM(BYTE, SysSetKeypadBacklight, "KEYPAD_BACKLIGHT")

/* Power schemes: <AC or BATTERY>_USER_IDLE, _SYSTEM_IDLE and _SUSPEND, in seconds */
static BOOL get_scheme(const char *source, unsigned *user, unsigned *system, unsigned *suspend)
{
	char name[3][32];
	snprintf(name[0], sizeof name[0], "%s_USER_IDLE", source);
	snprintf(name[1], sizeof name[1], "%s_SYSTEM_IDLE", source);
	snprintf(name[2], sizeof name[2], "%s_SUSPEND", source);
	return get_num(name[0], user) & get_num(name[1], system) & get_num(name[2], suspend);
}

static BOOL set_scheme(const char *source, unsigned user, unsigned system, unsigned suspend)
{
	char name[32];
	snprintf(name, sizeof name, "%s_USER_IDLE", source);
	set_num(name, user);
	snprintf(name, sizeof name, "%s_SYSTEM_IDLE", source);
	set_num(name, system);
	snprintf(name, sizeof name, "%s_SUSPEND", source);
	return set_num(name, suspend);
}

BOOL SysGetACPowerScheme(unsigned *user, unsigned *system, unsigned *suspend)
{
	return get_scheme("AC", user, system, suspend);
}

BOOL SysSetACPowerScheme(unsigned user, unsigned system, unsigned suspend)
{
	return set_scheme("AC", user, system, suspend);
}

BOOL SysGetBatteryPowerScheme(unsigned *user, unsigned *system, unsigned *suspend)
{
	return get_scheme("BATTERY", user, system, suspend);
}

BOOL SysSetBatteryPowerScheme(unsigned user, unsigned system, unsigned suspend)
{
	return set_scheme("BATTERY", user, system, suspend);
}

/* Power and system state */
GET_NUM(BOOL, SysGetACLineState, "AC_LINE")
GET_NUM(BOOL, SysGetSIPState, "SIP_STATE")
SET_NUM(BOOL, SysSetSIPState, "SIP_STATE")
GET_NUM(BYTE, SysGetVibratorState, "VIBRATOR")
SET_NUM(BYTE, SysSetVibratorState, "VIBRATOR")

/* Batteries: <MAIN or BACKUP>_BATTERY_LEVEL and _CHARGING */
static BOOL get_battery(const char *battery, BYTE *level, BOOL *charging)
{
	char name[2][32];
	unsigned l, c;
	BOOL ok;
	snprintf(name[0], sizeof name[0], "%s_BATTERY_LEVEL", battery);
	snprintf(name[1], sizeof name[1], "%s_BATTERY_CHARGING", battery);
	ok = get_num(name[0], &l) & get_num(name[1], &c);
	*level = (BYTE)l;
	*charging = c != 0;
	return ok;
}

BOOL SysGetMainBatteryState(BYTE *level, BOOL *charging)
{
	return get_battery("MAIN", level, charging);
}

BOOL SysGetBackupBatteryState(BYTE *level, BOOL *charging)
{
	return get_battery("BACKUP", level, charging);
}

/* Actions */
void SysWarmReset(void)
{
	action("warm reset", -1);
}

BOOL SysStylusCalibration(void)
{
	return action("stylus calibration", -1);
}

BOOL SysLaunchCPLProgram(BYTE program)
{
	return action("launch control-panel applet", program);
}

BOOL SysStartActiveSync(void)
{
	return action("start ActiveSync", -1);
}

BOOL SysTriggerVibration(void)
{
	return action("trigger vibration", -1);
}
