/*
 * A Windows Forms sample that drives a SYSCTL.BarcodeReader. Form1_Load creates the reader,
 * subscribes to its notification event and copies its power, terminal character, vibrator and
 * buzzer settings into the controls. After that, each control's change handler writes its value
 * back to the reader, and the scan and prefix/suffix buttons call the reader directly. Reader
 * notifications come back through BCR_NotifyEventHandler, which fills two read-only text boxes.
 * Dispose detaches that handler and disposes the reader along with the designer components.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SYSCTL;

namespace BarcodeReader_Sample
{
	/// <summary>
	/// Summary description for Form1.
	/// </summary>
	public class Form1 : System.Windows.Forms.Form
	{
		/// <summary>
		/// Null until Form1_Load runs, because the constructor only builds the controls; Dispose
		/// checks for null for that reason.
		/// </summary>
		private SYSCTL.BarcodeReader BCR;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.TextBox textBox_BarcodeData;
		private System.Windows.Forms.TextBox textBox_NotifyEvent;
		private System.Windows.Forms.CheckBox checkBox_EnablePower;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Button button_StartScan;
		private System.Windows.Forms.Button button_StopScan;
		private System.Windows.Forms.TextBox textBox_Prefix;
		private System.Windows.Forms.Button button_SetPrefix;
		private System.Windows.Forms.Button button_SetSuffix;
		private System.Windows.Forms.TextBox textBox_Suffix;
		private System.Windows.Forms.Button button_GetPrefix;
		private System.Windows.Forms.Button button_GetSuffix;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.TabPage tabPage1;
		private System.Windows.Forms.TabPage tabPage2;
		private System.Windows.Forms.ComboBox comboBox_TerminalChar;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.ComboBox comboBox_VibratorState;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.CheckBox checkBox_EnableBuzzer;
		
		public Form1()
		{
			InitializeComponent();
		}

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		static void Main()
		{
			Application.Run(new Form1());
		}

		private void Form1_Load(object sender, System.EventArgs e)
		{
			int index;

			// Created before any control value is assigned, because those assignments can raise
			// change handlers that dereference BCR.
			BCR = new SYSCTL.BarcodeReader();
			BCR.NotifyEventHandler += new SYSCTL.BarcodeReader.BCRNotifyEventHandler(BCR_NotifyEventHandler);

			//Power
			checkBox_EnablePower.Checked = BCR.EnablePower;

			//TermianlChar
			// The indices here must match the item order added to comboBox_TerminalChar in
			// InitializeComponent (ENTER, SPACE, TAB, NONE) and the reverse mapping in
			// comboBox_TerminalChar_SelectedIndexChanged.
			switch(BCR.TerminalChar)
			{
				case TermCharType.ENTER:
					index = 0;
					break;
				case TermCharType.SPACE:
					index = 1;
					break;
				case TermCharType.TAB:
					index = 2;
					break;
				case TermCharType.NONE:
					index = 3;
					break;
				default:
					index = -1;
					break;
			}
			// Assigning SelectedIndex raises SelectedIndexChanged, which maps the index back and
			// writes the same setting to the reader. For example, TAB gives 2, and the handler
			// turns 2 back into TAB. An index of -1 leaves nothing selected.
			comboBox_TerminalChar.SelectedIndex = index;

			//Vibrator
			// The indices must match the item order of comboBox_VibratorState (Disable, Short, Two
			// Short, Long) and its handler's reverse mapping.
			switch(BCR.Vibrator)
			{
				case VibratorState.Disable:
					 index = 0;
					break;
				case VibratorState.Short:
					index = 1;
					break;
				case VibratorState.Two_Short:
					index = 2;
					break;
				case VibratorState.Long:
					index = 3;
					break;
			}
			comboBox_VibratorState.SelectedIndex = index;

			//Buzzer
			checkBox_EnableBuzzer.Checked = BCR.EnableBuzzer;
		}

		/// <summary>
		/// Shows every notification, but keeps barcode text only for RECEIVE_BARCODE, so a stale code
		/// never stays beside a later event.
		/// </summary>
		private void BCR_NotifyEventHandler(object sender, SYSCTL.NotifyEventArgs e){
			// Every notification type is shown here, not only barcode reads.
			textBox_NotifyEvent.Text = e.NotifyEvent.ToString();
			if(e.NotifyEvent == NotifyEventType.RECEIVE_BARCODE){
				textBox_BarcodeData.Text = e.BarcodeData;
			}
			else
			{
				// Cleared so the barcode box only ever holds data from the latest RECEIVE_BARCODE
				// notification.
				textBox_BarcodeData.Text = "";
			}
		}

		private void checkBox_EnablePower_CheckStateChanged(object sender, System.EventArgs e)
		{
			// Fires on every toggle, including the assignment in Form1_Load when the reader
			// reports a value different from the unchecked default.
			BCR.EnablePower = checkBox_EnablePower.Checked;
		}

		private void button_StartScan_Click(object sender, System.EventArgs e)
		{
			BCR.StartScan();
		}

		private void button_StopScan_Click(object sender, System.EventArgs e)
		{
			BCR.StopScan();
		}

		private void button_GetPrefix_Click(object sender, System.EventArgs e)
		{
			textBox_Prefix.Text = BCR.Prefix;
		}

		private void button_SetPrefix_Click(object sender, System.EventArgs e)
		{
			// The text is sent as typed. An empty box sends an empty string rather than leaving
			// the reader's prefix unchanged.
			BCR.Prefix = textBox_Prefix.Text;
		}

		private void button_GetSuffix_Click(object sender, System.EventArgs e)
		{
			textBox_Suffix.Text = BCR.Suffix;
		}

		private void button_SetSuffix_Click(object sender, System.EventArgs e)
		{
			BCR.Suffix = textBox_Suffix.Text;
		}
		
		private void comboBox_VibratorState_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			VibratorState vibrator;

			// Reverses the index mapping in Form1_Load. For example, 3 gives Long. Any other
			// index, such as -1 with nothing selected, falls to Disable.
			switch (comboBox_VibratorState.SelectedIndex)
			{
				case 0:
					vibrator = VibratorState.Disable;
					break;
				case 1:
					vibrator = VibratorState.Short;
					break;
				case 2:
					vibrator = VibratorState.Two_Short;
					break;
				case 3:
					vibrator = VibratorState.Long;
					break;
				default:
					vibrator = VibratorState.Disable;
					break;
			}

			BCR.Vibrator = vibrator;
		}

		private void comboBox_TerminalChar_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			TermCharType TermChar;

			// Reverses the index mapping in Form1_Load. With nothing selected (-1), the default
			// case writes ENTER to the reader.
			switch (comboBox_TerminalChar.SelectedIndex)
			{
				case 0:
					TermChar = TermCharType.ENTER;
					break;
				case 1:
					TermChar = TermCharType.SPACE;
					break;
				case 2:
					TermChar = TermCharType.TAB;
					break;
				case 3:
					TermChar = TermCharType.NONE;
					break;
				default:
					TermChar = TermCharType.ENTER;
					break;
			}

			BCR.TerminalChar = TermChar;
		}

		private void checkBox_EnableBuzzer_CheckStateChanged(object sender, System.EventArgs e)
		{
			BCR.EnableBuzzer = checkBox_EnableBuzzer.Checked;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
				if (BCR != null)
				{
					// Removing a newly created delegate works because delegate equality compares
					// the target and the method. The handler is detached before the reader is
					// disposed, so no notification reaches the form during teardown.
					BCR.NotifyEventHandler -= new SYSCTL.BarcodeReader.BCRNotifyEventHandler(BCR_NotifyEventHandler);
					BCR.Dispose();
				}
			}
			// Always called, even when disposing is false, so the base form releases its own
			// resources.
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.textBox_BarcodeData = new System.Windows.Forms.TextBox();
			this.textBox_NotifyEvent = new System.Windows.Forms.TextBox();
			this.checkBox_EnablePower = new System.Windows.Forms.CheckBox();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.button_StartScan = new System.Windows.Forms.Button();
			this.button_StopScan = new System.Windows.Forms.Button();
			this.textBox_Prefix = new System.Windows.Forms.TextBox();
			this.button_SetPrefix = new System.Windows.Forms.Button();
			this.button_SetSuffix = new System.Windows.Forms.Button();
			this.textBox_Suffix = new System.Windows.Forms.TextBox();
			this.button_GetPrefix = new System.Windows.Forms.Button();
			this.button_GetSuffix = new System.Windows.Forms.Button();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tabPage1 = new System.Windows.Forms.TabPage();
			this.tabPage2 = new System.Windows.Forms.TabPage();
			this.comboBox_TerminalChar = new System.Windows.Forms.ComboBox();
			this.label5 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.comboBox_VibratorState = new System.Windows.Forms.ComboBox();
			this.checkBox_EnableBuzzer = new System.Windows.Forms.CheckBox();
			this.tabControl1.SuspendLayout();
			this.tabPage1.SuspendLayout();
			this.tabPage2.SuspendLayout();
			this.SuspendLayout();
			//
			// textBox_BarcodeData
			//
			this.textBox_BarcodeData.Location = new System.Drawing.Point(102, 63);
			this.textBox_BarcodeData.Name = "textBox_BarcodeData";
			this.textBox_BarcodeData.ReadOnly = true;
			this.textBox_BarcodeData.Size = new System.Drawing.Size(125, 23);
			this.textBox_BarcodeData.TabIndex = 0;
			//
			// textBox_NotifyEvent
			//
			this.textBox_NotifyEvent.Location = new System.Drawing.Point(102, 34);
			this.textBox_NotifyEvent.Name = "textBox_NotifyEvent";
			this.textBox_NotifyEvent.ReadOnly = true;
			this.textBox_NotifyEvent.Size = new System.Drawing.Size(125, 23);
			this.textBox_NotifyEvent.TabIndex = 1;
			//
			// checkBox_EnablePower
			//
			this.checkBox_EnablePower.Location = new System.Drawing.Point(3, 12);
			this.checkBox_EnablePower.Name = "checkBox_EnablePower";
			this.checkBox_EnablePower.Size = new System.Drawing.Size(100, 20);
			this.checkBox_EnablePower.TabIndex = 2;
			this.checkBox_EnablePower.Text = "Enable Power";
			this.checkBox_EnablePower.CheckStateChanged += new System.EventHandler(this.checkBox_EnablePower_CheckStateChanged);
			//
			// label1
			//
			this.label1.Location = new System.Drawing.Point(7, 37);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(99, 20);
			this.label1.Text = "Notified Event :";
			//
			// label2
			//
			this.label2.Location = new System.Drawing.Point(7, 64);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(100, 20);
			this.label2.Text = "Barcode Data :";
			//
			// button_StartScan
			//
			this.button_StartScan.Location = new System.Drawing.Point(77, 92);
			this.button_StartScan.Name = "button_StartScan";
			this.button_StartScan.Size = new System.Drawing.Size(72, 25);
			this.button_StartScan.TabIndex = 5;
			this.button_StartScan.Text = "Start Scan";
			this.button_StartScan.Click += new System.EventHandler(this.button_StartScan_Click);
			//
			// button_StopScan
			//
			this.button_StopScan.Location = new System.Drawing.Point(155, 92);
			this.button_StopScan.Name = "button_StopScan";
			this.button_StopScan.Size = new System.Drawing.Size(72, 25);
			this.button_StopScan.TabIndex = 6;
			this.button_StopScan.Text = "Stop Scan";
			this.button_StopScan.Click += new System.EventHandler(this.button_StopScan_Click);
			//
			// textBox_Prefix
			//
			this.textBox_Prefix.Location = new System.Drawing.Point(55, 127);
			this.textBox_Prefix.Name = "textBox_Prefix";
			this.textBox_Prefix.Size = new System.Drawing.Size(172, 23);
			this.textBox_Prefix.TabIndex = 7;
			//
			// button_SetPrefix
			//
			this.button_SetPrefix.Location = new System.Drawing.Point(155, 154);
			this.button_SetPrefix.Name = "button_SetPrefix";
			this.button_SetPrefix.Size = new System.Drawing.Size(72, 20);
			this.button_SetPrefix.TabIndex = 8;
			this.button_SetPrefix.Text = "Set Prefix";
			this.button_SetPrefix.Click += new System.EventHandler(this.button_SetPrefix_Click);
			//
			// button_SetSuffix
			//
			this.button_SetSuffix.Location = new System.Drawing.Point(154, 216);
			this.button_SetSuffix.Name = "button_SetSuffix";
			this.button_SetSuffix.Size = new System.Drawing.Size(72, 20);
			this.button_SetSuffix.TabIndex = 10;
			this.button_SetSuffix.Text = "Set Suffix";
			this.button_SetSuffix.Click += new System.EventHandler(this.button_SetSuffix_Click);
			//
			// textBox_Suffix
			//
			this.textBox_Suffix.Location = new System.Drawing.Point(55, 189);
			this.textBox_Suffix.Name = "textBox_Suffix";
			this.textBox_Suffix.Size = new System.Drawing.Size(172, 23);
			this.textBox_Suffix.TabIndex = 9;
			//
			// button_GetPrefix
			//
			this.button_GetPrefix.Location = new System.Drawing.Point(77, 154);
			this.button_GetPrefix.Name = "button_GetPrefix";
			this.button_GetPrefix.Size = new System.Drawing.Size(72, 20);
			this.button_GetPrefix.TabIndex = 11;
			this.button_GetPrefix.Text = "Get Prefix";
			this.button_GetPrefix.Click += new System.EventHandler(this.button_GetPrefix_Click);
			//
			// button_GetSuffix
			//
			this.button_GetSuffix.Location = new System.Drawing.Point(76, 216);
			this.button_GetSuffix.Name = "button_GetSuffix";
			this.button_GetSuffix.Size = new System.Drawing.Size(72, 20);
			this.button_GetSuffix.TabIndex = 12;
			this.button_GetSuffix.Text = "Get Suffix";
			this.button_GetSuffix.Click += new System.EventHandler(this.button_GetSuffix_Click);
			//
			// label3
			//
			this.label3.Location = new System.Drawing.Point(7, 128);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(100, 20);
			this.label3.Text = "Prefix :";
			//
			// label4
			//
			this.label4.Location = new System.Drawing.Point(7, 191);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(100, 20);
			this.label4.Text = "Suffix :";
			//
			// tabControl1
			//
			this.tabControl1.Controls.Add(this.tabPage1);
			this.tabControl1.Controls.Add(this.tabPage2);
			this.tabControl1.Location = new System.Drawing.Point(0, 0);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(238, 295);
			this.tabControl1.TabIndex = 13;
			//
			// tabPage1
			//
			this.tabPage1.Controls.Add(this.textBox_Suffix);
			this.tabPage1.Controls.Add(this.textBox_Prefix);
			this.tabPage1.Controls.Add(this.checkBox_EnablePower);
			this.tabPage1.Controls.Add(this.button_StopScan);
			this.tabPage1.Controls.Add(this.button_SetPrefix);
			this.tabPage1.Controls.Add(this.button_StartScan);
			this.tabPage1.Controls.Add(this.button_SetSuffix);
			this.tabPage1.Controls.Add(this.textBox_BarcodeData);
			this.tabPage1.Controls.Add(this.button_GetPrefix);
			this.tabPage1.Controls.Add(this.textBox_NotifyEvent);
			this.tabPage1.Controls.Add(this.button_GetSuffix);
			this.tabPage1.Controls.Add(this.label2);
			this.tabPage1.Controls.Add(this.label3);
			this.tabPage1.Controls.Add(this.label1);
			this.tabPage1.Controls.Add(this.label4);
			this.tabPage1.Location = new System.Drawing.Point(4, 25);
			this.tabPage1.Name = "tabPage1";
			this.tabPage1.Size = new System.Drawing.Size(230, 266);
			this.tabPage1.Text = "tabPage1";
			//
			// tabPage2
			//
			this.tabPage2.Controls.Add(this.checkBox_EnableBuzzer);
			this.tabPage2.Controls.Add(this.comboBox_VibratorState);
			this.tabPage2.Controls.Add(this.label6);
			this.tabPage2.Controls.Add(this.comboBox_TerminalChar);
			this.tabPage2.Controls.Add(this.label5);
			this.tabPage2.Location = new System.Drawing.Point(4, 25);
			this.tabPage2.Name = "tabPage2";
			this.tabPage2.Size = new System.Drawing.Size(230, 266);
			this.tabPage2.Text = "tabPage2";
			//
			// comboBox_TerminalChar
			//
			this.comboBox_TerminalChar.Items.Add("ENTER");
			this.comboBox_TerminalChar.Items.Add("SPACE");
			this.comboBox_TerminalChar.Items.Add("TAB");
			this.comboBox_TerminalChar.Items.Add("NONE");
			this.comboBox_TerminalChar.Location = new System.Drawing.Point(99, 38);
			this.comboBox_TerminalChar.Name = "comboBox_TerminalChar";
			this.comboBox_TerminalChar.Size = new System.Drawing.Size(100, 23);
			this.comboBox_TerminalChar.TabIndex = 1;
			this.comboBox_TerminalChar.SelectedIndexChanged += new System.EventHandler(this.comboBox_TerminalChar_SelectedIndexChanged);
			//
			// label5
			//
			this.label5.Location = new System.Drawing.Point(5, 41);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(100, 20);
			this.label5.Text = "Termianl Char";
			//
			// label6
			//
			this.label6.Location = new System.Drawing.Point(5, 15);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(100, 20);
			this.label6.Text = "Vibrator State ";
			//
			// comboBox_VibratorState
			//
			this.comboBox_VibratorState.Items.Add("Disable");
			this.comboBox_VibratorState.Items.Add("Short");
			this.comboBox_VibratorState.Items.Add("Two Short");
			this.comboBox_VibratorState.Items.Add("Long");
			this.comboBox_VibratorState.Location = new System.Drawing.Point(99, 12);
			this.comboBox_VibratorState.Name = "comboBox_VibratorState";
			this.comboBox_VibratorState.Size = new System.Drawing.Size(100, 23);
			this.comboBox_VibratorState.TabIndex = 4;
			this.comboBox_VibratorState.SelectedIndexChanged += new System.EventHandler(this.comboBox_VibratorState_SelectedIndexChanged);
			//
			// checkBox_EnableBuzzer
			//
			this.checkBox_EnableBuzzer.Location = new System.Drawing.Point(3, 69);
			this.checkBox_EnableBuzzer.Name = "checkBox_EnableBuzzer";
			this.checkBox_EnableBuzzer.Size = new System.Drawing.Size(100, 20);
			this.checkBox_EnableBuzzer.TabIndex = 5;
			this.checkBox_EnableBuzzer.Text = "Enable Buzzer";
			this.checkBox_EnableBuzzer.CheckStateChanged += new System.EventHandler(this.checkBox_EnableBuzzer_CheckStateChanged);
			//
			// Form1
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(238, 295);
			this.Controls.Add(this.tabControl1);
			this.Name = "Form1";
			this.Text = "Form1";
			this.Load += new System.EventHandler(this.Form1_Load);
			this.tabControl1.ResumeLayout(false);
			this.tabPage1.ResumeLayout(false);
			this.tabPage2.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
