// Stand-in for the hosts the code reads over plain HTTP: the geocoder (maps.google.com/maps/geo, KML 2.0
// with xAL address details, from the gazetteer file), the news feed (RSS from the feed file), and the
// update files offered by the software-upgrade service (data/updates).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Web;
using System.Xml;
using System.Xml.Linq;
using SelvoTix.SoftwareUpgradeService;

namespace TravelServer {
	public class WebPages {
		const string Kml = "http://earth.google.com/kml/2.0";
		const string Xal = "urn:oasis:names:tc:ciq:xsdschema:xAL:2.0";
		readonly string dataDir;

		public WebPages(string dataDir) {
			this.dataDir = dataDir;
		}

		/// <summary>
		/// The method argument is never read, so a HEAD request gets the full body that a GET
		/// would, where an HTTP server sends headers only.
		/// </summary>
		public Response Handle(string method, Uri url) {
			if (url.Host.Equals("maps.google.com", StringComparison.OrdinalIgnoreCase) && url.AbsolutePath == "/maps/geo") {
				// Only the q parameter is read: the answer is always KML, and the output format,
				// key and other parameters the real geocoder takes are ignored, so a request for
				// xml, json or csv still gets KML.
				return Geocode(HttpUtility.ParseQueryString(url.Query)["q"] ?? string.Empty);
			}
			if (url.AbsolutePath.StartsWith("/updates/", StringComparison.Ordinal)) {
				string file = Path.Combine(dataDir, "updates", Path.GetFileName(url.AbsolutePath));
				return File.Exists(file) ? new Response { ContentType = "application/octet-stream", Body = File.ReadAllBytes(file) } : NotFound(url);
			}
			XElement feed = XDocument.Load(Path.Combine(dataDir, "feeds.xml")).Root.Elements("Feed")
				.FirstOrDefault(f => new Uri(f.A("url")).AbsoluteUri == url.AbsoluteUri);
			return feed != null ? Rss(feed) : NotFound(url);
		}

		static Response NotFound(Uri url) {
			return Response.Text(404, "text/plain; charset=utf-8", "Not found: " + url);
		}

		static HashSet<string> Words(string text) {
			return new HashSet<string>((text ?? string.Empty).ToLowerInvariant().Split(" ,.;:'\"()/-#".ToCharArray(), StringSplitOptions.RemoveEmptyEntries));
		}

		/// <summary>The places of the gazetteer that hold every word asked for, the most accurate first.</summary>
		Response Geocode(string q) {
			HashSet<string> asked = Words(q);
			List<XElement> found = XDocument.Load(Path.Combine(dataDir, "gazetteer.xml")).Root.Elements("Place")
				.Where(p => asked.Count > 0 && asked.IsSubsetOf(Words(string.Join(" ", p.A("name"), p.A("address"), p.A("keys")))))
				.OrderByDescending(p => int.Parse(p.A("accuracy"))).ToList();
			MemoryStream ms = new MemoryStream();
			using (XmlWriter w = XmlWriter.Create(ms, new XmlWriterSettings { Encoding = new UTF8Encoding(false) })) {
				w.WriteStartElement("kml", Kml);
				w.WriteStartElement("Response", Kml);
				w.WriteElementString("name", Kml, q);
				w.WriteStartElement("Status", Kml);
				w.WriteElementString("code", Kml, found.Count > 0 ? "200" : "602");
				w.WriteElementString("request", Kml, "geocode");
				w.WriteEndElement();
				int n = 0;
				foreach (XElement p in found) {
					w.WriteStartElement("Placemark", Kml);
					w.WriteAttributeString("id", "p" + ++n);
					w.WriteElementString("address", Kml, p.A("address"));
					w.WriteStartElement("AddressDetails", Xal);
					w.WriteAttributeString("Accuracy", p.A("accuracy"));
					w.WriteStartElement("Country", Xal);
					w.WriteElementString("CountryNameCode", Xal, p.A("country"));
					w.WriteStartElement("AdministrativeArea", Xal);
					w.WriteElementString("AdministrativeAreaName", Xal, p.A("state"));
					if (p.A("locality") != null) {
						w.WriteStartElement("Locality", Xal);
						w.WriteElementString("LocalityName", Xal, p.A("locality"));
						if (p.A("zip") != null) {
							w.WriteStartElement("PostalCode", Xal);
							w.WriteElementString("PostalCodeNumber", Xal, p.A("zip"));
							w.WriteEndElement();
						}
						w.WriteEndElement();
					}
					w.WriteEndElement();
					w.WriteEndElement();
					w.WriteEndElement();
					w.WriteStartElement("Point", Kml);
					w.WriteElementString("coordinates", Kml, p.A("lon") + "," + p.A("lat") + ",0");
					w.WriteEndElement();
					w.WriteEndElement();
				}
				w.WriteEndElement();
				w.WriteEndElement();
			}
			return new Response { ContentType = "text/xml; charset=UTF-8", Body = ms.ToArray() };
		}

		static Response Rss(XElement feed) {
			XElement rss = new XElement("rss", new XAttribute("version", "2.0"),
				new XElement("channel",
					new XElement("title", feed.A("title")), new XElement("link", feed.A("url")), new XElement("description", feed.A("title")),
					feed.Elements("Item").Select(i => new XElement("item",
						new XElement("title", i.A("title")), new XElement("link", i.A("link")), new XElement("description", i.Value),
						new XElement("pubDate", DateTime.ParseExact(i.A("date"), "yyyy-MM-dd", CultureInfo.InvariantCulture).ToString("r", CultureInfo.InvariantCulture))))));
			return Response.Text(200, "application/rss+xml; charset=utf-8", "<?xml version=\"1.0\" encoding=\"utf-8\"?>" + rss.ToString(SaveOptions.DisableFormatting));
		}
	}

	/// <summary>Stand-in for the software-upgrade service: offers the version of the version file when it
	/// is newer than the caller's, with the URL of its update file on this server.</summary>
	public class UpgradeDesk {
		readonly string versionFile;

		public UpgradeDesk(string dataDir, string versionFile) {
			this.versionFile = Path.Combine(dataDir, versionFile);
		}

		public getSoftwareUpdateResponse GetSoftwareUpdate(getSoftwareUpdate r, Uri url) {
			XElement v = XDocument.Load(versionFile).Root;
			getSoftwareUpdateResponse rsp = new getSoftwareUpdateResponse { @out = new SoftwareUpdate() };
			int[] offer = v.A("version").Split('.').Select(int.Parse).ToArray();
			if (r.version == null || r.name != v.A("name")) {
				return rsp;
			}
			int[] have = { r.version.MajorVersion, r.version.MinorVersion, r.version.PatchVersion };
			int cmp = Enumerable.Range(0, 3).Select(i => offer[i].CompareTo(have[i])).FirstOrDefault(c => c != 0);
			if (cmp > 0) {
				rsp.@out.Version = new SelvoTix.SoftwareUpgradeService.Version {
					MajorVersion = offer[0], MinorVersion = offer[1], PatchVersion = offer[2],
					MajorVersionSpecified = true, MinorVersionSpecified = true, PatchVersionSpecified = true
				};
				rsp.@out.UpdateUrl = "http://" + url.Authority + "/updates/" + v.A("file");
				rsp.@out.Severity = v.A("severity");
			}
			return rsp;
		}
	}
}
