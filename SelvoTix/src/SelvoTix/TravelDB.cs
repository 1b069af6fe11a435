using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.Web;

using TravelService;

namespace SelvoTix {
	////////////////////////////////////////////////////////////////////////////////

	/// <summary>
	/// The travel data set (TravelEngine.DB); the typed tables come from TravelDB.xsd. It is kept in
	/// the user-data folder in three files: the travels with their segments, reservations and purged
	/// calendar entries, the travelers with their memberships, and the sync times (DbInfo). Each file
	/// holds the rows' values binary-serialized, so the object columns keep their classes.
	/// </summary>
	public partial class TravelDB {
		public const string TRAVEL_FILE = "TravelDB.dat";
		public const string TRAVELER_FILE = "TravelerInfo.dat";
		public const string DBINFO_FILE = "DbInfo.dat";

		/// <summary>
		/// Created by the first Load. Save(true) signals the other program, and a signal from the
		/// other program reloads this data set.
		/// </summary>
		public DBSync dbSync;

		DataTable[] TravelTables {
			get { return new DataTable[] { Travel, TravelSeg, AirResv, AirSeg, HotelResv, CarResv, PurgedCalendars }; }
		}

		public void Load() {
			ReadTables(TRAVEL_FILE, TravelTables);
			LoadTravelerInfo();
			LoadDbInfo();
			if (dbSync == null)
				dbSync = new DBSync(TravelEngine.RsiMod);
		}

		/// <summary>
		/// Commits the changes. Only a flush writes them to the user-data folder and tells the other
		/// program; without it they stay in memory until the next flushing save.
		/// </summary>
		public void Save(bool flush) {
			AcceptChanges();
			if (!flush)
				return;
			WriteTables(TRAVEL_FILE, TravelTables);
			WriteTables(TRAVELER_FILE, Traveler, Memberships);
			if (dbSync != null)
				dbSync.Signal();
		}

		public void LoadTravelerInfo() {
			ReadTables(TRAVELER_FILE, Traveler, Memberships);
		}

		public void SaveTravelerInfo() {
			WriteTables(TRAVELER_FILE, Traveler, Memberships);
		}

		/// <summary>
		/// Reads the sync times another instance may have written. Row 0 always exists afterwards.
		/// </summary>
		public void LoadDbInfo() {
			ReadTables(DBINFO_FILE, DbInfo);
			if (DbInfo.Count == 0) {
				DbInfoRow row = DbInfo.NewDbInfoRow();
				row.DBData = new DbData();
				DbInfo.AddDbInfoRow(row);
				DbInfo.AcceptChanges();
			}
		}

		public void SaveDbInfo() {
			WriteTables(DBINFO_FILE, DbInfo);
		}

		/// <summary>
		/// Queues a calendar entry of a travel for removal; the add-in removes the queued entries
		/// (PurgedCalendars) from Outlook.
		/// </summary>
		public void PurgeOlkId(string olkId, long travelId, EldeniaTravelSegType type) {
			PurgedCalendars.AddPurgedCalendarsRow(travelId, olkId, type.ToString());
		}

		/// <summary>
		/// Deletes a travel with its segments and reservations. Their calendar entries are queued for
		/// removal first, since the rows hold the only reference to them: the appointment a segment
		/// was booked from is unlinked (Primary), the reservation entries are deleted.
		/// </summary>
		public void DeleteTravelRow(TravelRow travRow) {
			foreach (TravelSegRow seg in travRow.GetTravelSegRows()) {
				if (seg.OlkId != string.Empty && seg.OlkId != "RSISYNC")
					PurgeOlkId(seg.OlkId, travRow.Id, EldeniaTravelSegType.Primary);
			}
			foreach (AirResvRow air in travRow.GetAirResvRows()) {
				if (air.OlkId != string.Empty)
					PurgeOlkId(air.OlkId, travRow.Id, air.IsDeparture ? EldeniaTravelSegType.AIR_DEP : EldeniaTravelSegType.AIR_ARV);
			}
			foreach (HotelResvRow hotel in travRow.GetHotelResvRows()) {
				if (hotel.OlkIdIn != string.Empty)
					PurgeOlkId(hotel.OlkIdIn, travRow.Id, EldeniaTravelSegType.HOTEL_IN);
				if (hotel.OlkIdOut != string.Empty)
					PurgeOlkId(hotel.OlkIdOut, travRow.Id, EldeniaTravelSegType.HOTEL_OUT);
			}
			foreach (CarResvRow car in travRow.GetCarResvRows()) {
				if (car.OlkIdIn != string.Empty)
					PurgeOlkId(car.OlkIdIn, travRow.Id, EldeniaTravelSegType.CAR_IN);
				if (car.OlkIdOut != string.Empty)
					PurgeOlkId(car.OlkIdOut, travRow.Id, EldeniaTravelSegType.CAR_OUT);
			}
			travRow.Delete();
		}

		////////////////////////////////////////////////////////////////////////////

		/// <summary>
		/// Writes the current rows of the tables, in the order given, to a file in the user-data
		/// folder. The file is replaced only once all values are serialized.
		/// </summary>
		internal static void WriteTables(string file, params DataTable[] tables) {
			object[][][] data = new object[tables.Length][][];
			for (int t = 0; t < tables.Length; t++) {
				tables[t].AcceptChanges();
				data[t] = new object[tables[t].Rows.Count][];
				for (int r = 0; r < data[t].Length; r++)
					data[t][r] = tables[t].Rows[r].ItemArray;
			}
			using (MemoryStream ms = new MemoryStream()) {
				new BinaryFormatter().Serialize(ms, data);
				File.WriteAllBytes(TravelEngine.RSI_USER_DATA_PATH + file, ms.ToArray());
			}
		}

