using System;
using System.Drawing;
using System.Windows.Forms;

namespace SelvoTix {
	////////////////////////////////////////////////////////////////////////////////

	/// <summary>
	/// A small window shown while a form is being prepared. It belongs to the thread that shows
	/// it, which must also close it.
	/// </summary>
	public class SplashScreen : Form {
		private static SplashScreen splash;

		private SplashScreen() {
			FormBorderStyle = FormBorderStyle.None;
			StartPosition = FormStartPosition.CenterScreen;
			ShowInTaskbar = false;
			TopMost = true;
			BackColor = Color.White;
			ClientSize = new Size(260, 90);
			Controls.Add(new PictureBox { Image = Resources.velmerexLogo64, Location = new Point(13, 13), Size = new Size(64, 64) });
			Controls.Add(new Label { Text = "Loading, please wait...", Location = new Point(90, 36), AutoSize = true });
		}

		public static void ShowSplashScreen() {
			if (splash == null) {
				splash = new SplashScreen();
				splash.Show();
				splash.Update();
			}
		}

		public static void CloseSplashScreen() {
			if (splash != null) {
				splash.Close();
				splash = null;
			}
		}
	}
}
