/*
 * Wraps the device library SYSCTL.DLL in small classes, one per area: wireless and Bluetooth radio
 * power, device information, keypad, function keys, boot programs, barcode reader, backlight and
 * system power settings. Strings come back through zeroed char buffers of 260 chars (1024 for
 * barcodes) that the library fills, and the string is built from the chars before the first zero;
 * strings sent down are copied into zeroed buffers of the same size. Many getters drop the
 * library's bool result and just return the out value. Barcode events go through a hidden message
 * window that calls back into BarcodeReader, which builds NotifyEventArgs, reads the last event
 * and barcode from the library and raises NotifyEventHandler. SystemControl keeps power-scheme and
 * battery fields that its properties share and refill before each use.
 */
using System;
using System.Runtime.InteropServices;

namespace SYSCTL
{
	/// <summary>
	/// Radio power is exchanged with the library as a number: 1 means on, 0 means off.
	/// </summary>
	public class WLANControl
	{
		/// <summary>
		/// SetLastError lets a caller read the native error code through Marshal.GetLastWin32Error
		/// after a call returns false.
		/// </summary>
		[DllImport("SYSCTL.DLL", SetLastError = true)]
		private static extern bool SysGetWLANPower(out uint PowerStatus);
		[DllImport("SYSCTL.DLL", SetLastError = true)]
		private static extern bool SysSetWLANPower(uint PowerStatus);
		/// <summary>
		/// The char array is passed as a pointer to its elements, two bytes each under the module's
		/// Unicode setting, so what the library writes appears in the managed array.
		/// </summary>
		[DllImport("SYSCTL.DLL", SetLastError = true)]
		private static extern bool SysGetWLANPHYAddress(char[] PHYAddress);
		private const int MAX_PATH = 260;

		/// <summary>
		/// Only the exact value 1 reads as on; any other value, for example 2, reads as off.
		/// </summary>
		public bool EnablePower
		{ get {
				uint cur_state;
				SysGetWLANPower(out cur_state);
				if (1 == cur_state)
					return true;
				else
					return false;  }

			  // The native call's result is not passed on, so the caller gets no word of whether
			  // the set worked.
			  set {
				uint new_state;
				if (value)
					new_state = 1;
				else
					new_state = 0;
				SysSetWLANPower(new_state);  }
		}

		/// <summary>
		/// Returns an empty string if the library call fails; otherwise the text before the first
		/// zero, so a buffer holding "AB12" then zeros gives "AB12".
		/// </summary>
		public string PHYAddress
		{ get {
				char[] phy_addr = new char [MAX_PATH];
				if (!SysGetWLANPHYAddress(phy_addr))
					return string.Empty;

				// Counts chars up to the first zero to find the string length.
				int i = 0;
				while (0 != phy_addr[i]  &&  i < MAX_PATH)
					i++;

				return new string(phy_addr, 0, i);}
		}
	}  // end of WLANControl

	/// <summary>
	/// Read-only device facts: each string property follows the same buffer-and-count pattern and
	/// returns an empty string when the library call fails.
	/// </summary>
	public class DeviceInfo
	{
		[DllImport("SYSCTL.DLL", SetLastError = true)]
		private static extern bool SysGetModelName(char[] ModelName);
		[DllImport("SYSCTL.DLL", SetLastError = true)]
		private static extern bool SysGetFirmwareVersion(char[] FirmwareVersion);
		[DllImport("SYSCTL.DLL", SetLastError = true)]
		private static extern bool SysGetConfigNumber(char[] pConfigNumber);
		[DllImport("SYSCTL.DLL", SetLastError = true)]
		private static extern bool SysGetSerialNumber(char[] pSerialNumber);
		[DllImport("SYSCTL.DLL", SetLastError = true)]
		private static extern bool SysGetLibraryVersion(char[] LibraryVersion);
		[DllImport("SYSCTL.DLL", SetLastError = true)]
		private static extern bool SysGetMemorySize(out uint ROMSize, out uint RAMSize);
		private const uint MAX_PATH = 260;

		public string ModelName
		{ get {
				char[] pName = new char[MAX_PATH];
				if (!SysGetModelName(pName))
					return string.Empty;

				int i = 0;
				while (0 != pName[i]  &&  i < MAX_PATH)
					i++;

				return new string(pName, 0, i);  }
		}

