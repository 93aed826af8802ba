using System;
using SYSCTL;
using Xunit;

namespace SYSCTL.Tests
{
	/// <summary>
	/// The library's jobs, through its classes, with the native stand-in as the device.
	/// </summary>
	public class LibraryTests
	{
		/// <summary>
		/// Gives the stand-in device a value, or takes it away with null.
		/// </summary>
		internal static void Given(string Name, string Value)
		{
			Environment.SetEnvironmentVariable("SYSCTL_" + Name, Value);
		}

		[Fact]
		public void WLANPowerAndAddress()
		{
			WLANControl wlan = new WLANControl();
			Given("WLAN_ADDRESS", "00:11:22:33:44:55");
			wlan.EnablePower = true;
			Assert.True(wlan.EnablePower);
			wlan.EnablePower = false;
			Assert.False(wlan.EnablePower);
			// A stored power value of 2 must read as off, so EnablePower does not treat every
			// nonzero value as on; the Bluetooth test checks the same.
			Given("WLAN_POWER", "2");
			Assert.False(wlan.EnablePower);
			Assert.Equal("00:11:22:33:44:55", wlan.PHYAddress);
		}

		[Fact]
		public void BluetoothPowerAndAddress()
		{
			BluetoothControl bluetooth = new BluetoothControl();
			Given("BT_ADDRESS", "66:77:88:99:AA:BB");
			bluetooth.EnablePower = true;
			Assert.True(bluetooth.EnablePower);
			Given("BT_POWER", "2");
			Assert.False(bluetooth.EnablePower);
			Assert.Equal("66:77:88:99:AA:BB", bluetooth.PHYAddress);
		}

		[Fact]
		public void DeviceInfoReadsEveryFact()
		{
			Given("MODEL_NAME", "Model-1");
			Given("FIRMWARE_VERSION", "2.0.1");
			Given("CONFIG_NUMBER", "C-7");
			Given("SERIAL_NUMBER", "SN0042");
			Given("LIBRARY_VERSION", "1.0.2");
			// ROM size is given in hex and RAM size in decimal, and both must parse: 0x4000000
			// gives 67108864 (64 MiB), and 134217728 is 128 MiB.
			Given("ROM_SIZE", "0x4000000");
			Given("RAM_SIZE", "134217728");
			DeviceInfo info = new DeviceInfo();
			Assert.Equal("Model-1", info.ModelName);
			Assert.Equal("2.0.1", info.FirmwareVersion);
			Assert.Equal("C-7", info.ConfigNumber);
			Assert.Equal("SN0042", info.SerialNumber);
			Assert.Equal("1.0.2", info.LibraryVersion);
			Assert.Equal(67108864u, info.ROMSize);
			Assert.Equal(134217728u, info.RAMSize);
		}

		[Fact]
		public void KeypadInputModeAndKeyLock()
		{
			KeypadControl keypad = new KeypadControl();
			keypad.InputMode = KBDInputMode.LOWERCASE_CHAR_MODE;
			Assert.Equal(KBDInputMode.LOWERCASE_CHAR_MODE, keypad.InputMode);

			bool locked = false;
			// Both calls return whether they worked, and the lock state comes back through the ref
			// argument, which starts false, so the first read has to change it.
			Assert.True(keypad.SetKeypadState(VKCode.ENTER_Key, true));
			Assert.True(keypad.GetKeypadState(VKCode.ENTER_Key, ref locked));
			Assert.True(locked);
			// Unlocking must turn locked from true back to false, which shows the ref value is
			// written on each read and not left from before.
			Assert.True(keypad.SetKeypadState(VKCode.ENTER_Key, false));
			Assert.True(keypad.GetKeypadState(VKCode.ENTER_Key, ref locked));
			Assert.False(locked);
		}

		[Fact]
		public void FunctionKeyPrograms()
		{
			FunctionKeyControl keys = new FunctionKeyControl();
			string file, parameters;
			// The file path and its parameters are stored separately for F2 and come back through
			// the two out arguments.
			Assert.True(keys.SetPrograms(FnVKCode.F2_Key, @"\Windows\cmd.exe", "-m"));
			Assert.True(keys.GetPrograms(FnVKCode.F2_Key, out file, out parameters));
			Assert.Equal(@"\Windows\cmd.exe", file);
			Assert.Equal("-m", parameters);
		}

