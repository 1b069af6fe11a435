using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Xml;
using Xunit;

namespace Velmerex.Tests {
	/// <summary>The tests that talk to the travel server: one server for all of them, one test at a time
	/// (the settings, the proxy and the engine are shared by the whole process).</summary>
	[CollectionDefinition("TravelServer", DisableParallelization = true)]
	public class TravelServerCollection : ICollectionFixture<TravelServerFixture> {
	}

	// Starts stubs/TravelServer (copied beside the tests) on a free port of 127.0.0.1 and points SelvoTix's
	// service URLs at it through this process's configuration file, the settings' own storage for
	// application-scoped values. The geocoder and feed hosts are reached through the system proxy
	// (Helper.SysWebProxy), which on this host is http_proxy: it is set to the server too.
	public sealed class TravelServerFixture : IDisposable {
		public readonly string BaseUrl;
		readonly Process server;
		readonly string oldProxy = Environment.GetEnvironmentVariable("http_proxy");

		public TravelServerFixture() {
			string dir = Path.GetDirectoryName(new Uri(typeof(TravelServerFixture).Assembly.CodeBase).LocalPath);
			string exe = Path.Combine(dir, "TravelServer.exe");
			bool mono = Type.GetType("Mono.Runtime") != null;
			server = Process.Start(new ProcessStartInfo(mono ? "mono" : exe, (mono ? "\"" + exe + "\" " : string.Empty) + "0") {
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

		/// <summary>Writes the URLs into the applicationSettings of SelvoTix in the configuration file of this
		/// application domain and has the settings read them from there.</summary>
		static void PointSettings(string services) {
			Configuration cfg = Open();
			ConfigurationSectionGroup group = cfg.GetSectionGroup("applicationSettings");
			if (group == null) {
				group = new ApplicationSettingsGroup();
				cfg.SectionGroups.Add("applicationSettings", group);
			}
			ClientSettingsSection section = group.Sections["SelvoTix.Properties.Settings"] as ClientSettingsSection;
			if (section == null) {
				section = new ClientSettingsSection();
				section.SectionInformation.RequirePermission = false;
				group.Sections.Add("SelvoTix.Properties.Settings", section);
			}
			foreach (string name in Names) {
				Set(section, name, services + name.Substring(name.LastIndexOf('_') + 1).Replace("ImplService", string.Empty));
			}
			cfg.Save(ConfigurationSaveMode.Modified);

			ApplicationSettingsBase settings = (ApplicationSettingsBase)typeof(SelvoTix.Logger).Assembly
				.GetType("SelvoTix.Properties.Settings").GetProperty("Default").GetValue(null, null);
			if (settings.Providers[DomainConfigSettingsProvider.ProviderName] == null) {
				DomainConfigSettingsProvider provider = new DomainConfigSettingsProvider();
				provider.Initialize(DomainConfigSettingsProvider.ProviderName, null);
				settings.Providers.Add(provider);
				foreach (string name in Names) {
					settings.Properties[name].Provider = provider;
				}
			}
			settings.Reload();
		}

		/// <summary>Mono's LocalFileSettingsProvider reads application settings from the entry assembly's
		/// configuration file, and a test host has no entry assembly; this one takes them from the
		/// configuration file of the application domain, as LocalFileSettingsProvider does on Windows.</summary>
		sealed class DomainConfigSettingsProvider : LocalFileSettingsProvider {
			public const string ProviderName = "DomainConfigSettingsProvider";

			public override SettingsPropertyValueCollection GetPropertyValues(SettingsContext context, SettingsPropertyCollection properties) {
				SettingsPropertyValueCollection values = base.GetPropertyValues(context, properties);
				ClientSettingsSection section = Open().GetSection("applicationSettings/" + context["GroupName"]) as ClientSettingsSection;
				if (section != null) {
					foreach (SettingsPropertyValue v in values) {
						SettingElement e = section.Settings.Get(v.Name);
						if (e != null) {
							v.PropertyValue = e.Value.ValueXml.InnerText;
							v.IsDirty = false;
						}
					}
				}
				return values;
			}
		}

		static Configuration Open() {
			ExeConfigurationFileMap map = new ExeConfigurationFileMap { ExeConfigFilename = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile };
			return ConfigurationManager.OpenMappedExeConfiguration(map, ConfigurationUserLevel.None);
		}

		static void Set(ClientSettingsSection section, string name, string value) {
			SettingElement e = section.Settings.Get(name);
			if (e == null) {
				e = new SettingElement(name, SettingsSerializeAs.String);
				section.Settings.Add(e);
			}
			XmlElement v = new XmlDocument().CreateElement("value");
			v.InnerText = value;
			e.Value.ValueXml = v;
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
}
