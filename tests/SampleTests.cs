using System.Windows.Forms;
using BarcodeReader_Sample;
using SYSCTL;
using Xunit;

namespace SYSCTL.Tests
{
	/// <summary>
	/// The sample's jobs, through Form1's controls, with the native stand-in as the device.
	/// </summary>
	public class SampleTests
	{
		private static Form1 Show()
		{
			// The form is shown and not only built, because PerformClick raises Click only on a
			// button that can be selected.
			Form1 form = new Form1();
			form.Show();
			return form;
		}

		private static T Find<T>(Form form, string Name) where T : Control
		{
			// Nested containers are searched too; a wrong name makes [0] throw and a wrong type
			// makes the cast throw, so a renamed control fails the test at once.
			return (T)form.Controls.Find(Name, true)[0];
		}

		private static void Click(Form form, string Name)
		{
			Find<Button>(form, Name).PerformClick();
		}

		/// <summary>
		/// Ticks a check box as a click does: through its CheckState, which raises CheckStateChanged
		/// under Mono too.
		/// </summary>
		private static void Tick(Form form, string Name, bool Checked)
		{
			Find<CheckBox>(form, Name).CheckState = Checked ? CheckState.Checked : CheckState.Unchecked;
		}

		[Fact]
		public void OpeningShowsTheReadersSettings()
		{
			// The settings are given before Show, so they must reach the controls while the form
			// opens; 32 is the space character, shown as SPACE, and vibrator 2 is shown as Two
			// Short.
			LibraryTests.Given("BCR_POWER", "1");
			LibraryTests.Given("BCR_TERMINAL_CHAR", "32");
			LibraryTests.Given("BCR_VIBRATOR", "2");
			LibraryTests.Given("BCR_BUZZER", "1");
			using (Form1 form = Show())
			{
				Assert.True(Find<CheckBox>(form, "checkBox_EnablePower").Checked);
				Assert.Equal("SPACE", Find<ComboBox>(form, "comboBox_TerminalChar").Text);
				Assert.Equal("Two Short", Find<ComboBox>(form, "comboBox_VibratorState").Text);
				Assert.True(Find<CheckBox>(form, "checkBox_EnableBuzzer").Checked);
			}
		}

		[Fact]
		public void PowerCheckBoxSwitchesTheScanner()
		{
			LibraryTests.Given("BCR_POWER", "0");
			using (Form1 form = Show())
			{
				Tick(form, "checkBox_EnablePower", true);
				Assert.True(new SYSCTL.BarcodeReader().EnablePower);
			}
		}

		[Theory]
		[InlineData("Prefix")]
		[InlineData("Suffix")]
		public void SetAndGetThroughTheTextBox(string Which)
		{
			using (Form1 form = Show())
			{
				TextBox text = Find<TextBox>(form, "textBox_" + Which);
				// The text is stored with Set, cleared, and then refilled with Get, so only a
				// round trip through the reader can bring it back.
				text.Text = "#" + Which;
				Click(form, "button_Set" + Which);
				text.Text = "";
				Click(form, "button_Get" + Which);
				Assert.Equal("#" + Which, text.Text);
			}
		}

		[Fact]
		public void TerminalCharComboBoxSetsTheCharacter()
		{
			using (Form1 form = Show())
			{
				// Setting SelectedIndex raises the change event as a user's choice does; index 2
				// is TAB, stored as 9, the tab character's code.
				Find<ComboBox>(form, "comboBox_TerminalChar").SelectedIndex = 2;
				Assert.Equal(TermCharType.TAB, new SYSCTL.BarcodeReader().TerminalChar);
				Assert.Equal("9", System.Environment.GetEnvironmentVariable("SYSCTL_BCR_TERMINAL_CHAR"));
			}
		}

		[Fact]
		public void VibratorComboBoxSetsTheVibrator()
		{
			using (Form1 form = Show())
			{
				Find<ComboBox>(form, "comboBox_VibratorState").SelectedIndex = 3;
				Assert.Equal(VibratorState.Long, new SYSCTL.BarcodeReader().Vibrator);
			}
		}

		[Fact]
		public void BuzzerCheckBoxSwitchesTheBuzzer()
		{
			LibraryTests.Given("BCR_BUZZER", "0");
			using (Form1 form = Show())
			{
				Tick(form, "checkBox_EnableBuzzer", true);
				Assert.True(new SYSCTL.BarcodeReader().EnableBuzzer);
			}
		}

		[Fact]
		public void StartScanShowsEachBarcodeInTurn()
		{
			LibraryTests.Given("BCR_POWER", "1");
			LibraryTests.Given("BCR_PREFIX", "<");
			LibraryTests.Given("BCR_SUFFIX", ">");
			// Each StartScan takes the next barcode from this semicolon-separated list, and the
			// prefix and suffix given above wrap it as <111>.
			LibraryTests.Given("BARCODES", "111;222");
			using (SYSCTL.BarcodeReader reader = new SYSCTL.BarcodeReader())
			{
				string seen = "";
				reader.NotifyEventHandler += delegate(object sender, NotifyEventArgs e)
				{
					seen += e.NotifyEvent + " ";
				};
				using (Form1 form = Show())
				{
					Click(form, "button_StartScan");
					Assert.Equal("RECEIVE_BARCODE", Find<TextBox>(form, "textBox_NotifyEvent").Text);
					Assert.Equal("<111>", Find<TextBox>(form, "textBox_BarcodeData").Text);
					Click(form, "button_StartScan");
					Assert.Equal("<222>", Find<TextBox>(form, "textBox_BarcodeData").Text);
				}
				// The closed form's reader is released, so the reader opened before it is told again.
				reader.StartScan();
				// The form's reader was the newest under the shared window name, so both clicks
				// went to it and this handler hears only the last StartScan, which finds the list
				// used up.
				Assert.Equal("START_SCAN SCAN_FAILED ", seen);
			}
		}

		[Fact]
		public void StopScanShowsStopAndClearsTheBarcode()
		{
			LibraryTests.Given("BCR_POWER", "1");
			LibraryTests.Given("BARCODES", "333");
			using (Form1 form = Show())
			{
				Click(form, "button_StartScan");
				Click(form, "button_StopScan");
				Assert.Equal("STOP_SCAN", Find<TextBox>(form, "textBox_NotifyEvent").Text);
				Assert.Equal("", Find<TextBox>(form, "textBox_BarcodeData").Text);
			}
		}

		[Fact]
		public void ScanningWithNothingLeftOrPowerOff()
		{
			LibraryTests.Given("BCR_POWER", "1");
			LibraryTests.Given("BARCODES", "444");
			using (Form1 form = Show())
			{
				Click(form, "button_StartScan");
				// The second click finds 444 already used, so the scan fails and the barcode box
				// is emptied.
				Click(form, "button_StartScan");
				Assert.Equal("SCAN_FAILED", Find<TextBox>(form, "textBox_NotifyEvent").Text);
				Assert.Equal("", Find<TextBox>(form, "textBox_BarcodeData").Text);

				LibraryTests.Given("BARCODES", "555");
				// With the power off the scan fails without taking a barcode, so 555 is still in
				// the list afterwards.
				Tick(form, "checkBox_EnablePower", false);
				Click(form, "button_StartScan");
				Assert.Equal("SCAN_FAILED", Find<TextBox>(form, "textBox_NotifyEvent").Text);
				Assert.Equal("555", System.Environment.GetEnvironmentVariable("SYSCTL_BARCODES"));
			}
		}
	}
}