		[Fact]
		public void BootPrograms()
		{
			Boot boot = new Boot();
			// Clearing first makes the count of 2 depend only on the two entries set here.
			Assert.True(boot.RemoveAllBootProgram(BootMode.WARM_BOOT_INIT));
			Assert.True(boot.SetBootProgram(BootMode.WARM_BOOT_INIT, 1, @"\Windows\first.exe"));
			Assert.True(boot.SetBootProgram(BootMode.WARM_BOOT_INIT, 2, @"\Windows\second.exe"));
			Assert.Equal(2, boot.GetNumberOfBootProgram(BootMode.WARM_BOOT_INIT));
			Assert.Equal(@"\Windows\second.exe", boot.GetBootProgram(BootMode.WARM_BOOT_INIT, 2));

			Assert.True(boot.RemoveAllBootProgram(BootMode.WARM_BOOT_INIT));
			Assert.Equal(0, boot.GetNumberOfBootProgram(BootMode.WARM_BOOT_INIT));
			// Once the entries are removed, reading a slot gives an empty string, not null.
			Assert.Equal("", boot.GetBootProgram(BootMode.WARM_BOOT_INIT, 1));
		}

		[Fact]
		public void BacklightSettings()
		{
			BacklightControl backlight = new BacklightControl();
			backlight.Value = 60;
			backlight.Timer = BKLTimer.TIMER_3_MIN;
			backlight.KeypadBKLMode = BKLMode.ALWAYS_ON;
			Assert.Equal(60, backlight.Value);
			Assert.Equal(BKLTimer.TIMER_3_MIN, backlight.Timer);
			Assert.Equal(BKLMode.ALWAYS_ON, backlight.KeypadBKLMode);
		}

		[Fact]
		public void PowerSchemes()
		{
			SystemControl system = new SystemControl();
			// Each of the six times gets a different value, so a mix-up between properties would
			// show in the asserts.
			system.AC_UserIdleTime = ACPowerScheme.SCHEME_2_MIN;
			system.AC_SystemIdleTime = ACPowerScheme.SCHEME_5_MIN;
			system.AC_SuspendTime = ACPowerScheme.SCHEME_NEVER;
			system.Battery_UserIdleTime = BatteryPowerScheme.SCHEME_1_MIN;
			system.Battery_SystemIdleTime = BatteryPowerScheme.SCHEME_3_MIN;
			system.Battery_SuspendTime = BatteryPowerScheme.SCHEME_4_MIN;
			Assert.Equal(ACPowerScheme.SCHEME_2_MIN, system.AC_UserIdleTime);
			Assert.Equal(ACPowerScheme.SCHEME_5_MIN, system.AC_SystemIdleTime);
			Assert.Equal(ACPowerScheme.SCHEME_NEVER, system.AC_SuspendTime);
			Assert.Equal(BatteryPowerScheme.SCHEME_1_MIN, system.Battery_UserIdleTime);
			Assert.Equal(BatteryPowerScheme.SCHEME_3_MIN, system.Battery_SystemIdleTime);
			Assert.Equal(BatteryPowerScheme.SCHEME_4_MIN, system.Battery_SuspendTime);
		}

		[Fact]
		public void SystemState()
		{
			Given("AC_LINE", "1");
			Given("MAIN_BATTERY_LEVEL", "1");
			Given("MAIN_BATTERY_CHARGING", "1");
			Given("BACKUP_BATTERY_LEVEL", "4");
			Given("BACKUP_BATTERY_CHARGING", "0");
			SystemControl system = new SystemControl();
			system.SIPState = true;
			system.Vibrator = VibratorState.Two_Short;
			Assert.True(system.ACLineState);
			Assert.Equal(BatteryPowerLevel.HIGH, system.MainBatteryPowerLevel);
			Assert.True(system.MainBatteryChargeState);
			Assert.Equal(BatteryPowerLevel.CRITICAL, system.BackupBatteryPowerLevel);
			Assert.False(system.BackupBatteryChargeState);
			Assert.True(system.SIPState);
			Assert.Equal(VibratorState.Two_Short, system.Vibrator);
		}

		[Fact]
		public void SystemActions()
		{
			SystemControl system = new SystemControl();
			// WarmReset returns nothing, so the test only requires that it does not throw; the
			// other actions must report success.
			system.WarmReset();
			Assert.True(system.StylusCalibration());
			Assert.True(system.LaunchCPLProgram(CPLProgram.Display));
			Assert.True(system.StartActiveSync());
			Assert.True(system.TriggerVibration());
		}