		public string FirmwareVersion
		{get {
				char[] pVersion = new char[MAX_PATH];
				if (!SysGetFirmwareVersion(pVersion))
					return string.Empty;

				int i = 0;
				while (0 != pVersion[i]  &&  i < MAX_PATH)
					i++;

				return new string(pVersion, 0, i);  }
		}

		public string ConfigNumber
		{get {
				char[] pConfigNumber = new char[MAX_PATH];
				if (!SysGetConfigNumber(pConfigNumber))
					return string.Empty;

				int i = 0;
				while (0 != pConfigNumber[i]  &&  i < MAX_PATH)
					i++;

				return new string(pConfigNumber, 0, i);  }
		}

		public string SerialNumber
		{get {
				char[] pSNumber = new char[MAX_PATH];
				if (!SysGetSerialNumber(pSNumber))
					return string.Empty;

				int i = 0;
				while (0 != pSNumber[i]  &&  i < MAX_PATH)
					i++;

				return new string(pSNumber, 0, i);  }
		}

		public string LibraryVersion
		{get {
				char[] pVersion = new char[MAX_PATH];
				if (!SysGetLibraryVersion(pVersion))
					return string.Empty;

				int i = 0;
				while (0 != pVersion[i]  &&  i < MAX_PATH)
					i++;

				return new string(pVersion, 0, i);  }
		}

		/// <summary>
		/// Both sizes come from one call, and only ROM is kept; reading ROMSize and RAMSize makes
		/// two separate native calls, and a failed call gives 0.
		/// </summary>
		public uint ROMSize
		{get {
				uint Rom,Ram;
				if (!SysGetMemorySize(out Rom,out Ram))
					Rom = 0;

				return Rom;  }
		}

		public uint RAMSize
		{ get {
				uint Rom,Ram;
				if (!SysGetMemorySize(out Rom,out Ram))
					Ram = 0;

				return Ram;  }
		}
	}  // end of DeviceInfo

	/// <summary>
	/// Keypad input mode travels as a byte; values outside KBDInputMode are cast through unchanged
	/// and show up as plain numbers.
	/// </summary>
	public class KeypadControl
	{
		[DllImport("SYSCTL.DLL", SetLastError = true)]
		private static extern bool SysGetKBDInputMode(ref byte InputMode);
		[DllImport("SYSCTL.DLL", SetLastError = true)]
		private static extern bool SysSetKBDInputMode(byte InputMode);
		[DllImport("SYSCTL.DLL", SetLastError = true)]
		private static extern bool SysGetKeypadState(uint VK_Code,ref bool LockState);
		[DllImport("SYSCTL.DLL", SetLastError = true)]
		private static extern bool SysSetKeypadState(uint VK_Code,bool LockState);

		public KBDInputMode InputMode
		{get {
				// Starts at 0, so if the library leaves the ref byte untouched the result is
				// NUMERAL_MODE.
				byte InputMode = 0;
				SysGetKBDInputMode(ref InputMode);
				return (KBDInputMode)InputMode;  }

			 set {
				SysSetKBDInputMode((byte)value);  }
		}

		/// <summary>
		/// The key is sent as its virtual-key code, for example ENTER_Key as 0x0D; the lock state
		/// comes back through the ref bool, marshalled by default as a four-byte Win32 BOOL, and
		/// the return value is the library's success flag.
		/// </summary>
		public bool GetKeypadState(VKCode KeyCode,ref bool LockState)
		{
			return SysGetKeypadState((uint)KeyCode,ref LockState);
		}

		public bool SetKeypadState(VKCode KeyCode,bool LockState)
		{
			return SysSetKeypadState((uint)KeyCode,LockState);
		}
	}  // end of KeypadControl
	
	/// <summary>
	/// Binds the F1 to F4 keys, sent as codes 0x70 to 0x73, to a program file and its parameters.
	/// </summary>
	public class FunctionKeyControl
	{
		[DllImport("SYSCTL.DLL", SetLastError = true)]
		private static extern bool SysGetFxKeyPrograms(uint VK_Code, char[] FileName, char[] Parameters);
		[DllImport("SYSCTL.DLL", SetLastError = true)]
		private static extern bool SysSetFxKeyPrograms(uint VK_Code, char[] FileName, char[] Parameters);

		private const uint MAX_PATH = 260;