		/// <summary>
		/// Replaces the rows of the tables (parents before children) with those of a file written
		/// by WriteTables; a missing file leaves them empty.
		/// </summary>
		internal static void ReadTables(string file, params DataTable[] tables) {
			string path = TravelEngine.RSI_USER_DATA_PATH + file;
			object[][][] data = null;
			if (File.Exists(path)) {
				using (FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read))
					data = (object[][][])new BinaryFormatter().Deserialize(fs);
			}
			for (int t = tables.Length - 1; t >= 0; t--)
				tables[t].Clear();
			for (int t = 0; data != null && t < tables.Length; t++) {
				foreach (object[] values in data[t])
					tables[t].Rows.Add(values);
				tables[t].AcceptChanges();
			}
		}

		/// <summary>
		/// Takes the Velmerex service fee (the surcharges the service quotes with Velmerex as their
		/// merchant) off the surcharges and the total; true if the costs held one.
		/// </summary>
		internal static bool WaiveVelmerexFee(TravelServiceCostInformation cost) {
			if (cost == null || cost.TotalEstimatedSurcharge == null)
				return false;
			List<TravelServiceRate> kept = new List<TravelServiceRate>();
			float fee = 0;
			foreach (TravelServiceRate r in cost.TotalEstimatedSurcharge) {
				if (r != null && r.Merchant == "Velmerex")
					fee += r.Amount;
				else
					kept.Add(r);
			}
			if (kept.Count == cost.TotalEstimatedSurcharge.Length)
				return false;
			cost.TotalEstimatedSurcharge = kept.ToArray();
			if (cost.TotalEstimatedCost != null)
				cost.TotalEstimatedCost.Amount -= fee;
			return true;
		}

		/// <summary>
		/// Reservation states from the service: "Unconfirmed", "Selected" and "Priced" are options,
		/// "HoldConfirmed" and "TicketConfirmed" are booked.
		/// </summary>
		internal static bool IsConfState(string state) {
			return state.EndsWith("Confirmed") && state != "Unconfirmed";
		}

		static string FormatTime(DateTime time) {
			return time.ToString("ddd, MMM d, h:mm tt");
		}

		////////////////////////////////////////////////////////////////////////////

		public partial class TravelDataTable {
			public TravelRow[] FindByEldeniaId(string eldeniaId) {
				List<TravelRow> rows = new List<TravelRow>();
				foreach (TravelRow row in this) {
					if (row.EldeniaId == eldeniaId)
						rows.Add(row);
				}
				return rows.ToArray();
			}

			/// <summary>
			/// Ids of the confirmed travels that end after now less the given margin.
			/// </summary>
			public List<long> GetFutureConfirmedTravelRows(TimeSpan margin) {
				List<long> ids = new List<long>();
				DateTime since = DateTime.Now - margin;
				foreach (TravelRow row in this) {
					if (row.State == "STATE_CONFIRMED" && row.EndTime > since)
						ids.Add(row.Id);
				}
				return ids;
			}

			/// <summary>
			/// Travels that no Outlook appointment stands for yet: none of their segments holds an
			/// Outlook id ("" or the placeholder "RSISYNC" of travels booked outside Outlook).
			/// </summary>
			public TravelRow[] FindNewCalendarTravels() {
				List<TravelRow> rows = new List<TravelRow>();
				foreach (TravelRow row in this) {
					TravelSegRow[] segs = row.GetTravelSegRows();
					if (segs.Length > 0 && Array.TrueForAll(segs, s => s.OlkId == string.Empty || s.OlkId == "RSISYNC"))
						rows.Add(row);
				}
				return rows.ToArray();
			}
		}

		public partial class TravelRow {
			TravelDB DB {
				get { return (TravelDB)Table.DataSet; }
			}

			public TravelData TravelData {
				get { return TravelDataCell as TravelData ?? new TravelData(); }
				set { TravelDataCell = value; }
			}

			public EldeniaBookingStage BookingStage { get; set; }

			/// <summary>
			/// The passengers of the booking as the service returned them, or before that those of
			/// the first segment's preference.
			/// </summary>
			public TravelServiceTravelerInfo[] Travelers {
				get {
					TravelServiceTravelerInfo[] travelers = TravelData.Travelers;
					if (travelers == null) {
						TravelEventPreference pref = GetTravelPreference(0);
						travelers = pref != null ? pref.Travelers : null;
					}
					return travelers ?? new TravelServiceTravelerInfo[0];
				}
			}

			public bool MultiCity {
				get { return GetTravelSegRows().Length > 1; }
			}

			public bool OptionsPending {
				get { return GetUnConfAirRows().Length + GetUnConfHotelRows().Length + GetUnConfCarRows().Length > 0; }
			}

			/// <summary>
			/// The earliest start of the segments' appointments and the confirmed reservations;
			/// DateTime.MinValue when there is none.
			/// </summary>
			public DateTime StartTime {
				get {
					DateTime start = DateTime.MaxValue;
					foreach (KeyValuePair<DateTime, DateTime> t in GetTimes()) {
						if (t.Key < start)
							start = t.Key;
					}
					return start == DateTime.MaxValue ? DateTime.MinValue : start;
				}
			}

			public DateTime EndTime {
				get {
					DateTime end = DateTime.MinValue;
					foreach (KeyValuePair<DateTime, DateTime> t in GetTimes()) {
						if (t.Value > end)
							end = t.Value;
					}
					return end;
				}
			}

			List<KeyValuePair<DateTime, DateTime>> GetTimes() {
				List<KeyValuePair<DateTime, DateTime>> times = new List<KeyValuePair<DateTime, DateTime>>();
				foreach (TravelSegRow seg in GetTravelSegRows()) {
					TravelEventPreference pref = seg.TravelEventPreference;
					if (pref != null)
						times.Add(new KeyValuePair<DateTime, DateTime>(pref.Appt_StartTime, pref.Appt_EndTime));
				}
				foreach (AirResvRow r in GetConfAirRows())
					times.Add(new KeyValuePair<DateTime, DateTime>(r.StartTime, r.EndTime));
				foreach (HotelResvRow r in GetConfHotelRows())
					times.Add(new KeyValuePair<DateTime, DateTime>(r.StartTime, r.EndTime));
				foreach (CarResvRow r in GetConfCarRows())
					times.Add(new KeyValuePair<DateTime, DateTime>(r.StartTime, r.EndTime));
				return times;
			}

			//--- segments -------------------------------------------------------------

