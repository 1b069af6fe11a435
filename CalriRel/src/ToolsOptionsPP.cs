using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Outlook = Microsoft.Office.Interop.Outlook;
using SelvoTix;

namespace CalriRel
{
	/// <summary>
	/// The Velmerex page of Outlook's Tools > Options: whether the tip about booking from the ribbon
	/// shows when an appointment opens. Outlook reads the tab's title from Caption and calls Apply
	/// when the user confirms a changed page.
	/// </summary>
	[ComVisible(true)]
	public class ToolsOptionsPP : UserControl, Outlook.PropertyPage
	{
		readonly VelmerexOlkAddin addIn;
		readonly CheckBox chkTips;
		bool dirty = false;

		public ToolsOptionsPP(VelmerexOlkAddin addIn)
		{
			this.addIn = addIn;
			chkTips = new CheckBox();
			chkTips.Name = "chkTips";
			chkTips.Text = "Show the Velmerex tip when I open an appointment";
			chkTips.AutoSize = true;
			chkTips.Location = new Point(12, 12);
			chkTips.Checked = !Properties.Settings.Default.HideOutlookRibbonTips;
			chkTips.CheckedChanged += delegate { dirty = true; };
			Controls.Add(chkTips);
		}

		[DispId(-518)]
		public string Caption { get; set; }

		public bool Dirty
		{
			get { return dirty; }
		}

		public void Apply()
		{
			try
			{
				Properties.Settings.Default.HideOutlookRibbonTips = !chkTips.Checked;
				Properties.Settings.Default.Save();
				dirty = false;
			}
			catch (Exception e)
			{
				Logger.Default.Error("Exception in ToolsOptionsPP.Apply: " + e.Message);
				addIn.ShowErr(e.Message, MessageBoxIcon.Error);
			}
		}
	}
}