		/// <summary>
		/// On failure both out strings are set to empty and false is returned, so callers can use
		/// the outputs without a null check.
		/// </summary>
		public bool GetPrograms(FnVKCode KeyCode, out string FileName, out string Parameters)
		{
			char[] pFileName = new char[MAX_PATH];
			char[] pParameters = new char[MAX_PATH];
			if (!SysGetFxKeyPrograms((uint)KeyCode, pFileName, pParameters))
			{
				FileName = "";
				Parameters = "";
				return false;
			}

			int i = 0;
			while (0 != pFileName[i]  &&  i < MAX_PATH)
				i++;

			FileName = new string(pFileName, 0, i);

			i = 0;
			while (0 != pParameters[i]  &&  i < MAX_PATH)
				i++;

			Parameters = new string(pParameters, 0, i);
			return true;
		}

		/// <summary>
		/// Each string is copied into a zeroed 260-char array, so the zeros after the text end it
		/// for the library; a null string throws before any native call, and one longer than 260
		/// chars makes CopyTo throw ArgumentOutOfRangeException.
		/// </summary>
		public bool SetPrograms(FnVKCode KeyCode, string FileName, string Parameters)
		{
			char[] pFileName = new char[MAX_PATH];
			// An empty string skips the copy and sends an all-zero buffer, that is, an empty
			// string.
			if (FileName.Length != 0)
				FileName.CopyTo(0, pFileName, 0, FileName.Length);

			char[] pParameters = new char[MAX_PATH];
			if (Parameters.Length != 0)
				Parameters.CopyTo(0, pParameters, 0, Parameters.Length);

			return SysSetFxKeyPrograms((uint)KeyCode, pFileName , pParameters);
		}
	}  // end of FunctionKeyControl

	/// <summary>
	/// Programs registered per boot mode, each at a load priority; the priority is passed through
	/// as given.
	/// </summary>
	public class Boot
	{
		[DllImport("SYSCTL.DLL", SetLastError = true)]
		private static extern int SysGetNumberOfBootProgram(uint BootMode);
		[DllImport("SYSCTL.DLL", SetLastError = true)]
		private static extern bool SysRemoveAllBootProgram(uint BootMode);
		[DllImport("SYSCTL.DLL", SetLastError = true)]
		private static extern bool SysGetBootProgram(uint BootMode,int LoadPriority,char[] ProgramFile);
		[DllImport("SYSCTL.DLL", SetLastError = true)]
		private static extern bool SysSetBootProgram(uint BootMode, int LoadPriority,char[] szProgramFile);
		private const uint MAX_PATH = 260;

		/// <summary>
		/// Returns the library's count as is; no bounds are applied here.
		/// </summary>
		public int GetNumberOfBootProgram(BootMode Mode)
		{
			return SysGetNumberOfBootProgram((uint)Mode);			
		}

		public bool RemoveAllBootProgram(BootMode Mode)
		{
			return SysRemoveAllBootProgram((uint)Mode);
		}

		/// <summary>
		/// Returns the text before the first zero, or an empty string when the library reports
		/// failure for that mode and priority.
		/// </summary>
		public string GetBootProgram(BootMode Mode, int LoadPriority)
		{
			char[] pProgramFile = new char[MAX_PATH];
			if (SysGetBootProgram((uint)Mode,LoadPriority,pProgramFile))
			{
				int i = 0;
				while (0 != pProgramFile[i]  &&  i < MAX_PATH)
					i++;

				return new string(pProgramFile, 0, i);
			}
			else
				return string.Empty;
		}

		/// <summary>
		/// The copy is unconditional: an empty string copies nothing and sends an all-zero buffer,
		/// a null string throws, and one over 260 chars makes CopyTo throw before the native call.
		/// </summary>
		public bool SetBootProgram(BootMode Mode, int LoadPriority, string ProgramFile)
		{
			char[] pProgramFile = new char[MAX_PATH];
			ProgramFile.CopyTo(0, pProgramFile, 0, ProgramFile.Length);
			return SysSetBootProgram((uint)Mode,LoadPriority,pProgramFile);
		}
	}  // end of Boot

