/*
 * Shows a one-button tip built through DialogLayout with a message and a checkbox. The OK click
 * handler saves the checkbox choice to the user settings before closing; a failed save is logged
 * and the dialog still closes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SelvoTix;

namespace CalriRel
{
	/// <summary>
	/// The tip shown beside an appointment without travel: where to book travel for it. "Don't show
	/// this again" sets HideOutlookRibbonTips.
	/// </summary>
	public class FormVelmerexRibbonNotify : Form
	{
		CheckBox chkHide;

		public FormVelmerexRibbonNotify()
		{
			chkHide = new CheckBox();
			chkHide.Text = "Don't show this again";
			chkHide.AutoSize = true;
			Button btnOk = DialogLayout.Button("OK", DialogResult.OK);
			btnOk.Click += CbkOkClick;
			Panel body = new Panel();
			Label msg = DialogLayout.Message("To book travel for this appointment, click Book Trip on the Velmerex tab of the ribbon.");
			msg.Dock = DockStyle.Fill;
			// chkHide is added after msg, so it docks to the bottom first and the message fills
			// the remaining space.
			chkHide.Dock = DockStyle.Bottom;
			body.Controls.Add(msg);
			body.Controls.Add(chkHide);
			DialogLayout.Apply(this, new Size(360, 130), body, btnOk);
			StartPosition = FormStartPosition.CenterScreen;
			AcceptButton = btnOk;
		}

		void CbkOkClick(object sender, EventArgs e)
		{
			// Nothing is saved when the box is unchecked, so the tip can appear again.
			if (chkHide.Checked)
			{
				try
				{
					Properties.Settings.Default.HideOutlookRibbonTips = true;
					Properties.Settings.Default.Save();
				}
				catch (Exception ex)
				{
					// A failed save is only logged, so the user can always dismiss the tip.
					Logger.Default.Error("Exception in FormVelmerexRibbonNotify: " + ex.Message);
				}
			}
			Close();
		}
	}
}
