using System;

namespace SelvoTix {
	////////////////////////////////////////////////////////////////////////////////

	/// <summary>
	/// Time zones of airports and conversions between zones. Zone ids are the Windows ids (the
	/// ones Outlook uses); where the system knows only IANA ids the matching IANA zone is used.
	/// </summary>
	public static class TZHelper {
		// Windows id, IANA id, IATA codes of the airports in that zone
		private static readonly string[][] zones = {
			new string[] { "Eastern Standard Time", "America/New_York", "ATL BDL BOS BUF BWI CAE CHS CLE CLT CMH CVG DCA DTW EWR FLL IAD IND JAX JFK LGA MCO MIA ORF PBI PHL PIT PVD RDU RIC ROC RSW SAV SDF SYR TPA YYZ YUL" },
			new string[] { "Central Standard Time", "America/Chicago", "AUS BHM BNA DAL DFW DSM HOU IAH ICT MCI MDW MEM MKE MSP MSY OKC OMA ORD SAT STL TUL" },
			new string[] { "Mountain Standard Time", "America/Denver", "ABQ BOI DEN ELP SLC" },
			new string[] { "US Mountain Standard Time", "America/Phoenix", "PHX TUS" },
			new string[] { "Pacific Standard Time", "America/Los_Angeles", "BUR GEG LAS LAX LGB OAK ONT PDX RNO SAN SEA SFO SJC SMF SNA YVR" },
			new string[] { "Alaskan Standard Time", "America/Anchorage", "ANC FAI JNU" },
			new string[] { "Hawaiian Standard Time", "Pacific/Honolulu", "HNL ITO KOA LIH OGG" },
			new string[] { "GMT Standard Time", "Europe/London", "DUB LGW LHR MAN" },
			new string[] { "W. Europe Standard Time", "Europe/Berlin", "AMS FCO FRA MUC ZRH" },
			new string[] { "Romance Standard Time", "Europe/Paris", "BCN BRU CDG MAD" },
			new string[] { "Tokyo Standard Time", "Asia/Tokyo", "HND NRT" }
		};

		/// <summary>The zone of the airport; the local standard zone name for an unknown airport.</summary>
		public static string GetTimeZoneIdOfAirport(string airportCode) {
			string code = (airportCode ?? String.Empty).Trim().ToUpperInvariant();
			if (code.Length == 3) {
				foreach (string[] z in zones) {
					if ((" " + z[2] + " ").Contains(" " + code + " ")) {
						return z[0];
					}
				}
			}
			return TimeZone.CurrentTimeZone.StandardName;
		}

		/// <summary>Converts a wall-clock time of the zone tzId to local time; unchanged if the zone is unknown.</summary>
		public static DateTime ConvertTime(DateTime time, string tzId) {
			TimeZoneInfo from = FindZone(tzId);
			DateTime local = (from != null) ? ConvertTime(time, from, TimeZoneInfo.Local) : DateTime.MinValue;
			return (local != DateTime.MinValue) ? local : time;
		}

		/// <summary>Converts a wall-clock time between zones; DateTime.MinValue if either zone is unknown.</summary>
		public static DateTime ConvertTime(DateTime time, string fromTzId, string toTzId) {
			TimeZoneInfo from = FindZone(fromTzId);
			TimeZoneInfo to = FindZone(toTzId);
			return (from != null && to != null) ? ConvertTime(time, from, to) : DateTime.MinValue;
		}

		private static DateTime ConvertTime(DateTime time, TimeZoneInfo from, TimeZoneInfo to) {
			try {
				return TimeZoneInfo.ConvertTime(DateTime.SpecifyKind(time, DateTimeKind.Unspecified), from, to);
			} catch (ArgumentException) {
				// a time that does not exist in the source zone (daylight saving gap)
				return DateTime.MinValue;
			}
		}

		private static TimeZoneInfo FindZone(string tzId) {
			if (String.IsNullOrEmpty(tzId)) {
				return null;
			}
			if (tzId == TimeZoneInfo.Local.Id || tzId == TimeZoneInfo.Local.StandardName) {
				return TimeZoneInfo.Local;
			}
			string[] zone = Array.Find(zones, z => z[0] == tzId || z[1] == tzId);
			foreach (string id in (zone != null ? new string[] { zone[0], zone[1] } : new string[] { tzId })) {
				try {
					return TimeZoneInfo.FindSystemTimeZoneById(id);
				} catch (TimeZoneNotFoundException) {
				} catch (InvalidTimeZoneException) {
				}
			}
			return null;
		}
	}
}