	/// <summary>
	/// Same 1/0 power scheme and address buffer handling as WLANControl, using the library's
	/// Bluetooth calls.
	/// </summary>
	public class BluetoothControl
	{
		[DllImport("SYSCTL.DLL", SetLastError = true)]
		private static extern bool SysGetBluetoothPower(out uint PowerStatus);
		[DllImport("SYSCTL.DLL", SetLastError = true)]
		private static extern bool SysSetBluetoothPower(uint PowerStatus);
		[DllImport("SYSCTL.DLL", SetLastError = true)]
		private static extern bool SysGetBluetoothPHYAddress(char[] PHYAddress);
		private const int MAX_PATH = 260;

		public bool EnablePower
		{ get {
				uint cur_state;
				SysGetBluetoothPower(out cur_state);
				if (1 == cur_state)
					return true;
				else
					return false;  }

			set {
				uint new_state;
				if (value)
					new_state = 1;
				else
					new_state = 0;
				SysSetBluetoothPower(new_state);  }
		}

		public string PHYAddress
		{ get {
				char[] phy_addr = new char[MAX_PATH];
				if (!SysGetBluetoothPHYAddress(phy_addr))
					return string.Empty;

				int i = 0;
				while (0 != phy_addr[i]  &&  i < MAX_PATH)
					i++;

				return new string(phy_addr, 0, i);  }
		}
	}  // end of BluetoothControl

	/// <summary>
	/// Owns a hidden message window that lives from construction until Dispose; while it exists,
	/// notify messages reaching it end in NotifyEventHandler.
	/// </summary>
	public class BarcodeReader : IDisposable
	{
		[DllImport("SYSCTL.DLL", SetLastError = true)]
		private static extern bool BCGetPower(out bool EnablePower);
		[DllImport("SYSCTL.DLL", SetLastError = true)]
		private static extern bool BCSetPower(bool EnablePower);
		[DllImport("SYSCTL.DLL", SetLastError = true)]
		private static extern bool BCStartScan();
		[DllImport("SYSCTL.DLL", SetLastError = true)]
		private static extern bool BCStopScan();
		[DllImport("SYSCTL.DLL", SetLastError = true)]
		private static extern bool BCGetOutputMode(out byte OutputMode);
		[DllImport("SYSCTL.DLL", SetLastError = true)]
		private static extern bool BCSetOutputMode(byte OutputMode);
		[DllImport("SYSCTL.DLL", SetLastError = true)]
		private static extern bool BCGetTerminalChar(out byte TermChar);
		[DllImport("SYSCTL.DLL", SetLastError = true)]
		private static extern bool BCSetTerminalChar(byte TermChar);
		[DllImport("SYSCTL.DLL", SetLastError = true)]
		private static extern bool BCGetPrefix(char[] Prefix);
		[DllImport("SYSCTL.DLL", SetLastError = true)]
		private static extern bool BCSetPrefix(char[] Prefix);
		[DllImport("SYSCTL.DLL", SetLastError = true)]
		private static extern bool BCGetSuffix(char[] Suffix);
		[DllImport("SYSCTL.DLL", SetLastError = true)]
		private static extern bool BCSetSuffix(char[] Suffix);
		[DllImport("SYSCTL.DLL", SetLastError = true)]
		private static extern bool BCGetVibratorState(out byte state);
		[DllImport("SYSCTL.DLL", SetLastError = true)]
		private static extern bool BCSetVibratorState(byte state);
		[DllImport("SYSCTL.DLL", SetLastError = true)]
		private static extern bool BCGetBuzzerState(out bool EnableState);
		[DllImport("SYSCTL.DLL", SetLastError = true)]
		private static extern bool BCSetBuzzerState(bool EnableState);
		private const int MAX_PATH = 260;

		private BarcodeMessageWindow barcodeMsgWnd;

		/// <summary>
		/// The window is given ScanDone as its callback, so the reader and its window are tied
		/// together for their whole lives.
		/// </summary>
		public BarcodeReader()
		 {  barcodeMsgWnd = new BarcodeMessageWindow(new ScanDoneCallback(ScanDone));
			barcodeMsgWnd.Text = "BCRNotifyWnd"; }

		/// <summary>
		/// The out bool is marshalled by default as a four-byte Win32 BOOL; the library's result is
		/// ignored.
		/// </summary>
		public bool EnablePower
		{get {
				bool BarCodeStatus;
				BCGetPower(out BarCodeStatus);
				return BarCodeStatus;  }

			set {
				BCSetPower(value);  }
		}