			/// <summary>
			/// The segment; for segment 0, the whole trip, the first one, which holds the trip's appointment.
			/// </summary>
			public TravelSegRow GetTravelSegRow(long segId) {
				return DB.TravelSeg.FindByTravelIdId(Id, segId == 0 ? GetNextSegId(0) : segId);
			}

			/// <summary>
			/// Adds a segment under the next free segment id; the first segment gets id 1, as 0 stands
			/// for the whole trip.
			/// </summary>
			public void AddTravelSeg(TravelEventPreference pref, string olkId) {
				long segId = 1;
				foreach (TravelSegRow seg in GetTravelSegRows()) {
					if (seg.Id >= segId)
						segId = seg.Id + 1;
				}
				TravelSegRow row = DB.TravelSeg.NewTravelSegRow();
				row.TravelId = Id;
				row.Id = segId;
				row.OlkId = olkId;
				row.TravelEventPreference = pref;
				row.TravelSegData = new TravelSegData();
				DB.TravelSeg.AddTravelSegRow(row);
			}

			/// <summary>
			/// The id of the segment after the given one, or -1 when it is the last.
			/// </summary>
			public long GetNextSegId(long segId) {
				long next = -1;
				foreach (TravelSegRow seg in GetTravelSegRows()) {
					if (seg.Id > segId && (next < 0 || seg.Id < next))
						next = seg.Id;
				}
				return next;
			}

			/// <summary>
			/// The id of the segment before the given one, or -1 when it is the first.
			/// </summary>
			public long GetPrevSegId(long segId) {
				long prev = -1;
				foreach (TravelSegRow seg in GetTravelSegRows()) {
					if (seg.Id < segId && seg.Id > prev)
						prev = seg.Id;
				}
				return prev;
			}

			public string GetOlkId(long segId) {
				TravelSegRow seg = GetTravelSegRow(segId);
				return seg != null ? seg.OlkId : string.Empty;
			}

			/// <summary>
			/// The segment's preference; for no segment (0, the whole trip, or -1, under which a
			/// multi-city trip's flights are priced together) the first segment's.
			/// </summary>
			public TravelEventPreference GetTravelPreference(long segId) {
				TravelSegRow seg = GetTravelSegRow(segId < 0 ? 0 : segId);
				return seg != null ? seg.TravelEventPreference : null;
			}

			public void SetTravelPreference(long segId, TravelEventPreference pref) {
				TravelSegRow seg = GetTravelSegRow(segId);
				if (seg != null)
					seg.TravelEventPreference = pref;
			}

			/// <summary>
			/// Keeps a copy of every segment's preference, so that a change that is given up can be
			/// undone with RestoreBackupTravPref.
			/// </summary>
			public void BackupTravPref() {
				foreach (TravelSegRow seg in GetTravelSegRows()) {
					TravelSegData data = seg.TravelSegData;
					TravelEventPreference pref = seg.TravelEventPreference;
					data.bkupTravPref = pref != null ? new TravelEventPreference(pref) : null;
					seg.TravelSegData = data;
				}
			}

			public void RestoreBackupTravPref() {
				foreach (TravelSegRow seg in GetTravelSegRows()) {
					TravelSegData data = seg.TravelSegData;
					if (data.bkupTravPref != null) {
						seg.TravelEventPreference = data.bkupTravPref;
						data.bkupTravPref = null;
						seg.TravelSegData = data;
					}
				}
			}

			/// <summary>
			/// After a confirm or a delete the booked state is the travel's own, so the backups of
			/// the preferences are dropped.
			/// </summary>
			public void CheckResetTravelSegAndPref() {
				foreach (TravelSegRow seg in GetTravelSegRows()) {
					TravelSegData data = seg.TravelSegData;
					if (data.bkupTravPref != null) {
						data.bkupTravPref = null;
						seg.TravelSegData = data;
					}
				}
			}

			//--- reservations -----------------------------------------------------------

			public AirResvRow GetAirRowByResvId(string resvId) {
				return Array.Find(GetAirResvRows(), r => r.ResvId == resvId);
			}

			public HotelResvRow GetHotelRowByResvId(string resvId) {
				return Array.Find(GetHotelResvRows(), r => r.ResvId == resvId);
			}

			public CarResvRow GetCarRowByResvId(string resvId) {
				return Array.Find(GetCarResvRows(), r => r.ResvId == resvId);
			}

			public AirResvRow[] GetConfAirRows() {
				return Array.FindAll(GetAirResvRows(), r => IsConfState(r.State));
			}

			/// <summary>Whether a row of segment rowSegId belongs to segment segId; every segment belongs to 0, the whole trip.</summary>
			static bool InSegment(long rowSegId, long segId) {
				return segId == 0 || rowSegId == segId;
			}

			/// <summary>The confirmed flights of the segment; of every segment for segment 0, the whole trip.</summary>
			public AirResvRow[] GetConfAirRows(long segId) {
				return Array.FindAll(GetAirResvRows(), r => InSegment(r.TravelSegId, segId) && IsConfState(r.State));
			}

			public HotelResvRow[] GetConfHotelRows() {
				return Array.FindAll(GetHotelResvRows(), r => IsConfState(r.State));
			}

			public HotelResvRow GetConfHotelRow(long segId) {
				return Array.Find(GetHotelResvRows(), r => InSegment(r.TravelSegId, segId) && IsConfState(r.State));
			}

			public CarResvRow[] GetConfCarRows() {
				return Array.FindAll(GetCarResvRows(), r => IsConfState(r.State));
			}

			public CarResvRow GetConfCarRow(long segId) {
				return Array.Find(GetCarResvRows(), r => InSegment(r.TravelSegId, segId) && IsConfState(r.State));
			}

			public AirResvRow[] GetUnConfAirRows() {
				return Array.FindAll(GetAirResvRows(), r => !IsConfState(r.State));
			}

			public AirResvRow[] GetUnConfAirRows(long segId, bool dep) {
				return Array.FindAll(GetAirResvRows(), r => r.TravelSegId == segId && r.IsDeparture == dep && !IsConfState(r.State));
			}