		[Fact]
		public void BarcodeReaderSettings()
		{
			BarcodeReader reader = new BarcodeReader();
			reader.EnablePower = true;
			reader.Vibrator = VibratorState.Short;
			reader.OutputMode = OutputModeType.MESSAGE;
			reader.TerminalChar = TermCharType.TAB;
			reader.Prefix = "[";
			reader.Suffix = "]";
			reader.EnableBuzzer = true;
			Assert.True(reader.EnablePower);
			Assert.Equal(VibratorState.Short, reader.Vibrator);
			Assert.Equal(OutputModeType.MESSAGE, reader.OutputMode);
			Assert.Equal(TermCharType.TAB, reader.TerminalChar);
			Assert.Equal("[", reader.Prefix);
			Assert.Equal("]", reader.Suffix);
			Assert.True(reader.EnableBuzzer);
			reader.EnableBuzzer = false;
			Assert.False(reader.EnableBuzzer);
		}

		[Fact]
		public void BarcodeReaderRaisesScanEvents()
		{
			BarcodeReader reader = new BarcodeReader();
			string seen = "";
			reader.NotifyEventHandler += delegate(object sender, NotifyEventArgs e)
			{
				// Each event is logged as name:data, so an event with no barcode leaves nothing
				// after the colon.
				seen += e.NotifyEvent + ":" + e.BarcodeData + " ";
			};
			reader.EnablePower = true;
			// Empty prefix and suffix keep the barcode bare, so the received data must equal the
			// given string exactly.
			reader.Prefix = "";
			reader.Suffix = "";
			Given("BARCODES", "4710088123456");
			Assert.True(reader.StartScan());
			Assert.True(reader.StopScan());
			// The expected order is START_SCAN from StartScan, then RECEIVE_BARCODE carrying the
			// given code, then STOP_SCAN from StopScan, all arrived by the time StopScan returns.
			Assert.Equal("START_SCAN: RECEIVE_BARCODE:4710088123456 STOP_SCAN: ", seen);
		}

		[Fact]
		public void FailedCallsReadEmptyOrZero()
		{
			Given("MODEL_NAME", null);
			Given("ROM_SIZE", null);
			Given("WLAN_ADDRESS", null);
			Given("FXKEY_115_FILE", null);
			Given("BOOT_0_9", null);
			DeviceInfo info = new DeviceInfo();
			Assert.Equal("", info.ModelName);
			Assert.Equal(0u, info.ROMSize);
			Assert.Equal(0u, info.RAMSize);
			Assert.Equal("", new WLANControl().PHYAddress);

			// Both outs start null, so the empty-string asserts show that GetPrograms writes them
			// even when it returns false.
			string file = null, parameters = null;
			Assert.False(new FunctionKeyControl().GetPrograms(FnVKCode.F4_Key, out file, out parameters));
			Assert.Equal("", file);
			Assert.Equal("", parameters);
			Assert.Equal("", new Boot().GetBootProgram(BootMode.COLD_BOOT_INIT, 9));
		}

		[Fact]
		public void BrightnessOutsideOneTo99IsNotApplied()
		{
			BacklightControl backlight = new BacklightControl();
			// 99 is stored first, and 0 and 100 lie outside 1 to 99, so both must leave it
			// unchanged and 99 reads back.
			backlight.Value = 99;
			backlight.Value = 0;
			backlight.Value = 100;
			Assert.Equal(99, backlight.Value);
		}

		[Fact]
		public void SettingOnePowerSchemeTimeKeepsTheOtherTwo()
		{
			SystemControl system = new SystemControl();
			system.AC_UserIdleTime = ACPowerScheme.SCHEME_1_MIN;
			system.AC_SystemIdleTime = ACPowerScheme.SCHEME_10_MIN;
			system.AC_SuspendTime = ACPowerScheme.SCHEME_15_MIN;
			// Changing the system idle time after all three are set must keep the user idle and
			// suspend times as they were.
			system.AC_SystemIdleTime = ACPowerScheme.SHCEME_30_MIN;
			Assert.Equal(ACPowerScheme.SCHEME_1_MIN, system.AC_UserIdleTime);
			Assert.Equal(ACPowerScheme.SHCEME_30_MIN, system.AC_SystemIdleTime);
			Assert.Equal(ACPowerScheme.SCHEME_15_MIN, system.AC_SuspendTime);
		}

		[Fact]
		public void LongTextReadsBackWhole()
		{
			BarcodeReader reader = new BarcodeReader();
			// Eight-character texts and a longer boot path check that reads are not cut short.
			reader.Prefix = "ABCDEFGH";
			Assert.Equal("ABCDEFGH", reader.Prefix);
			reader.Suffix = "12345678";
			Assert.Equal("12345678", reader.Suffix);
			Assert.True(new Boot().SetBootProgram(BootMode.SLEEP_RESUME_INIT, 3, @"\Windows\app.exe"));
			Assert.Equal(@"\Windows\app.exe", new Boot().GetBootProgram(BootMode.SLEEP_RESUME_INIT, 3));
		}
	}
}
