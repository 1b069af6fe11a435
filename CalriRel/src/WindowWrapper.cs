using System;
using System.Windows.Forms;

namespace CalriRel
{
	/// <summary>
	/// A window handle (an Outlook window found by its caption) given as the owner of a dialog.
	/// </summary>
	public class WindowWrapper : IWin32Window
	{
		IntPtr hwnd;

		public WindowWrapper(IntPtr handle)
		{
			hwnd = handle;
		}

		public IntPtr Handle
		{
			get { return hwnd; }
		}
	}
}
