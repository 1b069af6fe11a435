using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

using TravelService;

namespace SelvoTix {
	////////////////////////////////////////////////////////////////////////////////

	/// <summary>
	/// The reference data set (TravelEngine.TC); the typed tables come from TravelCollections.xsd.
	/// Airports, airlines, hotel and car chains and states are read from the data file shipped in
	/// the resource folder; the preference lists sent by the subscriber service are kept in the
	/// user-data folder.
	/// </summary>
	public partial class TravelCollections {
		public const string DATA_FILE = "TravelCollections.xml";
		public const string PREFERENCES_FILE = "Preferences.dat";

		/// <summary>
		/// Airports with at least this score are the major ones (the data file gives hubs 100,
		/// other large airports 60 and regional airports 20).
		/// </summary>
		public const double MAJOR_AIRPORT_SCORE = 50;

		/// <summary>
		/// Miles within which a major airport counts as near a destination.
		/// </summary>
		public const double MAJOR_AIRPORT_RANGE = 300;

		public void Load() {
			Clear();
			using (FileStream fs = new FileStream(TravelEngine.RSI_RESOURCE_PATH + "\\" + DATA_FILE, FileMode.Open, FileAccess.Read))
				ReadXml(fs);
			AcceptChanges();
			TravelDB.ReadTables(PREFERENCES_FILE, Preferences);
		}

		public void SavePreferences() {
			TravelDB.WriteTables(PREFERENCES_FILE, Preferences);
		}

		/// <summary>
		/// The states of the data file by name.
		/// </summary>
		public static class States {
			/// <summary>
			/// The postal code of a state given by name ("Colorado" gives "CO"), or null.
			/// </summary>
			public static string Find(string name) {
				StateName row = TravelEngine.TC.StateNameTable.FindByName(name.Trim());
				return row != null ? row.Code : null;
			}
		}

		////////////////////////////////////////////////////////////////////////////

		public partial class AirportsDataTable {
			public AirportsRow FindByAirportCode(string code) {
				return string.IsNullOrEmpty(code) ? null : FindByCode(code.Trim());
			}

			/// <summary>
			/// The airports a search text names: the airport with that code, or else those whose city
			/// is the text's first part (a second part narrows it to a state) or whose name contains
			/// it, major airports first. "DEN", "Denver", "Denver, CO" and "O'Hare" all find airports.
			/// </summary>
			public AirportsRow[] Find(string text) {
				List<AirportsRow> rows = new List<AirportsRow>();
				if (string.IsNullOrEmpty(text) || text.Trim().Length == 0)
					return rows.ToArray();
				AirportsRow byCode = FindByAirportCode(text);
				if (byCode != null)
					return new AirportsRow[] { byCode };
				string[] parts = text.Split(',');
				string place = parts[0].Trim();
				string state = parts.Length > 1 ? parts[1].Trim() : string.Empty;
				if (state.Length > 2)
					state = States.Find(state) ?? state;
				foreach (AirportsRow row in this) {
					bool named = string.Equals(row.City, place, StringComparison.OrdinalIgnoreCase) ||
						row.Name.IndexOf(place, StringComparison.OrdinalIgnoreCase) >= 0;
					if (named && (state == string.Empty || string.Equals(row.State, state, StringComparison.OrdinalIgnoreCase)))
						rows.Add(row);
				}
				rows.Sort((a, b) => b.Score.CompareTo(a.Score));
				return rows.ToArray();
			}

			/// <summary>
			/// The airports within maxDist miles of a place, each with its Distance set. Those of the
			/// current list come first in their order, then the others by score (major first) and
			/// distance.
			/// </summary>
			public List<AirportsRow> FindByCoordinatesCustomSort(double lat, double lng, double maxDist, AirportsRow[] current) {
				List<AirportsRow> near = new List<AirportsRow>();
				foreach (AirportsRow row in this) {
					row.Distance = row.DistanceTo(lat, lng);
					if (row.Distance <= maxDist)
						near.Add(row);
				}
				List<AirportsRow> list = current == null ? new List<AirportsRow>() : new List<AirportsRow>(current);
				near.Sort((a, b) => {
					int ia = list.IndexOf(a), ib = list.IndexOf(b);
					if (ia >= 0 || ib >= 0)
						return ia < 0 ? 1 : ib < 0 ? -1 : ia - ib;
					return a.Score != b.Score ? b.Score.CompareTo(a.Score) : a.Distance.CompareTo(b.Distance);
				});
				return near;
			}

