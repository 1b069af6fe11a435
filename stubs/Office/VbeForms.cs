// Stand-in for the Microsoft Forms object model of form regions (Microsoft.Vbe.Interop.Forms): the
// region's user form, its controls collection, which creates a control by ProgID, and the control's Move.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Microsoft.Vbe.Interop.Forms
{
	public enum fmScrollBars { fmScrollBarsNone = 0 }

	public interface Control
	{
		void Move(object Left, object Top);
	}

	public class UserForm
	{
		public UserForm()
		{
			Controls = new Controls();
		}

		public fmScrollBars ScrollBars { get; set; }
		public Controls Controls { get; private set; }
	}

	public class Controls
	{
		readonly List<Control> controls = new List<Control>();

		/// <summary>A new control of the ProgID; "Outlook.OlkTextBox" is the one known here.</summary>
		public Control Add(string bstrProgID, object Name, object Visible)
		{
			if (bstrProgID != "Outlook.OlkTextBox")
				throw new COMException("Unknown control: " + bstrProgID);
			Control control = new Microsoft.Office.Interop.Outlook.OlkTextBox();
			controls.Add(control);
			return control;
		}
	}
}