		public VibratorState Vibrator
		{ get {
				byte VibModeState;
				BCGetVibratorState(out VibModeState);
				return (VibratorState)VibModeState;  }

			set {
				BCSetVibratorState((byte)value);  }
		}

		public OutputModeType OutputMode
		{ get {
				byte OutMode;
				BCGetOutputMode(out OutMode);
				return (OutputModeType)OutMode;  }

			set {
				BCSetOutputMode((byte)value);  }
		}

		/// <summary>
		/// The byte read back is the terminating character itself, for example 0x09 for TAB, cast
		/// to TermCharType.
		/// </summary>
		public TermCharType TerminalChar
		{ get {
				byte TermChar;
				BCGetTerminalChar(out TermChar);
				return (TermCharType)TermChar;  }
			
			set {
				BCSetTerminalChar((byte)value); }
		}

		/// <summary>
		/// The buffer starts all zeros, so if the library writes nothing the getter yields an empty
		/// string; the call's result is not checked.
		/// </summary>
		public string Prefix
		{ get {
				char[] prefix = new char[MAX_PATH];
				BCGetPrefix(prefix);
				int i = 0;
				while (0 != prefix[i]  &&  i < MAX_PATH)
					i++;

				return new string(prefix, 0, i); }

			// An empty value sends an all-zero buffer; a value over 260 chars makes CopyTo throw
			// before the library is called.
			set {
				char[] prefix = new char[MAX_PATH];
				if (value.Length != 0)
                    value.CopyTo(0, prefix, 0, value.Length);
				BCSetPrefix(prefix); }
		}

		public string Suffix
		{ get {
				char[] suffix = new char[MAX_PATH];
				BCGetSuffix(suffix);
				int i = 0;
				while (0 != suffix[i]  &&  i < MAX_PATH)
					i++;

				return new string(suffix, 0, i); }

			set {
				char[] suffix = new char[MAX_PATH];
				if (value.Length != 0)
                    value.CopyTo(0, suffix, 0, value.Length);
				BCSetSuffix(suffix); }
		}

		public bool EnableBuzzer
		{ get {
				bool BuzzerState; 
				BCGetBuzzerState(out BuzzerState);
				return BuzzerState;  }

			  set {
				BCSetBuzzerState(value);  }
		}

		/// <summary>
		/// Returns only whether the library accepted the start request.
		/// </summary>
		public bool StartScan()
		{ return BCStartScan();}

		public bool StopScan()
		{ return BCStopScan();}

		/// <summary>
		/// Destroys the message window, so this reader gets no more notifications.
		/// </summary>
		public void Dispose()
		{ barcodeMsgWnd.Dispose();}

		/// <summary>
		/// Raised from ScanDone on the thread that processes the message window's messages.
		/// </summary>
		public delegate void BCRNotifyEventHandler(object sender,NotifyEventArgs e);
		public event BCRNotifyEventHandler NotifyEventHandler;

		/// <summary>
		/// Internal, so only code in this assembly, such as the message window, can hold this
		/// callback type.
		/// </summary>
		internal delegate void ScanDoneCallback();
		/// <summary>
		/// With no subscriber nothing is read from the library and no event args are built.
		/// </summary>
		private void ScanDone()
		 {  // Give the program a chance to retrieve any event parameters
			if (NotifyEventHandler != null)
			{  NotifyEventArgs eventargs = new NotifyEventArgs();
			   if (eventargs.NotifyEvent == NotifyEventType.RECEIVE_BARCODE)
				eventargs.GetBarcodeData();

			   NotifyEventHandler(this,eventargs);
			   // Forces a full garbage collection after every handler call, so each notification
			   // also pays for a collection.
			   GC.Collect();
			}
		}

	}  // end of BarcodeReader

	/// <summary>
	/// BarcodeData stays empty unless ScanDone saw RECEIVE_BARCODE and filled it through
	/// GetBarcodeData.
	/// </summary>
	public class NotifyEventArgs:EventArgs
	{
		[DllImport("SYSCTL.DLL", SetLastError = true)]
		private static extern bool BCGetLastBarcode(char[] BarcodeData);
		[DllImport("SYSCTL.DLL", SetLastError = true)]
		private static extern bool BCGetLastNotifyEvent(out int NotifyEvent);
		private const int MAX_BARCODE = 1024;
		private string m_BarcodeData = "";

