using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Net;
using System.Xml.Serialization;

namespace SelvoTix {
	////////////////////////////////////////////////////////////////////////////////

	public static partial class Helper {
		/// <summary>The proxy of the system, with the user's credentials.</summary>
		public static IWebProxy SysWebProxy {
			get {
				IWebProxy proxy = WebRequest.GetSystemWebProxy();
				proxy.Credentials = CredentialCache.DefaultCredentials;
				return proxy;
			}
		}

		/// <summary>The object as XML, e.g. a web-service message for the log.</summary>
		public static string SerializeXml(object obj, Type type) {
			using (StringWriter sw = new StringWriter()) {
				new XmlSerializer(type).Serialize(sw, obj);
				return sw.ToString();
			}
		}

		/// <summary>Opens the url in the user's browser; failures are logged only.</summary>
		public static void OpenUrl(string url) {
			try {
				Logger.Default.Info("OpenUrl: " + url);
				Process.Start(url);
			} catch (Exception e) {
				Logger.Default.Error("Exception in OpenUrl: " + e.Message);
			}
		}

		/// <summary>Adds a time stamp to the url, so that no cached page is shown.</summary>
		public static string UrlAddTs(string url) {
			return url + (url.Contains("?") ? "&" : "?") + "ts=" + DateTime.Now.Ticks;
		}

		/// <summary>Strings hidden in the code are not decoded.</summary>
		public static string Decrypt3DES(string cipherText) {
			throw new NotSupportedException("Decrypt3DES is not supported.");
		}

		////////////////////////////////////////////////////////////////////////////

		/// <summary>
		/// Reads a date ("1/5/2009": that day) or a date range ("1/5/2009 - 1/9/2009", "1/5/2009 to
		/// 1/9/2009": from the start of the first day to the end of the last).
		/// </summary>
		public static bool DateTimeTryParse(string text, out Range<DateTime> range) {
			range = null;
			if (String.IsNullOrEmpty(text)) {
				return false;
			}
			string[] parts = text.Split(new string[] { " - ", " to " }, StringSplitOptions.None);
			DateTime start, end;
			if (parts.Length > 2 || !DateTime.TryParse(parts[0], out start) || !DateTime.TryParse(parts[parts.Length - 1], out end) || end < start) {
				return false;
			}
			range = new Range<DateTime>(start.Date, end.Date.AddDays(1).AddTicks(-1));
			return true;
		}

		/// <summary>Adds the standard values of the converter (e.g. a preference's choices) to the list.</summary>
		public static void FillList(IList items, TypeConverter conv) {
			ICollection values = (conv != null) ? conv.GetStandardValues() : null;
			if (values != null) {
				foreach (object v in values) {
					items.Add(v);
				}
			}
		}

		/// <summary>True if both arrays are null, or hold equal items in any order.</summary>
		public static bool ArrayEquals<T>(T[] a1, T[] a2) {
			if (a1 == null || a2 == null) {
				return a1 == a2;
			}
			if (a1.Length != a2.Length) {
				return false;
			}
			foreach (T a in a1) {
				if (Array.IndexOf(a2, a) < 0) {
					return false;
				}
			}
			return true;
		}

		/// <summary>The image drawn at the size given; none for none (a header without an icon).</summary>
		public static Image ScaleImage(Image img, int width, int height) {
			if (img == null) {
				return null;
			}
			Bitmap bmp = new Bitmap(width, height);
			using (Graphics g = Graphics.FromImage(bmp)) {
				g.InterpolationMode = InterpolationMode.HighQualityBicubic;
				g.DrawImage(img, 0, 0, width, height);
			}
			return bmp;
		}

		////////////////////////////////////////////////////////////////////////////

		/// <summary>Copies a service address: its text (or its parts), phone and coordinates.</summary>
		public static void WSAddrToTravelAddress(TravelService.Address wsAddr, ref TravelAddress addr) {
			addr.address = !String.IsNullOrEmpty(wsAddr.AddressText) ? wsAddr.AddressText :
				Join(", ", wsAddr.Street_1, wsAddr.Street_2, wsAddr.City, Join(" ", wsAddr.State, wsAddr.ZipCode), wsAddr.Country);
			addr.phone = wsAddr.PhoneNumber ?? String.Empty;
			if (wsAddr.GeologicalCoordinates != null) {
				addr.latitude = wsAddr.GeologicalCoordinates.Latitude ?? String.Empty;
				addr.longitude = wsAddr.GeologicalCoordinates.Longitude ?? String.Empty;
			}
		}

		/// <summary>Copies a service location: its address, coordinates and name (attraction or airport).</summary>
		public static void WSLocToTravelAddress(TravelService.Location loc, ref TravelAddress addr) {
			if (loc.Address != null) {
				WSAddrToTravelAddress(loc.Address, ref addr);
			}
			if (loc.GeologicalCoordinates != null) {
				addr.latitude = loc.GeologicalCoordinates.Latitude ?? String.Empty;
				addr.longitude = loc.GeologicalCoordinates.Longitude ?? String.Empty;
			}
			addr.name = loc.MajorAttraction ?? loc.Airport ?? String.Empty;
			addr.information = loc.MajorCrossStreets ?? String.Empty;
		}

		private static string Join(string separator, params string[] parts) {
			return String.Join(separator, Array.FindAll(parts, p => !String.IsNullOrEmpty(p)));
		}
	}
}
