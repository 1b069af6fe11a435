using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Xunit;

namespace Velmerex.Tests {
	/// <summary>The tests that talk to the travel server: one server for all of them, one test at a time
	/// (the settings, the proxy and the engine are shared by the whole process).</summary>
	[CollectionDefinition("TravelServer", DisableParallelization = true)]
	public class TravelServerCollection : ICollectionFixture<TravelServerFixture> {
	}

	// Starts stubs/TravelServer (copied beside the tests) on a free port of 127.0.0.1 and points SelvoTix's
	// service URLs at it through a settings provider of this process. The geocoder and feed hosts are
	// reached through the system proxy (Helper.SysWebProxy), which on this host is http_proxy: it is set to
	// the server too.
	public class TravelServerFixture : IDisposable {
		public readonly string BaseUrl;
		readonly Process server;
		readonly string oldProxy = Environment.GetEnvironmentVariable("http_proxy");

		public TravelServerFixture() : this("version.xml") {
		}

		protected TravelServerFixture(string versionFile) {
			string dir = Path.GetDirectoryName(new Uri(typeof(TravelServerFixture).Assembly.CodeBase).LocalPath);
			string exe = Path.Combine(dir, "TravelServer.exe");
			bool mono = Type.GetType("Mono.Runtime") != null;
			server = Process.Start(new ProcessStartInfo(mono ? "mono" : exe, (mono ? "\"" + exe + "\" " : string.Empty) + "0 " + versionFile) {
				UseShellExecute = false, RedirectStandardOutput = true, WorkingDirectory = dir
			});
			try {
				string line = server.StandardOutput.ReadLine() ?? string.Empty;
				int at = line.IndexOf("http://", StringComparison.Ordinal);
				if (at < 0) {
					throw new InvalidOperationException("TravelServer did not start: " + line);
				}
				BaseUrl = line.Substring(at).Trim();
				new Thread(delegate () {
					while (server.StandardOutput.ReadLine() != null) {
					}
				}) { IsBackground = true }.Start();
				PointSettings(BaseUrl + "services/");
				Environment.SetEnvironmentVariable("http_proxy", BaseUrl);
			} catch {
				Dispose();
				throw;
			}
		}

		static readonly string[] Names = {
			"SelvoTix_TravelService_TravelServiceImplService",
			"SelvoTix_TravelService_SubscriberDataServiceImplService",
			"SelvoTix_SoftwareUpgradeService_SoftwareUpgradeServiceImplService"
		};

		/// <summary>The settings this process gives SelvoTix in place of the defaults: the service URLs, and a
		/// poll interval of one second instead of five (the server answers at once).</summary>
		static readonly Dictionary<string, string> Values = new Dictionary<string, string>();

		static void PointSettings(string services) {
			foreach (string name in Names) {
				Values[name] = services + name.Substring(name.LastIndexOf('_') + 1).Replace("ImplService", string.Empty);
			}
			Values["QueryEventTimer"] = "1";
			ApplicationSettingsBase settings = (ApplicationSettingsBase)typeof(SelvoTix.Logger).Assembly
				.GetType("SelvoTix.Properties.Settings").GetProperty("Default").GetValue(null, null);
			if (settings.Providers[TestSettingsProvider.ProviderName] == null) {
				TestSettingsProvider provider = new TestSettingsProvider();
				provider.Initialize(TestSettingsProvider.ProviderName, null);
				settings.Providers.Add(provider);
				foreach (string name in Values.Keys) {
					settings.Properties[name].Provider = provider;
				}
			}
			settings.Reload();
		}

		/// <summary>Gives the values above; they are kept in this process, not in the configuration file that
		/// test runs in the same output folder would share.</summary>
		sealed class TestSettingsProvider : LocalFileSettingsProvider {
			public const string ProviderName = "TestSettingsProvider";

			public override SettingsPropertyValueCollection GetPropertyValues(SettingsContext context, SettingsPropertyCollection properties) {
				SettingsPropertyValueCollection values = new SettingsPropertyValueCollection();
				foreach (SettingsPropertyValue v in base.GetPropertyValues(context, properties)) {
					if (!Values.ContainsKey(v.Name))
						continue;
					values.Add(v);
					v.SerializedValue = Values[v.Name];
					v.Deserialized = false;
					v.IsDirty = false;
				}
				return values;
			}
		}

		public void Dispose() {
			Environment.SetEnvironmentVariable("http_proxy", oldProxy);
			if (!server.HasExited) {
				server.Kill();
				server.WaitForExit(5000);
			}
			server.Dispose();
		}
	}

	// The travel server offering update 1.0.1 (data/version-1.0.1.xml).
	public sealed class UpdateServerFixture : TravelServerFixture {
		public UpdateServerFixture() : base("version-1.0.1.xml") {
		}
	}

	// Brings the completions of the web-service calls to the thread of TravelEngine.PstCtrl, as
	// WindowsFormsSynchronizationContext brings them to the program's UI thread. (Mono's posts to one
	// control, made on the first thread that made any control: under the test runner, maybe another test's.)
	sealed class PostCtrlContext : SynchronizationContext {
		// Makes TravelEngine.PstCtrl on this thread and brings the completions to it from now on. Mono's
		// controls would put its own context back in place of this one, each time one is made.
		public static void Install() {
			System.Windows.Forms.WindowsFormsSynchronizationContext.AutoInstall = false;
			SelvoTix.TravelEngine.PstCtrl = new SelvoTix.PostCtrl();
			SelvoTix.TravelEngine.PstCtrl.CreateControl();
			SetSynchronizationContext(new PostCtrlContext());
		}

		public override void Post(SendOrPostCallback d, object state) {
			SelvoTix.TravelEngine.PstCtrl.BeginInvoke(d, state);
		}
	}
}