		public string BarcodeData
		{ get {
				return m_BarcodeData;  }
		}

		/// <summary>
		/// Each read asks the library for its last event, so two reads can differ; the int is cast,
		/// for example 0xBC03 becomes RECEIVE_BARCODE.
		/// </summary>
		public NotifyEventType NotifyEvent
		{ get {
				int NotifyEvent;
				BCGetLastNotifyEvent(out NotifyEvent);
				return (NotifyEventType)NotifyEvent;  }
		}

		/// <summary>
		/// Uses a 1024-char buffer; a failed read leaves BarcodeData empty instead of keeping an
		/// older value.
		/// </summary>
		internal void GetBarcodeData()
		{
		  char[] pBarcodeData = new char[MAX_BARCODE];
		  if(BCGetLastBarcode(pBarcodeData))
		  {	int i = 0;
			while (0 != pBarcodeData[i]  &&  i < MAX_BARCODE)
				i++;

			m_BarcodeData = new string(pBarcodeData, 0, i);
		  }
		  else
			m_BarcodeData = "";

		}
	}  // end of NotifyEventArgs

	/// <summary>
	/// A .NET Compact Framework MessageWindow whose WndProc turns one message number into a call to
	/// the reader's ScanDone.
	/// </summary>
	internal sealed class BarcodeMessageWindow : Microsoft.WindowsCE.Forms.MessageWindow
	{
		internal const int WM_APP = 0x8000;
		/// <summary>
		/// Works out to 0x8000 + 0xB4 = 0x80B4.
		/// </summary>
		internal const int WM_BCR_NOTIFY = WM_APP + 0xB4;

		private BarcodeReader.ScanDoneCallback callback;
		public BarcodeMessageWindow(BarcodeReader.ScanDoneCallback callback)
		 {  this.callback = callback;  }

		/// <summary>
		/// The callback, and with it every subscriber, runs synchronously inside message
		/// processing; afterwards every message, this one included, still goes to the base WndProc.
		/// </summary>
		protected override void WndProc(ref Microsoft.WindowsCE.Forms.Message m)
		{
			if (m.Msg == WM_BCR_NOTIFY)
				callback();

			base.WndProc(ref m);
		}
	};  // end of BarcodeMessageWindow

	/// <summary>
	/// Screen brightness, backlight timeout and keypad backlight mode, each read or written
	/// directly through the library.
	/// </summary>
	public class BacklightControl
	{
		[DllImport("SYSCTL.DLL", SetLastError = true)]
		private static extern bool SysGetScreenBrightness(out byte Value);
		[DllImport("SYSCTL.DLL", SetLastError = true)]
		private static extern bool SysSetScreenBrightness(byte Value);
		[DllImport("SYSCTL.DLL", SetLastError = true)]
		private static extern bool SysGetBrightnessTimer(out uint TimeCount);
		[DllImport("SYSCTL.DLL", SetLastError = true)]
		private static extern bool SysSetBrightnessTimer(uint TimeCount);
		[DllImport("SYSCTL.DLL", SetLastError = true)]
		private static extern bool SysGetKeypadBacklight(out byte Mode);
		[DllImport("SYSCTL.DLL", SetLastError = true)]
		private static extern bool SysSetKeypadBacklight(byte Mode);

		/// <summary>
		/// The setter accepts only 1 to 99: 50 is sent as byte 50, while 0, 100 and negative values
		/// are dropped without error.
		/// </summary>
		public int Value
		{get {
				byte brightness;
				SysGetScreenBrightness(out brightness);
				return brightness;  }

			 set {
				if (value > 0 && value < 100)
					SysSetScreenBrightness((byte)value);  }
		}

		/// <summary>
		/// The value is a count of seconds, for example TIMER_1_MIN is 0x3C = 60; a count outside
		/// the enum comes back as a bare number.
		/// </summary>
		public BKLTimer Timer
		{get {
				uint time;
				SysGetBrightnessTimer(out time);
				return (BKLTimer)time;  }

			 set {
				SysSetBrightnessTimer((uint)value);  }
		}

		public BKLMode KeypadBKLMode
		{get {
				byte mode;
				SysGetKeypadBacklight(out mode);
				return (BKLMode)mode;  }

			 set {
				SysSetKeypadBacklight((byte)value);  }
		}
	}  // end of BacklightControl

