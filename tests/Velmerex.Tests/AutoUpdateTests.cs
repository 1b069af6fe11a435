using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using SelvoTix;
using Xunit;

namespace Velmerex.Tests {
	// The software-upgrade service of the travel server offers 1.0.1 (data/version-1.0.1.xml) to this 1.0.0.
	[Collection("Data sets")]
	public class AutoUpdateTests : IClassFixture<UpdateServerFixture>, IDisposable {
		readonly TravelServerFixture server;
		readonly SynchronizationContext oldContext = SynchronizationContext.Current;

		// The updater's answers come to this thread, as to the program's UI thread: its poll timer is one of
		// Windows Forms, which Mono does not let another thread start again.
		public AutoUpdateTests(UpdateServerFixture server) {
			this.server = server;
			PostCtrlContext.Install();
		}

		public void Dispose() {
			SynchronizationContext.SetSynchronizationContext(oldContext);
		}

		// Runs the action and waits, pumping messages, for the updater's OnAutoUpdateComplete.
		static Tuple<bool, string> UntilComplete(Action action) {
			Tuple<bool, string> result = null;
			AutoUpdater.AutoUpdateCompleteHandler done = (success, outcome) => result = Tuple.Create(success, outcome);
			AutoUpdater.Instance().OnAutoUpdateComplete += done;
			try {
				action();
				for (int i = 0; i < 300 && result == null; i++) {
					Application.DoEvents();
					Thread.Sleep(50);
				}
			} finally {
				AutoUpdater.Instance().OnAutoUpdateComplete -= done;
			}
			Assert.NotNull(result);
			return result;
		}

		[Fact]
		public void OfferedUpdateIsDownloadedAndInstalled() {
			string file = TravelEngine.RSI_USER_DATA_PATH + "VelmerexUpdate-1.0.1.exe";
			File.Delete(file + ".log");
			Tuple<bool, string> result = UntilComplete(() => AutoUpdater.Instance().Start());

			Assert.Equal(Tuple.Create(true, file), result);
			Assert.True(AutoUpdater.Instance().UpdatePending);
			string offered = Path.Combine(Path.GetDirectoryName(new Uri(typeof(TravelServerFixture).Assembly.CodeBase).LocalPath), "data", "updates", "VelmerexUpdate-1.0.1.exe");
			Assert.Equal(File.ReadAllBytes(offered), File.ReadAllBytes(file));

			// the user puts the installation off: nothing is started
			Assert.Equal(new[] { AutoUpdater.Instance().UPDATE_ON_BOOK_NOTIF },
				MessageBoxes.Answer(DialogResult.Cancel, () => AutoUpdater.Instance().Install(AutoUpdater.Instance().UPDATE_ON_BOOK_NOTIF)));
			Assert.False(File.Exists(file + ".log"));
			// then agrees: the update's setup program runs
			MessageBoxes.Answer(DialogResult.OK, () => AutoUpdater.Instance().Install(AutoUpdater.Instance().UPDATE_ON_BOOK_NOTIF));
			for (int i = 0; i < 200 && !(File.Exists(file + ".log") && new FileInfo(file + ".log").Length > 0); i++)
				Thread.Sleep(50);
			Assert.Equal(new[] { "Velmerex update 1.0.1.0: setup started" }, File.ReadAllLines(file + ".log"));
		}

		[Fact]
		public void FailedDownloadIsReported() {
			UntilComplete(() => AutoUpdater.Instance().Start());

			XmlPatchInfo missing = new XmlPatchInfo("VelmerexUpdate-9.9.9.txt", server.BaseUrl + "updates", "9.9.9", "Optional");
			Assert.Equal(Tuple.Create(false, "Software Update Error downloading Velmerex 9.9.9"), UntilComplete(() => AutoUpdater.Instance().Update(missing)));
			Assert.False(File.Exists(TravelEngine.RSI_USER_DATA_PATH + "VelmerexUpdate-9.9.9.txt"));
		}
	}
}
