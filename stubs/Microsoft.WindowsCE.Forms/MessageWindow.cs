// Stand-in for the .NET Compact Framework's Microsoft.WindowsCE.Forms (MessageWindow and Message),
// which exists only on Windows CE. Setting Text registers the window under that name with the
// native SYSCTL.DLL stand-in (stubs/SYSCTL), which delivers the messages it posts to WndProc until
// Dispose destroys the window.
using System.Runtime.InteropServices;

namespace Microsoft.WindowsCE.Forms
{
	/// <summary>
	/// A window message; only its number is carried.
	/// </summary>
	public struct Message
	{
		public int Msg { get; set; }
	}

	/// <summary>
	/// A hidden window that receives the messages posted to its name.
	/// </summary>
	public class MessageWindow
	{
		private delegate void MessageCallback(int Msg);
		[DllImport("SYSCTL", CharSet = CharSet.Unicode)]
		private static extern void StubRegisterWindow(string Name, MessageCallback Callback);
		[DllImport("SYSCTL")]
		private static extern void StubDestroyWindow(MessageCallback Callback);

		/// <summary>
		/// Kept here so the callback lives as long as the window.
		/// </summary>
		private MessageCallback callback;

		public MessageWindow()
		{
			callback = new MessageCallback(Receive);
		}

		/// <summary>
		/// The window's name; of the live windows with the same name, the newest gets the messages.
		/// </summary>
		public string Text
		{ set {
				StubRegisterWindow(value, callback);  }
		}

		public void Dispose()
		{
			StubDestroyWindow(callback);
		}

		private void Receive(int Msg)
		{
			Message m = new Message();
			m.Msg = Msg;
			WndProc(ref m);
		}

		protected virtual void WndProc(ref Message m)
		{
		}
	}
}