	/// <summary>
	/// Power schemes, battery and AC status, input panel, vibrator and a few system actions.
	/// </summary>
	public class SystemControl
	{
		[DllImport("SYSCTL.DLL", SetLastError = true)]
		private static extern bool SysGetACPowerScheme(out uint UserIdleTime, out uint SystemIdleTime, out uint SuspendTime);
		[DllImport("SYSCTL.DLL", SetLastError = true)]
		private static extern bool SysSetACPowerScheme(uint UserIdleTime, uint SystemIdleTime, uint SuspendTime);
		[DllImport("SYSCTL.DLL", SetLastError = true)]
		private static extern bool SysGetBatteryPowerScheme(out uint UserIdleTime, out uint SystemIdleTime, out uint		SuspendTime);
		[DllImport("SYSCTL.DLL", SetLastError = true)]
		private static extern bool SysSetBatteryPowerScheme(uint UserIdleTime, uint SystemIdleTime, uint SuspendTime);
		[DllImport("SYSCTL.DLL", SetLastError = true)]
		private static extern void SysWarmReset();
		[DllImport("SYSCTL.DLL", SetLastError = true)]
		private static extern bool SysGetACLineState(out bool ACState);
		[DllImport("SYSCTL.DLL", SetLastError = true)]
		private static extern bool SysGetMainBatteryState(out byte PowerLevel, out bool ChargeState);
		[DllImport("SYSCTL.DLL", SetLastError = true)]
		private static extern bool SysGetBackupBatteryState(out byte PowerLevel, out bool ChargeState);
		[DllImport("SYSCTL.DLL", SetLastError = true)]
		private static extern bool SysGetSIPState(out bool SIPState);
		[DllImport("SYSCTL.DLL", SetLastError = true)]
		private static extern bool SysSetSIPState(bool SIPState);
		[DllImport("SYSCTL.DLL", SetLastError = true)]
		private static extern bool SysStylusCalibration();
		[DllImport("SYSCTL.DLL", SetLastError = true)]
		private static extern bool SysLaunchCPLProgram(byte LaunchProgram);
		[DllImport("SYSCTL.DLL", SetLastError = true)]
		private static extern bool SysStartActiveSync();
		[DllImport("SYSCTL.DLL", SetLastError = true)]
		private static extern bool SysGetVibratorState(out byte state);
		[DllImport("SYSCTL.DLL", SetLastError = true)]
		private static extern bool SysSetVibratorState(byte state);
		[DllImport("SYSCTL.DLL", SetLastError = true)]
		private static extern bool SysTriggerVibration();
 
		/// <summary>
		/// Scratch storage shared by every power-scheme and battery property; the values only hold
		/// right after the native call that fills them.
		/// </summary>
		private uint userIdleTime;
		private uint systemIdleTime;
		private uint suspendTime;
		private byte powerLevel;
		private bool chargeState; 
		private const int MAX_PATH = 260;
		
		/// <summary>
		/// Scheme values are seconds, for example SCHEME_1_MIN is 0x3C = 60; each setter first
		/// rereads all three AC times so the two it leaves alone are written back unchanged.
		/// </summary>
		public ACPowerScheme AC_UserIdleTime
		{get {
				SysGetACPowerScheme(out userIdleTime, out systemIdleTime, out suspendTime);
				return (ACPowerScheme)userIdleTime;  }

			 set {
				SysGetACPowerScheme(out userIdleTime, out systemIdleTime, out suspendTime);
				SysSetACPowerScheme((uint)value, systemIdleTime, suspendTime);  }
		}

		/// <summary>
		/// Setting SCHEME_5_MIN sends the current user idle time, 300, and the current suspend
		/// time.
		/// </summary>
		public ACPowerScheme AC_SystemIdleTime
		{ get {
				SysGetACPowerScheme(out userIdleTime, out systemIdleTime, out suspendTime);
				return (ACPowerScheme)systemIdleTime;  }

			  set {
				SysGetACPowerScheme(out userIdleTime, out systemIdleTime, out suspendTime);
				SysSetACPowerScheme(userIdleTime, (uint)value, suspendTime);  }
		}