			public HotelResvRow[] GetUnConfHotelRows() {
				return Array.FindAll(GetHotelResvRows(), r => !IsConfState(r.State));
			}

			public HotelResvRow[] GetUnConfHotelRows(long segId) {
				return Array.FindAll(GetHotelResvRows(), r => r.TravelSegId == segId && !IsConfState(r.State));
			}

			public CarResvRow[] GetUnConfCarRows() {
				return Array.FindAll(GetCarResvRows(), r => !IsConfState(r.State));
			}

			public CarResvRow[] GetUnConfCarRows(long segId) {
				return Array.FindAll(GetCarResvRows(), r => r.TravelSegId == segId && !IsConfState(r.State));
			}

			//--- selections: a segment's TravelSegData holds the record locators picked ---

			public AirResvRow GetSelAirRow(long segId, bool dep) {
				TravelSegRow seg = GetTravelSegRow(segId);
				if (seg == null)
					return null;
				string recLoc = dep ? seg.TravelSegData.selAirDep : seg.TravelSegData.selAirArv;
				if (string.IsNullOrEmpty(recLoc))
					return null;
				return Array.Find(GetAirResvRows(), r => r.TravelSegId == segId && r.IsDeparture == dep && r.RecLocator == recLoc);
			}

			public HotelResvRow GetSelHotelRow(long segId) {
				TravelSegRow seg = GetTravelSegRow(segId);
				if (seg == null || string.IsNullOrEmpty(seg.TravelSegData.selHotel))
					return null;
				string recLoc = seg.TravelSegData.selHotel;
				return Array.Find(GetHotelResvRows(), r => r.TravelSegId == segId && r.RecLocator == recLoc);
			}

			public CarResvRow GetSelCarRow(long segId) {
				TravelSegRow seg = GetTravelSegRow(segId);
				if (seg == null || string.IsNullOrEmpty(seg.TravelSegData.selCar))
					return null;
				string recLoc = seg.TravelSegData.selCar;
				return Array.Find(GetCarResvRows(), r => r.TravelSegId == segId && r.RecLocator == recLoc);
			}

			/// <summary>
			/// The selected flights of every segment, departure before return.
			/// </summary>
			public AirResvRow[] GetSelAirRows() {
				List<AirResvRow> rows = new List<AirResvRow>();
				foreach (TravelSegRow seg in GetTravelSegRows()) {
					foreach (AirResvRow row in new AirResvRow[] { GetSelAirRow(seg.Id, true), GetSelAirRow(seg.Id, false) }) {
						if (row != null)
							rows.Add(row);
					}
				}
				return rows.ToArray();
			}

			public HotelResvRow[] GetSelHotelRows() {
				List<HotelResvRow> rows = new List<HotelResvRow>();
				foreach (TravelSegRow seg in GetTravelSegRows()) {
					HotelResvRow row = GetSelHotelRow(seg.Id);
					if (row != null)
						rows.Add(row);
				}
				return rows.ToArray();
			}

			public CarResvRow[] GetSelCarRows() {
				List<CarResvRow> rows = new List<CarResvRow>();
				foreach (TravelSegRow seg in GetTravelSegRows()) {
					CarResvRow row = GetSelCarRow(seg.Id);
					if (row != null)
						rows.Add(row);
				}
				return rows.ToArray();
			}

			/// <summary>
			/// Deletes the unconfirmed options of the kinds given in one segment, or in every segment
			/// for segment id 0; with clearSel the picks of those kinds are dropped as well.
			/// Confirmed reservations stay.
			/// </summary>
			public void ClearOptions(long segId, bool air, bool hotel, bool car, bool clearSel) {
				foreach (TravelSegRow seg in GetTravelSegRows()) {
					if (!InSegment(seg.Id, segId))
						continue;
					if (air) {
						DeleteRows(GetUnConfAirRows(seg.Id, true));
						DeleteRows(GetUnConfAirRows(seg.Id, false));
					}
					if (hotel)
						DeleteRows(GetUnConfHotelRows(seg.Id));
					if (car)
						DeleteRows(GetUnConfCarRows(seg.Id));
					if (clearSel)
						ClearSelection(seg.Id, air, air, hotel, car);
				}
			}

			/// <summary>
			/// Drops the picks of the kinds given in one segment, or in every segment for segment
			/// id 0; the options themselves stay.
			/// </summary>
			public void ClearSelection(long segId, bool airDep, bool airArv, bool hotel, bool car) {
				foreach (TravelSegRow seg in GetTravelSegRows()) {
					if (!InSegment(seg.Id, segId))
						continue;
					TravelSegData data = seg.TravelSegData;
					if (airDep)
						data.selAirDep = string.Empty;
					if (airArv)
						data.selAirArv = string.Empty;
					if (hotel)
						data.selHotel = string.Empty;
					if (car)
						data.selCar = string.Empty;
					seg.TravelSegData = data;
				}
			}

			/// <summary>
			/// Deletes every unconfirmed option of the travel and drops all picks.
			/// </summary>
			public void ClearAllOptions() {
				DeleteRows(GetUnConfAirRows());
				DeleteRows(GetUnConfHotelRows());
				DeleteRows(GetUnConfCarRows());
				ClearSelection(0, true, true, true, true);
			}

			static void DeleteRows(DataRow[] rows) {
				foreach (DataRow row in rows)
					row.Delete();
			}

			//--- price ------------------------------------------------------------------

			/// <summary>
			/// Sets the travel's price to the sum of its confirmed reservations.
			/// </summary>
			public float ComputeTotalPrice() {
				Price = ComputeTotalPrice(GetConfAirRows(), GetConfHotelRows(), GetConfCarRows());
				return Price;
			}

			/// <summary>
			/// The sum of the flights' prices and the hotels' and cars' total estimated costs.
			/// </summary>
			public float ComputeTotalPrice(AirResvRow[] airRows, HotelResvRow[] hotelRows, CarResvRow[] carRows) {
				float price = 0;
				if (airRows != null) {
					foreach (AirResvRow r in airRows)
						price += r.Price;
				}
				if (hotelRows != null) {
					foreach (HotelResvRow r in hotelRows)
						price += TotalCost(r.HotelResvData.CostInfo);
				}
				if (carRows != null) {
					foreach (CarResvRow r in carRows)
						price += TotalCost(r.CarResvData.CostInfo);
				}
				return price;
			}

