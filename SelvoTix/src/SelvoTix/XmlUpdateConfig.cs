using System;
using System.IO;
using System.Xml.Serialization;

namespace SelvoTix {
	////////////////////////////////////////////////////////////////////////////////

	/// <summary>
	/// The state of the software update (the patch found and the download job), kept in an XML
	/// file (AutoUpdate.xml in the user-data folder) and written back on every change.
	/// </summary>
	public class XmlUpdateConfig {
		private static readonly XmlSerializer serializer = new XmlSerializer(typeof(XmlUpdateInfo));
		private readonly string xmlPath;
		private XmlUpdateInfo info;

		public XmlUpdateConfig(string xmlPath) {
			this.xmlPath = xmlPath;
			if (File.Exists(xmlPath)) {
				using (FileStream fs = File.OpenRead(xmlPath)) {
					info = (XmlUpdateInfo)serializer.Deserialize(fs);
				}
			} else {
				info = new XmlUpdateInfo();
			}
			if (info.patch == null) {
				info.patch = new XmlPatchInfo();
			}
		}

		/// <summary>The download job; Guid.Empty when there is none.</summary>
		public Guid BitsJob {
			get { return String.IsNullOrEmpty(info.bitsJob) ? Guid.Empty : new Guid(info.bitsJob); }
			set {
				info.bitsJob = (value == Guid.Empty) ? null : value.ToString();
				Save();
			}
		}

		public XmlPatchInfo Patch {
			get { return info.patch; }
			set {
				info.patch = value;
				Save();
			}
		}

		private void Save() {
			using (FileStream fs = File.Create(xmlPath)) {
				serializer.Serialize(fs, info);
			}
		}
	}
}