		public ACPowerScheme AC_SuspendTime
		{ get {
				SysGetACPowerScheme(out userIdleTime, out systemIdleTime, out suspendTime);
				return (ACPowerScheme)suspendTime;  }

			  set {
				SysGetACPowerScheme(out userIdleTime, out systemIdleTime, out suspendTime);
				SysSetACPowerScheme(userIdleTime, systemIdleTime,(uint)value);  }
		}

		/// <summary>
		/// Same read-then-write pattern as the AC properties, against the battery scheme, so one
		/// setter changes one of the three times.
		/// </summary>
		public BatteryPowerScheme Battery_UserIdleTime
		{ get {
				SysGetBatteryPowerScheme(out userIdleTime, out systemIdleTime, out suspendTime);
				return (BatteryPowerScheme)userIdleTime;  }

			  set {
				SysGetBatteryPowerScheme(out userIdleTime, out systemIdleTime, out suspendTime);
				SysSetBatteryPowerScheme((uint)value, systemIdleTime, suspendTime);  }
		}

		public BatteryPowerScheme Battery_SystemIdleTime
		{get {
				SysGetBatteryPowerScheme(out userIdleTime, out systemIdleTime, out suspendTime);
				return (BatteryPowerScheme)systemIdleTime;  }

			 set {
				SysGetBatteryPowerScheme(out userIdleTime, out systemIdleTime, out suspendTime);
				SysSetBatteryPowerScheme(userIdleTime, (uint)value, suspendTime);  }
		}

		public BatteryPowerScheme Battery_SuspendTime
		{ get {
				SysGetBatteryPowerScheme(out userIdleTime, out systemIdleTime, out suspendTime);
				return (BatteryPowerScheme)suspendTime;  }

			  set {
				SysGetBatteryPowerScheme(out userIdleTime, out systemIdleTime, out suspendTime);
				SysSetBatteryPowerScheme(userIdleTime, systemIdleTime, (uint)value);  }
		}

		public bool ACLineState
		{ get {
				bool status;
				SysGetACLineState(out status);
				return status;  }
		}

		/// <summary>
		/// Level and charge state come from one call, but each property makes its own call, so
		/// reading both can mix two readings.
		/// </summary>
		public BatteryPowerLevel MainBatteryPowerLevel
		{get {
				SysGetMainBatteryState(out powerLevel, out chargeState);
				return (BatteryPowerLevel)powerLevel;  }
		}

		public bool MainBatteryChargeState
		{get {
				SysGetMainBatteryState(out powerLevel, out chargeState);
				return chargeState;  }
		}

		/// <summary>
		/// Same pattern for the backup battery; UNKNOW (0xFF) and values outside the enum are cast
		/// through unchanged.
		/// </summary>
		public BatteryPowerLevel BackupBatteryPowerLevel
		{get {
				SysGetBackupBatteryState(out powerLevel, out chargeState);
				return (BatteryPowerLevel)powerLevel;  }
		}

		public bool BackupBatteryChargeState
		{get {
				SysGetBackupBatteryState(out powerLevel, out chargeState);
				return chargeState;  }
		}

		/// <summary>
		/// The input panel state travels as a Win32 BOOL both ways; the library's results are not
		/// passed on.
		/// </summary>
		public bool SIPState
		{ get {
				bool status;
				SysGetSIPState(out status);
				return status;  }

			  set {
				SysSetSIPState(value);  }
		}

		public VibratorState Vibrator
		{ get {
				byte state;
				SysGetVibratorState(out state);
				return (VibratorState)state;  }
		
			  set {
				SysSetVibratorState((byte)value);  }		
		}

		/// <summary>
		/// The native call returns nothing, so this method has no result to report.
		/// </summary>
		public void WarmReset()
		{ SysWarmReset();}

		public bool StylusCalibration()
		{ return SysStylusCalibration();}

		/// <summary>
		/// The enum is sent as one byte, for example Bluetooth as 0x0F.
		/// </summary>
		public bool LaunchCPLProgram(CPLProgram Program)
		{ return SysLaunchCPLProgram((byte)Program);}

		public bool StartActiveSync()
		{ return SysStartActiveSync();}

		/// <summary>
		/// Returns the library's success flag; the vibration pattern comes from the device's
		/// vibrator setting, read and written through Vibrator.
		/// </summary>
		public bool TriggerVibration()
		{ return SysTriggerVibration();}	
	}// end of SystemControl
}