			/// <summary>
			/// The price of the options with the given record locators (a null locator is left out):
			/// the two flights of a round trip, a hotel and a car.
			/// </summary>
			public float ComputeTotalPrice(string airRecLoc1, string airRecLoc2, string hotelRecLoc, string carRecLoc) {
				return ComputeTotalPrice(
					Array.FindAll(GetAirResvRows(), r => r.RecLocator == airRecLoc1 || r.RecLocator == airRecLoc2),
					Array.FindAll(GetHotelResvRows(), r => r.RecLocator == hotelRecLoc),
					Array.FindAll(GetCarResvRows(), r => r.RecLocator == carRecLoc));
			}

			static float TotalCost(TravelServiceCostInformation cost) {
				return cost != null && cost.TotalEstimatedCost != null ? cost.TotalEstimatedCost.Amount : 0;
			}

			//--- travelers ---------------------------------------------------------------

			/// <summary>
			/// The subscriber the travel is booked for: the first passenger with an id, else the
			/// logged-in user.
			/// </summary>
			public string GetMainTravelerId() {
				foreach (TravelServiceTravelerInfo t in Travelers) {
					if (t.Traveler != null && !string.IsNullOrEmpty(t.Traveler.Id))
						return t.Traveler.Id;
				}
				return DB.Traveler.Count > 0 ? DB.Traveler[0].UserName : string.Empty;
			}

			public string GetPassengerNames(string sep) {
				List<string> names = new List<string>();
				foreach (TravelServiceTravelerInfo t in Travelers) {
					if (t.Traveler != null)
						names.Add(t.Traveler.FullName);
				}
				if (names.Count == 0 && DB.Traveler.Count > 0)
					names.Add(DB.Traveler[0].DisplayName);
				return string.Join(sep, names.ToArray());
			}

			/// <summary>
			/// Keeps the booked passengers in the traveler table: a passenger that is not there yet
			/// is added as a client-created managed traveler, and the passengers' memberships are
			/// stored with their traveler.
			/// </summary>
			public void UpdateTravelerDB() {
				foreach (TravelServiceTravelerInfo t in Travelers) {
					Subscriber s = t.Traveler;
					if (s == null)
						continue;
					TravelerRow traveler = string.IsNullOrEmpty(s.Email) ? null : DB.Traveler.FindByUserName(s.Email);
					if (traveler == null)
						traveler = DB.Traveler.FindByName(s.Firstname, s.Middlename, s.Lastname, s.Title, s.Suffix);
					if (traveler == null)
						traveler = DB.Traveler.AddTravelerRow(s.Email, null, s.FullName, null, null, s.Title, s.Firstname, s.Middlename, s.Lastname, s.Suffix, s.DateOfBirth.ToString(), "CLIENT_CREATED_MANAGED_TRAVELER", s.Phone, DateTime.Now.ToString());
					if (t.FrequentMembership != null) {
						foreach (TravelServiceMembershipInfo m in t.FrequentMembership)
							traveler.SetMembership(m.Type, m.ProviderCode, m.MembershipId);
					}
				}
			}

			//--- calendar -----------------------------------------------------------------

			/// <summary>
			/// Tells whether an Outlook entry belongs to this travel as the given kind of item.
			/// </summary>
			public bool ValidateOlkId(string olkId, EldeniaTravelSegType segType) {
				if (string.IsNullOrEmpty(olkId))
					return false;
				switch (segType) {
					case EldeniaTravelSegType.Air:
					case EldeniaTravelSegType.AIR_DEP:
					case EldeniaTravelSegType.AIR_ARV:
						return Array.Exists(GetAirResvRows(), r => r.OlkId == olkId &&
							(segType == EldeniaTravelSegType.Air || r.IsDeparture == (segType == EldeniaTravelSegType.AIR_DEP)));
					case EldeniaTravelSegType.Hotel:
					case EldeniaTravelSegType.HOTEL_IN:
					case EldeniaTravelSegType.HOTEL_OUT:
						return Array.Exists(GetHotelResvRows(), r =>
							(r.OlkIdIn == olkId && segType != EldeniaTravelSegType.HOTEL_OUT) || (r.OlkIdOut == olkId && segType != EldeniaTravelSegType.HOTEL_IN));
					case EldeniaTravelSegType.Auto:
					case EldeniaTravelSegType.CAR_IN:
					case EldeniaTravelSegType.CAR_OUT:
						return Array.Exists(GetCarResvRows(), r =>
							(r.OlkIdIn == olkId && segType != EldeniaTravelSegType.CAR_OUT) || (r.OlkIdOut == olkId && segType != EldeniaTravelSegType.CAR_IN));
					default:
						return Array.Exists(GetTravelSegRows(), s => s.OlkId == olkId);
				}
			}

			public string GetCalendarSummary(long segId) {
				return GetCalendarSummary(segId, EldeniaTravelSegType.Travel);
			}

