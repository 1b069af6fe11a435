using System;
using System.Drawing;
using System.Windows.Forms;
using SelvoTix;

namespace CalriRel
{
	/// <summary>
	/// A notice in the corner of the screen that a trip has changed while none of its appointments
	/// was open. Clicking the message closes it and raises Selected with the engine's response.
	/// </summary>
	public class FormTravelEventNotify : Form
	{
		readonly TravelEventRspCtx rsp;

		public event TravelEventRspHandler Selected;

		public FormTravelEventNotify(TravelEventRspCtx rsp, string msg)
		{
			this.rsp = rsp;
			Text = TravelEngine.RSI_PRODUCT_NAME;
			FormBorderStyle = FormBorderStyle.FixedToolWindow;
			ShowInTaskbar = false;
			TopMost = true;
			StartPosition = FormStartPosition.Manual;
			ClientSize = new Size(300, 80);
			LinkLabel link = new LinkLabel();
			link.Text = msg;
			link.Dock = DockStyle.Fill;
			link.TextAlign = ContentAlignment.MiddleCenter;
			link.LinkClicked += CbkLinkClicked;
			Controls.Add(link);
		}

		public void ShowNotifier()
		{
			Rectangle area = Screen.PrimaryScreen.WorkingArea;
			Location = new Point(area.Right - Width, area.Bottom - Height);
			Show();
		}

		void CbkLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			Close();
			if (Selected != null)
				Selected(rsp);
		}
	}
}
