using System;
using System.Windows.Forms;

namespace SelvoTix {
	////////////////////////////////////////////////////////////////////////////////

	/// <summary>The browser of the program's displays and browser form: the Windows Forms one.</summary>
	public class EldeniaBrowser : WebBrowser {
	}
}
