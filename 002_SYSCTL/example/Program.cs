using System;
using SYSCTL;

namespace SYSCTL_Example
{
	/// <summary>
	/// What a caller of the SYSCTL library writes: device details, the WLAN address and its power.
	/// </summary>
	class Program
	{
		static void Main()
		{
			DeviceInfo info = new DeviceInfo();
			WLANControl wlan = new WLANControl();

			Console.WriteLine("Model name: " + info.ModelName);
			Console.WriteLine("Serial number: " + info.SerialNumber);
			Console.WriteLine("WLAN address: " + wlan.PHYAddress);

			wlan.EnablePower = true;
			Console.WriteLine("WLAN power on: " + wlan.EnablePower);
		}
	}
}