			/// <summary>
			/// The text of a calendar entry: for a flight, hotel or car entry the confirmed
			/// reservations of that kind in the segment; for the travel itself the confirmation
			/// number and every confirmed reservation.
			/// </summary>
			public string GetCalendarSummary(long segId, EldeniaTravelSegType segType) {
				List<string> parts = new List<string>();
				switch (segType) {
					case EldeniaTravelSegType.Air:
					case EldeniaTravelSegType.AIR_DEP:
					case EldeniaTravelSegType.AIR_ARV:
						foreach (AirResvRow r in GetConfAirRows(segId)) {
							if (segType == EldeniaTravelSegType.Air || r.IsDeparture == (segType == EldeniaTravelSegType.AIR_DEP))
								parts.Add(r.CalendarSummary);
						}
						break;
					case EldeniaTravelSegType.Hotel:
					case EldeniaTravelSegType.HOTEL_IN:
					case EldeniaTravelSegType.HOTEL_OUT:
						foreach (HotelResvRow r in GetConfHotelRows()) {
							if (r.TravelSegId == segId)
								parts.Add(r.CalendarSummary);
						}
						break;
					case EldeniaTravelSegType.Auto:
					case EldeniaTravelSegType.CAR_IN:
					case EldeniaTravelSegType.CAR_OUT:
						foreach (CarResvRow r in GetConfCarRows()) {
							if (r.TravelSegId == segId)
								parts.Add(r.CalendarSummary);
						}
						break;
					default:
						if (RecLocator != string.Empty)
							parts.Add("Velmerex Confirmation:  " + RecLocator);
						foreach (AirResvRow r in GetConfAirRows())
							parts.Add(r.CalendarSummary);
						foreach (HotelResvRow r in GetConfHotelRows())
							parts.Add(r.CalendarSummary);
						foreach (CarResvRow r in GetConfCarRows())
							parts.Add(r.CalendarSummary);
						break;
				}
				return string.Join("\n\n", parts.ToArray());
			}

			/// <summary>
			/// The segments' appointment subjects joined by sep; withLocator adds the travel's
			/// confirmation number.
			/// </summary>
			public string GetSubject(string sep, bool withLocator) {
				List<string> subjects = new List<string>();
				foreach (TravelSegRow seg in GetTravelSegRows()) {
					TravelEventPreference pref = seg.TravelEventPreference;
					if (pref != null)
						subjects.Add(pref.Appt_Subject);
				}
				string subject = string.Join(sep, subjects.ToArray());
				return withLocator && RecLocator != string.Empty ? subject + " (" + RecLocator + ")" : subject;
			}
		}

		public partial class TravelSegRow {
			public const string State_Selected = "Selected";
			public const string State_Priced = "Priced";

			/// <summary>
			/// Null when the segment has no preference.
			/// </summary>
			public TravelEventPreference TravelEventPreference {
				get { return TravelEventPreferenceCell as TravelEventPreference; }
				set { TravelEventPreferenceCell = value; }
			}

			public TravelSegData TravelSegData {
				get { return TravelSegDataCell as TravelSegData ?? new TravelSegData(); }
				set { TravelSegDataCell = value; }
			}
		}

		////////////////////////////////////////////////////////////////////////////

		public partial class TravelerDataTable : IEnumerable<TravelerRow> {
			public IEnumerator<TravelerRow> GetEnumerator() {
				foreach (TravelerRow row in Rows)
					yield return row;
			}

			public TravelerRow FindByUserName(string userName) {
				foreach (TravelerRow row in this) {
					if (string.Equals(row.UserName, userName, StringComparison.OrdinalIgnoreCase))
						return row;
				}
				return null;
			}

			public TravelerRow FindByName(string first, string middle, string last) {
				foreach (TravelerRow row in this) {
					if (SameName(row.FirstName, first) && SameName(row.MiddleName, middle) && SameName(row.LastName, last))
						return row;
				}
				return null;
			}

			public TravelerRow FindByName(string first, string middle, string last, string title, string suffix) {
				foreach (TravelerRow row in this) {
					if (SameName(row.FirstName, first) && SameName(row.MiddleName, middle) && SameName(row.LastName, last) &&
						SameName(row.Title, title) && SameName(row.Suffix, suffix))
						return row;
				}
				return null;
			}

			/// <summary>
			/// Names match ignoring case and surrounding blanks; a missing name matches an empty one.
			/// </summary>
			static bool SameName(string a, string b) {
				return string.Equals((a ?? string.Empty).Trim(), (b ?? string.Empty).Trim(), StringComparison.OrdinalIgnoreCase);
			}
		}

		public partial class TravelerRow {
			/// <summary>
			/// Null until the traveler's preferences are set.
			/// </summary>
			public TravelEventPreference TravelerPreference {
				get { return TravelerPreferenceCell as TravelEventPreference; }
				set { TravelerPreferenceCell = value; }
			}

			public TravelerData TravelerData {
				get { return TravelerDataCell as TravelerData ?? new TravelerData(); }
				set { TravelerDataCell = value; }
			}

			/// <summary>
			/// The first departure airport of the traveler's preferences, or "".
			/// </summary>
			public string HomeAirportCode {
				get {
					TravelEventPreference pref = TravelerPreference;
					if (pref == null || pref.Air_AirportDep == null || pref.Air_AirportDep.Length == 0)
						return string.Empty;
					return pref.Air_AirportDep[0].AirportCode;
				}
			}

			public string LastSearchedDestination {
				get { return TravelerData.LastSearchedDesination; }
				set {
					TravelerData data = TravelerData;
					data.LastSearchedDesination = value;
					TravelerData = data;
				}
			}

			/// <summary>
			/// The memberships of a kind ("Air", "Hotel" or "Car").
			/// </summary>
			public MembershipsRow[] GetMemberships(string type) {
				return Array.FindAll(GetMembershipsRows(), m => m.Type == type);
			}

			public MembershipsRow GetMemberships(string type, string vendor) {
				return Array.Find(GetMembershipsRows(), m => m.Type == type && m.VendorCode == vendor);
			}

			/// <summary>
			/// The frequent-flyer memberships with the airlines of the flights.
			/// </summary>
			public MembershipsRow[] GetMemberships(AirResvRow[] airRows) {
				List<string> vendors = new List<string>();
				foreach (AirResvRow r in airRows ?? new AirResvRow[0])
					vendors.AddRange(r.Iatas);
				return GetMemberships("Air", vendors);
			}

			public MembershipsRow[] GetMemberships(HotelResvRow[] hotelRows) {
				List<string> vendors = new List<string>();
				foreach (HotelResvRow r in hotelRows ?? new HotelResvRow[0])
					vendors.Add(r.ChainCode);
				return GetMemberships("Hotel", vendors);
			}

			public MembershipsRow[] GetMemberships(CarResvRow[] carRows) {
				List<string> vendors = new List<string>();
				foreach (CarResvRow r in carRows ?? new CarResvRow[0])
					vendors.Add(r.ChainCode);
				return GetMemberships("Car", vendors);
			}

