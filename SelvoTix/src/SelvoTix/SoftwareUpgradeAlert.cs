using System;
using System.Drawing;
using System.Windows.Forms;

namespace SelvoTix {
	////////////////////////////////////////////////////////////////////////////////

	/// <summary>
	/// The notice in the corner of the screen that a software update has been downloaded. Install
	/// now closes it and starts the installation (AutoUpdater.Install asks before it shuts the
	/// program down); Later closes it.
	/// </summary>
	public class SoftwareUpgradeAlert : Form {
		public SoftwareUpgradeAlert() {
			Text = TravelEngine.RSI_PRODUCT_NAME;
			FormBorderStyle = FormBorderStyle.FixedToolWindow;
			ShowInTaskbar = false;
			TopMost = true;
			StartPosition = FormStartPosition.Manual;
			ClientSize = new Size(320, 110);

			Button btnInstall = new Button { Text = "Install now", AutoSize = true };
			btnInstall.Click += delegate {
				Close();
				AutoUpdater.Instance().Install();
			};
			Button btnLater = new Button { Text = "Later", AutoSize = true };
			btnLater.Click += delegate { Close(); };
			FlowLayoutPanel row = new FlowLayoutPanel { FlowDirection = FlowDirection.RightToLeft, Dock = DockStyle.Bottom, Height = 40, Padding = new Padding(6) };
			row.Controls.AddRange(new Control[] { btnLater, btnInstall });
			Controls.Add(new Label { Text = "A software update for " + TravelEngine.RSI_PRODUCT_NAME + " has been downloaded and is ready to install.", Dock = DockStyle.Fill, Padding = new Padding(12) });
			Controls.Add(row);
		}

		public void ShowNotifier() {
			Rectangle area = Screen.PrimaryScreen.WorkingArea;
			Location = new Point(area.Right - Width, area.Bottom - Height);
			Show();
		}
	}
}