			/// <summary>
			/// The nearest major airport within MAJOR_AIRPORT_RANGE miles of a place, or null. A
			/// place without coordinates is looked up by its text (an airport code or a city).
			/// </summary>
			public AirportsRow FindClosestMajorAirport(Maps.KmlData place) {
				if (place == null)
					return null;
				double lat, lng;
				if (!double.TryParse(place.latitude, NumberStyles.Float, CultureInfo.InvariantCulture, out lat) ||
					!double.TryParse(place.longitude, NumberStyles.Float, CultureInfo.InvariantCulture, out lng)) {
					AirportsRow[] named = Find(place.Location);
					if (named.Length == 0)
						return null;
					lat = named[0].Latitude;
					lng = named[0].Longitude;
				}
				AirportsRow closest = null;
				double closestDist = MAJOR_AIRPORT_RANGE;
				foreach (AirportsRow row in this) {
					double dist = row.DistanceTo(lat, lng);
					if (row.Score >= MAJOR_AIRPORT_SCORE && dist <= closestDist) {
						closest = row;
						closestDist = dist;
					}
				}
				return closest;
			}
		}

		public partial class AirportsRow {
			/// <summary>
			/// Miles from the place of the last FindByCoordinatesCustomSort.
			/// </summary>
			public double Distance { get; internal set; }

			/// <summary>
			/// The airport's city as a location marked "airport", named by the airport code.
			/// </summary>
			public Maps.KmlData KmlData {
				get {
					return new Maps.KmlData(Code, City + ", " + (State != string.Empty ? State : Country), string.Empty,
						Latitude.ToString(CultureInfo.InvariantCulture), Longitude.ToString(CultureInfo.InvariantCulture), "airport");
				}
			}

			internal double DistanceTo(double lat, double lng) {
				double dist = Maps.GeoCoder.Distance(lat, lng, Latitude, Longitude, 'M');
				// The same point can give NaN through rounding (see GeoCoder.Distance).
				return double.IsNaN(dist) ? 0 : dist;
			}
		}

		////////////////////////////////////////////////////////////////////////////

		public partial class AirlinesDataTable {
			/// <summary>
			/// All airlines by name.
			/// </summary>
			public AirlinesRow[] AllRows {
				get { return (AirlinesRow[])Select(string.Empty, "Name"); }
			}

			public AirlinesRow FindByIATA(string iata) {
				foreach (AirlinesRow row in this) {
					if (string.Equals(row.IATA, iata, StringComparison.OrdinalIgnoreCase))
						return row;
				}
				return null;
			}

			public AirlinesRow[] FindByCountry(string country) {
				return Array.FindAll(AllRows, r => string.Equals(r.Country, country, StringComparison.OrdinalIgnoreCase));
			}

			/// <summary>
			/// The airlines of a class; the data file names it in the Score column.
			/// </summary>
			public AirlinesRow[] FindByScore(AirlineScore score) {
				return Array.FindAll(AllRows, r => r.Score == score.ToString());
			}
		}

		public partial class AirlinesRow {
			public override string ToString() {
				return Name;
			}
		}

		public partial class HotelChainsDataTable {
			/// <summary>
			/// All chains by name.
			/// </summary>
			public HotelChainsRow[] AllRows {
				get { return (HotelChainsRow[])Select(string.Empty, "Name"); }
			}

			/// <summary>
			/// The chains that head a family of brands (their master chain is themselves).
			/// </summary>
			public HotelChainsRow[] MasterChains {
				get { return Array.FindAll(AllRows, r => r.MasterChainCode == r.Code); }
			}

			public HotelChainsRow FindByChainCode(string code) {
				return string.IsNullOrEmpty(code) ? null : FindByCode(code);
			}

			public HotelChainsRow[] FindByMasterChainCode(string masterCode) {
				return Array.FindAll(AllRows, r => r.MasterChainCode == masterCode);
			}
		}

		public partial class HotelChainsRow {
			public override string ToString() {
				return Name;
			}
		}

		public partial class CarChainsDataTable {
			/// <summary>
			/// All rental companies by name.
			/// </summary>
			public CarChainsRow[] AllRows {
				get { return (CarChainsRow[])Select(string.Empty, "Name"); }
			}

			public CarChainsRow FindByChainCode(string code) {
				return string.IsNullOrEmpty(code) ? null : FindByCode(code);
			}
		}

		public partial class CarChainsRow {
			public override string ToString() {
				return Name;
			}
		}

		public partial class PreferencesRow {
			/// <summary>
			/// The values the service offers for the preference; null until it sent them.
			/// </summary>
			public PreferenceEnum[] Values {
				get { return ValuesCell as PreferenceEnum[]; }
				set { ValuesCell = value; }
			}
		}
	}
}