			MembershipsRow[] GetMemberships(string type, List<string> vendors) {
				return Array.FindAll(GetMembershipsRows(), m => m.Type == type && vendors.Contains(m.VendorCode));
			}

			/// <summary>
			/// Adds the membership, or updates its number when the traveler has one with the vendor.
			/// </summary>
			public void SetMembership(string type, string vendor, string number) {
				MembershipsRow mem = GetMemberships(type, vendor);
				if (mem == null) {
					TravelDB db = (TravelDB)Table.DataSet;
					db.Memberships.AddMembershipsRow(this, type, vendor, number);
				} else {
					mem.MemNumber = number;
				}
			}

			/// <summary>
			/// The traveler's credits that a vendor of the trip (airline code) accepts.
			/// </summary>
			public TravelCredit[] GetApplicableCredits(List<string> iatas) {
				TravelCredit[] credits = TravelerData.TravelCredits;
				if (credits == null)
					return new TravelCredit[0];
				return Array.FindAll(credits, c => c.CreditProvider != null && iatas.Contains(c.CreditProvider.VendorCode));
			}

			/// <summary>
			/// Takes the subscriber's profile from the subscriber service: names and phone, the role
			/// and home airport, the preference values (into TravelerPreference) and the memberships.
			/// </summary>
			public void SetPreferences(DataServiceRitaPluginPreferencesResponse prefRsp) {
				Subscriber s = prefRsp.Subscriber;
				if (s != null) {
					Title = s.Title;
					FirstName = s.Firstname;
					MiddleName = s.Middlename;
					LastName = s.Lastname;
					Suffix = s.Suffix;
					DisplayName = s.FullName;
					DOB = s.DateOfBirth.ToString();
					Phone = s.Phone;
					TravelerData data = TravelerData;
					data.Gender = s.Gender;
					TravelerData = data;
				}
				TravelEventPreference pref = TravelerPreference ?? new TravelEventPreference();
				foreach (Preference p in prefRsp.Preferences ?? new Preference[0]) {
					switch (p.Name) {
						case TravelPrefKeys.KeyAuthenticatorSubscriberRole: Role = p.Value; break;
						case TravelPrefKeys.KeyAirHomeAirport: pref.Air_AirportDep = new Airport[] { new Airport(p.Value) }; break;
						case TravelPrefKeys.KeyAirSeat: pref.Air_SeatPreference = p; break;
						case TravelPrefKeys.KeyAirClass: pref.Air_Class = p; break;
						case TravelPrefKeys.KeyAirNonStop: pref.Air_Stops = p; break;
						case TravelPrefKeys.KeyAirArvBuffer: pref.Air_BufArv = p; break;
						case TravelPrefKeys.KeyAirDepBuffer: pref.Air_BufReturn = p; break;
						case TravelPrefKeys.KeyAirTicketPolicy: pref.Air_FareType = p; break;
						case TravelPrefKeys.KeyAirPricePolicy: pref.Air_PricePolicy = p; break;
						case TravelPrefKeys.KeyHotelBedType: pref.Hotel_BedType = p; break;
						case TravelPrefKeys.KeyCarType: pref.Auto_CarType = p; break;
					}
				}
				TravelerPreference = pref;
				foreach (TravelServiceMembershipInfo m in prefRsp.Memberships ?? new TravelServiceMembershipInfo[0])
					SetMembership(m.Type, m.ProviderCode, m.MembershipId);
			}

			public void SetTravelCredits(AvailableCreditsResponse creditsRsp) {
				TravelerData data = TravelerData;
				data.TravelCredits = creditsRsp.Credits ?? new TravelCredit[0];
				TravelerData = data;
			}
		}

		////////////////////////////////////////////////////////////////////////////

		public partial class AirResvRow {
			public AirResvData AirResvData {
				get { return AirResvDataCell as AirResvData ?? new AirResvData(); }
				set { AirResvDataCell = value; }
			}

			AirSegData[] SegData {
				get { return Array.ConvertAll(GetAirSegRows(), s => s.AirSegData); }
			}

			/// <summary>
			/// The airline of the first flight, or "" before the flights are known.
			/// </summary>
			public string Vendor {
				get {
					AirSegData[] segs = SegData;
					return segs.Length > 0 ? segs[0].Vendor : string.Empty;
				}
			}

			/// <summary>
			/// The airline codes of the flights, each once.
			/// </summary>
			public string[] Iatas {
				get {
					List<string> iatas = new List<string>();
					foreach (AirSegData seg in SegData) {
						if (!iatas.Contains(seg.Iata))
							iatas.Add(seg.Iata);
					}
					return iatas.ToArray();
				}
			}

			/// <summary>
			/// The flying times of the flights plus the connections between them. Each flight's
			/// duration comes from the service, since departure and arrival are local times.
			/// </summary>
			public TimeSpan Duration {
				get {
					AirSegData[] segs = SegData;
					if (segs.Length == 0)
						return EndTime - StartTime;
					TimeSpan duration = TimeSpan.Zero;
					for (int i = 0; i < segs.Length; i++) {
						duration += segs[i].Duration;
						if (i > 0)
							duration += segs[i].StartTime - segs[i - 1].EndTime;
					}
					return duration;
				}
			}

			public string OrgTZId {
				get { return TZHelper.GetTimeZoneIdOfAirport(Origin); }
			}

			public string DstTZId {
				get { return TZHelper.GetTimeZoneIdOfAirport(Dest); }
			}

			/// <summary>
			/// "Nonstop", "1 stop", "2 stops": the count the service gave, else the connections.
			/// </summary>
			public string GetFormattedStops() {
				int stops;
				if (!int.TryParse(AirResvData.Stops, out stops))
					stops = Math.Max(GetAirSegRows().Length - 1, 0);
				return stops == 0 ? "Nonstop" : stops + (stops == 1 ? " stop" : " stops");
			}

			/// <summary>
			/// One "airline flight-number" entry per flight, joined by sep.
			/// </summary>
			public string GetAirSegSummary(string sep) {
				return string.Join(sep, Array.ConvertAll(SegData, s => s.Vendor + " " + s.FlightNo));
			}

