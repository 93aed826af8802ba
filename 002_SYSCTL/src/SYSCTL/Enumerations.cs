namespace SYSCTL
{
	/// <summary>
	/// Values are sent to the device as a byte.
	/// </summary>
	public enum KBDInputMode:uint
	{
		NUMERAL_MODE				= 0x00,
		CAPITAL_CHAR_MODE			= 0x01,
		LOWERCASE_CHAR_MODE		= 0x02,
		FUNCTION_MODE				= 0x03
	}

	/// <summary>
	/// These match the standard Windows virtual-key codes VK_F1 to VK_F4.
	/// </summary>
	public enum FnVKCode : uint
	{
		F1_Key	= 0x70,
		F2_Key	= 0x71,
		F3_Key	= 0x72,
		F4_Key	= 0x73
	}

	/// <summary>
	/// These match the standard Windows virtual-key codes of a few keys a handheld keypad has.
	/// </summary>
	public enum VKCode : uint
	{
		BACK_Key	= 0x08,
		TAB_Key		= 0x09,
		ENTER_Key	= 0x0D,
		ESCAPE_Key	= 0x1B,
		SPACE_Key	= 0x20,
		UP_Key		= 0x26,
		DOWN_Key	= 0x28
	}

	public enum BootMode:uint
	{
		COLD_BOOT_INIT				= 0x00,
		WARM_BOOT_INIT				= 0x01,
		SLEEP_RESUME_INIT			= 0x02
	}

	/// <summary>
	/// Codes must match those reported by the native scanner; 0xBC03 is the only one that triggers
	/// a barcode read.
	/// </summary>
	public enum NotifyEventType:uint 
	{
		NO_EVENT						= 0xBC00,
		
		START_SCAN					= 0xBC01,
		STOP_SCAN					= 0xBC02,
		RECEIVE_BARCODE				= 0xBC03,
		SCAN_FAILED					= 0xBC04
	}

	/// <summary>
	/// Values are sent to the device as a byte, in the order of the sample's vibrator combo box.
	/// </summary>
	public enum VibratorState:uint
	{
		Disable					= 0x00,
		Short					= 0x01,
		Two_Short				= 0x02,
		Long					= 0x03
	}

	/// <summary>
	/// The byte sent to the device is the terminating character itself; NONE sends 0.
	/// </summary>
	public enum TermCharType:uint
	{
		ENTER					= 0x0D,
		SPACE					= 0x20,
		TAB						= 0x09,
		NONE					= 0x00
	}

	/// <summary>
	/// Where a read barcode is delivered, sent to the device as a byte: typed as key strokes into
	/// the focused control, or only kept for the program to fetch after the notify message.
	/// </summary>
	public enum OutputModeType:uint
	{
		KEYBOARD				= 0x00,
		MESSAGE					= 0x01
	}

	public enum BKLMode:uint
	{
		OFF							= 0x00,
		ENABLE_TIMER				= 0x01,
		ALWAYS_ON					= 0x02
	}

	/// <summary>
	/// Values are seconds, for example 0xB4 = 180 s = 3 min and 0x384 = 900 s = 15 min.
	/// </summary>
	public enum BKLTimer:uint
	{
		TIMER_15_SEC				= 0x0F,
		TIMER_30_SEC				= 0x1E,
		TIMER_45_SEC				= 0x2D,
		TIMER_1_MIN					= 0x3C,
		TIMER_3_MIN					= 0xB4,
		TIMER_5_MIN					= 0x12C,
		TIMER_10_MIN				= 0x258,
		TIMER_15_MIN				= 0x384
	}

	/// <summary>
	/// Values are seconds, for example 0x708 = 1800 s = 30 min; 0 means never.
	/// </summary>
	public enum ACPowerScheme:uint
	{
		SCHEME_1_MIN			= 0x3C,
		SCHEME_2_MIN			= 0x78,
		SCHEME_5_MIN			= 0x12C,
		SCHEME_10_MIN			= 0x258,
		SCHEME_15_MIN			= 0x384,
		SHCEME_30_MIN			= 0x708,
		SCHEME_NEVER			= 0x00
	}

	/// <summary>
	/// Same seconds encoding as the AC schemes, with 3 and 4 minute steps added (0xB4 = 180, 0xF0 =
	/// 240).
	/// </summary>
	public enum BatteryPowerScheme:uint
	{
		SCHEME_1_MIN			= 0x3C,
		SCHEME_2_MIN			= 0x78,
		SCHEME_3_MIN			= 0xB4,
		SCHEME_4_MIN			= 0xF0,
		SCHEME_5_MIN			= 0x12C,
		SCHEME_10_MIN			= 0x258,
		SCHEME_15_MIN			= 0x384,
		SCHEME_30_MIN			= 0x708,
		SCHEME_NEVER			= 0x00
	}

	/// <summary>
	/// Levels are distinct bits; 0xFF stands for an unknown level.
	/// </summary>
	public enum BatteryPowerLevel:uint
	{
		HIGH					= 0x01,
		LOW						= 0x02,
		CRITICAL				= 0x04,
		UNKNOW					= 0xFF
	}

	/// <summary>
	/// Index of the control-panel applet to open, sent to the device as a byte.
	/// </summary>
	public enum CPLProgram:uint
	{
		PC_Connection		= 0x00,
		Dialing				= 0x01,
		Keyboard			= 0x02,
		Password			= 0x03,
		Owner				= 0x04,
		Power				= 0x05,
		System				= 0x06,
		Display				= 0x07,
		Mouse				= 0x08,
		Stylus				= 0x09,
		Volume_Sounds		= 0x0A,
		InputPanel			= 0x0B,
		Remove_Programs		= 0x0C,
		Date_Time			= 0x0D,
		Certificates		= 0x0E,
		Bluetooth			= 0x0F,
		Net_Connections		= 0x10
	}
}
