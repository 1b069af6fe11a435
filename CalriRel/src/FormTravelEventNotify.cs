using System;
using System.Drawing;
using System.Windows.Forms;
using SelvoTix;

namespace CalriRel
{
	/// <summary>
	/// A notice in the corner of the screen that a trip has changed while none of its appointments
	/// was open. "Show my trip" closes it and raises Selected with the engine's response.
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
			ClientSize = new Size(300, 100);
			Label label = DialogLayout.Message(msg);
			label.Dock = DockStyle.Fill;
			Button btnShow = DialogLayout.Button("Show my trip", DialogResult.None);
			btnShow.Name = "btnShow";
			btnShow.Dock = DockStyle.Bottom;
			btnShow.Click += CbkShowClick;
			Controls.Add(label);
			Controls.Add(btnShow);
		}

		public void ShowNotifier()
		{
			Rectangle area = Screen.PrimaryScreen.WorkingArea;
			Location = new Point(area.Right - Width, area.Bottom - Height);
			Show();
		}

		void CbkShowClick(object sender, EventArgs e)
		{
			Close();
			if (Selected != null)
				Selected(rsp);
		}
	}
}