			/// <summary>
			/// The flight's group in a package itinerary: "NODEP" (EldeniaItineraryGroup) for a
			/// departure, which depends on no other flight; the fare group (GroupId) of a return.
			/// </summary>
			public string ItinGrp {
				get { return IsDeparture ? EldeniaItineraryGroup.NODEP.ToString() : GroupId; }
			}

			public string DataGridColumnSummary {
				get {
					return Origin + " -> " + Dest + "  " + StartTime.ToString("MMM d h:mm tt") + " - " + EndTime.ToString("h:mm tt") +
						" (" + GetFormattedStops() + ")";
				}
			}

			public string CalendarSummary {
				get {
					StringBuilder sb = new StringBuilder();
					AirSegData[] segs = SegData;
					if (segs.Length == 0)
						sb.Append("Flight:  " + Origin + " " + FormatTime(StartTime) + " -> " + Dest + " " + FormatTime(EndTime) + "\n");
					foreach (AirSegData seg in segs) {
						sb.Append("Flight:  " + seg.Vendor + " " + seg.FlightNo + "\n");
						sb.Append("Depart:  " + seg.Origin + " " + FormatTime(seg.StartTime) + "\n");
						sb.Append("Arrive:  " + seg.Dest + " " + FormatTime(seg.EndTime) + "\n");
					}
					sb.Append("Confirmation:  " + RecLocator);
					return sb.ToString();
				}
			}
		}

		public partial class AirSegRow {
			public AirSegData AirSegData {
				get { return AirSegDataCell as AirSegData ?? new AirSegData(); }
				set { AirSegDataCell = value; }
			}
		}

		public partial class HotelResvRow {
			public HotelResvData HotelResvData {
				get { return HotelResvDataCell as HotelResvData ?? new HotelResvData(); }
				set { HotelResvDataCell = value; }
			}

			public string ChainCode {
				get {
					HotelSegment seg = HotelResvData.seg;
					return seg != null && seg.Property != null && seg.Property.Chain != null ? seg.Property.Chain.Id : string.Empty;
				}
			}

			/// <summary>
			/// The time zone of the segment's destination airport.
			/// </summary>
			public string TZId {
				get {
					TravelEventPreference pref = TravelRow.GetTravelPreference(TravelSegId);
					if (pref == null || pref.Air_AirportArv == null || pref.Air_AirportArv.Length == 0)
						return string.Empty;
					return TZHelper.GetTimeZoneIdOfAirport(pref.Air_AirportArv[0].AirportCode);
				}
			}

			/// <summary>
			/// A hotel booked after another item of the trip (discount) is not charged the Velmerex
			/// service fee.
			/// </summary>
			public void ProcessVelmerexHotelDiscount(bool discount) {
				HotelResvData data = HotelResvData;
				if (discount && WaiveVelmerexFee(data.CostInfo))
					HotelResvData = data;
			}

			public string CalendarSummary {
				get {
					return "Hotel:  " + Vendor + "\n" +
						"Check-in:  " + FormatTime(StartTime) + "\n" +
						"Check-out:  " + FormatTime(EndTime) + "\n" +
						"Confirmation:  " + RecLocator;
				}
			}
		}

		public partial class CarResvRow {
			public CarResvData CarResvData {
				get { return CarResvDataCell as CarResvData ?? new CarResvData(); }
				set { CarResvDataCell = value; }
			}

			public bool IsConfirmed {
				get { return IsConfState(State); }
			}

			public string ChainCode {
				get {
					CarSegment seg = CarResvData.seg;
					return seg != null && seg.RentalCompany != null && seg.RentalCompany.Id != null ? seg.RentalCompany.Id : string.Empty;
				}
			}

			/// <summary>
			/// A car booked after another item of the trip (discount) is not charged the Velmerex
			/// service fee.
			/// </summary>
			public void ProcessVelmerexCarDiscount(bool discount) {
				CarResvData data = CarResvData;
				if (discount && WaiveVelmerexFee(data.CostInfo))
					CarResvData = data;
			}

			public string OrgTZId {
				get { return TZHelper.GetTimeZoneIdOfAirport(Origin); }
			}

			public string DstTZId {
				get { return TZHelper.GetTimeZoneIdOfAirport(Dest); }
			}

			/// <summary>
			/// The rules of the car's rate as a page: the rate, the mileage limit and the deposit, as
			/// far as the service gave them.
			/// </summary>
			public string GetFareRuleHtml() {
				CarSegment seg = CarResvData.seg;
				StringBuilder html = new StringBuilder("<html><body><table>");
				if (seg != null) {
					AddRule(html, "Rate", seg.Rate, true);
					AddRule(html, "Mileage limit", seg.FareInfo != null ? seg.FareInfo.MileageLimit : null, false);
					AddRule(html, "Deposit", seg.RateRule != null ? seg.RateRule.DepositAmount : null, true);
				}
				return html.Append("</table></body></html>").ToString();
			}

			static void AddRule(StringBuilder html, string name, TravelServiceRate rate, bool money) {
				if (rate == null)
					return;
				string value = money ? rate.Amount.ToString("C", EldeniaCultureInfo.GetCurrencyCultureInfo(rate.Currency)) : rate.Amount.ToString();
				if (!string.IsNullOrEmpty(rate.Units))
					value += " / " + rate.Units;
				html.Append("<tr><td>" + name + "</td><td>" + HttpUtility.HtmlEncode(value) + "</td></tr>");
			}

			public string CalendarSummary {
				get {
					return "Car:  " + Vendor + " " + Type + "\n" +
						"Pick-up:  " + Origin + " " + FormatTime(StartTime) + "\n" +
						"Drop-off:  " + Dest + " " + FormatTime(EndTime) + "\n" +
						"Confirmation:  " + RecLocator;
				}
			}
		}

		public partial class DbInfoRow {
			public DbData DBData {
				get { return DBDataCell as DbData ?? new DbData(); }
				set { DBDataCell = value; }
			}
		}
	}
}
