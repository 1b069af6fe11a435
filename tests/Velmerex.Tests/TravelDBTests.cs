/*
 * Defines the serial "Data sets" collection and its fixture, which loads TravelEngine.TC and
 * TravelEngine.DB over a new user-data folder. It then tests TravelDB itself: saving and loading
 * every object column, sorting reservations into confirmed, unconfirmed and selected ones, walking
 * segments, totalling prices, clearing options, writing calendar summaries, validating calendar
 * ids, queuing purged calendar entries, deleting, and the save signal between the two modules.
 * Every test starts from a data set that was emptied, flushed and read back from disk. The helpers
 * build rows by hand, linking each reservation to its travel and segment through TravelId and
 * TravelSegId.
 */
using System;
using System.IO;
using System.Threading;
using SelvoTix;
using TravelService;
using Xunit;

namespace Velmerex.Tests {
	// TravelEngine.DB and TravelEngine.TC are the program's shared data sets, so the tests that use
	// them run alone, one after another, over one user-data folder.
	[CollectionDefinition("Data sets", DisableParallelization = true)]
	public class DataSetCollection : ICollectionFixture<DataSetFixture> { }

	// Loads the data sets as TravelEngine.Init does. The user data go to a new folder, and the
	// resources are read beside SelvoTix.dll where the build put them (the test host runs a shadow
	// copy). TravelDB is made on a thread of its own, so that a reload signalled by DBSync runs on
	// the thread pool: no thread of the test host pumps window messages.
	public class DataSetFixture : IDisposable {
		/// <summary>
		/// A new GUID per run keeps runs from sharing data; Dispose deletes the folder with
		/// everything in it.
		/// </summary>
		readonly string userData = Path.Combine(Path.GetTempPath(), "VelmerexTests-" + Guid.NewGuid().ToString("N"));

		public DataSetFixture() {
			// CodeBase is a URI; LocalPath turns it into a file path.
			string dir = Path.GetDirectoryName(new Uri(typeof(TravelEngine).Assembly.CodeBase).LocalPath);
			TravelEngine.RSI_RESOURCE_PATH = dir + "\\Resources";
			TravelEngine.RSI_USER_DATA_PATH = userData + "\\";
			Directory.CreateDirectory(TravelEngine.RSI_USER_DATA_PATH);
			TravelEngine.TC = new TravelCollections();
			TravelEngine.TC.Load();
			Thread load = new Thread(() => {
				TravelEngine.DB = new TravelDB();
				TravelEngine.DB.Load();
			});
			load.Start();
			// Join makes the fixture wait until DB is loaded, so no test can start before it.
			load.Join();
		}

		public void Dispose() {
			Directory.Delete(userData, true);
		}
	}

	[Collection("Data sets")]
	public class TravelDBTests {
		/// <summary>
		/// A fixed day makes the times in the assertions exact, independent of today.
		/// </summary>
		static readonly DateTime Day = new DateTime(2030, 3, 4);
		TravelDB DB { get { return TravelEngine.DB; } }

		/// <summary>
		/// Load after the flush leaves one DbInfo row, which
		/// SaveWithoutFlushKeepsTheChangesInMemoryOnly relies on.
		/// </summary>
		public TravelDBTests() {
			DB.Clear();
			DB.Save(true);
			DB.Load();
		}

		/// <summary>
		/// Segments get ids 1, 2, 3 in the order given. Each one's calendar id is "OLK-" plus its
		/// subject, which ValidateOlkId checks.
		/// </summary>
		TravelDB.TravelRow NewTravel(params string[] subjects) {
			TravelDB.TravelRow travel = DB.Travel.NewTravelRow();
			DB.Travel.AddTravelRow(travel);
			foreach (string subject in subjects)
				travel.AddTravelSeg(new TravelEventPreference { Appt_Subject = subject, Appt_StartTime = Day, Appt_EndTime = Day.AddHours(8) }, "OLK-" + subject);
			return travel;
		}

		/// <summary>
		/// IATACode repeats the airline code; summaries resolve the airline's name from it through
		/// the reference data.
		/// </summary>
		static AirServiceSegment Flight(string airline, string number, string from, string to, DateTime dep, DateTime arr, string duration) {
			return new AirServiceSegment {
				Airline = new AirCarrier { AirlineCode = airline, IATACode = airline }, Airplane = new Airplane { Id = number }, Duration = duration,
				Departure = new AirServiceSchedule { Airport = new Airport(from), DateTime = dep },
				Arrival = new AirServiceSchedule { Airport = new Airport(to), DateTime = arr }
			};
		}

		/// <summary>
		/// Origin and StartTime come from the first flight, Dest and EndTime from the last. For
		/// example, SFO-DEN then DEN-ASE gives SFO to ASE. Each flight becomes its own AirSeg row
		/// under the reservation.
		/// </summary>
		TravelDB.AirResvRow Air(TravelDB.TravelRow travel, long segId, bool dep, string state, string recLoc, float price, params AirServiceSegment[] flights) {
			TravelDB.AirResvRow row = DB.AirResv.NewAirResvRow();
			row.TravelId = travel.Id;
			row.TravelSegId = segId;
			row.IsDeparture = dep;
			row.State = state;
			row.RecLocator = recLoc;
			row.Price = price;
			row.Origin = flights[0].Departure.Airport.AirportCode;
			row.Dest = flights[flights.Length - 1].Arrival.Airport.AirportCode;
			row.StartTime = flights[0].Departure.DateTime;
			row.EndTime = flights[flights.Length - 1].Arrival.DateTime;
			DB.AirResv.AddAirResvRow(row);
			foreach (AirServiceSegment flight in flights) {
				TravelDB.AirSegRow seg = DB.AirSeg.NewAirSegRow();
				seg.AirResvId = row.Id;
				seg.AirSegData = new AirSegData { seg = flight };
				DB.AirSeg.AddAirSegRow(seg);
			}
			return row;
		}

		/// <summary>
		/// Prices for hotels and cars are read from this total estimated cost.
		/// </summary>
		static TravelServiceCostInformation Cost(float amount) {
			return new TravelServiceCostInformation { TotalEstimatedCost = new TravelServiceRate { Amount = amount } };
		}

		TravelDB.HotelResvRow Hotel(TravelDB.TravelRow travel, long segId, string state, string recLoc, float cost) {
			TravelDB.HotelResvRow row = DB.HotelResv.NewHotelResvRow();
			row.TravelId = travel.Id;
			row.TravelSegId = segId;
			row.State = state;
			row.RecLocator = recLoc;
			row.Vendor = "Hampton Inn Boulder";
			row.StartTime = Day.AddHours(15);
			row.EndTime = Day.AddDays(2).AddHours(11);
			// Chain "HX" is what ChainCode returns after a reload.
			row.HotelResvData = new HotelResvData { CostInfo = Cost(cost), seg = new HotelSegment { Property = new Hotel { Chain = new HotelChain("HX") } } };
			DB.HotelResv.AddHotelResvRow(row);
			return row;
		}

		TravelDB.CarResvRow Car(TravelDB.TravelRow travel, long segId, string state, string recLoc, float cost) {
			TravelDB.CarResvRow row = DB.CarResv.NewCarResvRow();
			row.TravelId = travel.Id;
			row.TravelSegId = segId;
			row.State = state;
			row.RecLocator = recLoc;
			row.Vendor = "Hertz";
			row.StartTime = Day.AddHours(11);
			row.EndTime = Day.AddDays(2).AddHours(9);
			row.CarResvData = new CarResvData { CostInfo = Cost(cost) };
			DB.CarResv.AddCarResvRow(row);
			return row;
		}

		/// <summary>
		/// Sets only the departure flight and the hotel; the return flight and car picks stay as
		/// they were.
		/// </summary>
		static void Select(TravelDB.TravelRow travel, long segId, string airDep, string hotel) {
			TravelDB.TravelSegRow seg = travel.GetTravelSegRow(segId);
			TravelSegData data = seg.TravelSegData;
			data.selAirDep = airDep;
			data.selHotel = hotel;
			seg.TravelSegData = data;
		}

		static TravelServiceTravelerInfo Passenger(string first, string last) {
			return new TravelServiceTravelerInfo { Traveler = new Subscriber { Id = first + "@example.com", Firstname = first, Lastname = last } };
		}

		[Fact]
		public void SavesATravelAndLoadsItAgainWithEveryObjectColumn() {
			TravelDB.TravelerRow me = DB.Traveler.AddTravelerRow("ann@example.com", "pw", "Ann Lee", null, null, "", "Ann", "", "Lee", "", "", "SUBSCRIBER", null, "");
			me.LastSearchedDestination = "Boulder, CO";
			TravelDB.TravelRow travel = NewTravel("Offsite", "Review");
			travel.TravelData = new TravelData { Travelers = new[] { Passenger("Ann", "Lee") } };
			Air(travel, 1, true, "TicketConfirmed", "AIR1", 310f, Flight("UA", "1234", "SFO", "DEN", Day.AddHours(7), Day.AddHours(10.5), "2:30"));
			Hotel(travel, 2, "Unconfirmed", "HTL1", 420f);
			Car(travel, 2, "HoldConfirmed", "CAR1", 95f);
			Select(travel, 2, "", "HTL1");
			DB.DbInfo[0].DBData = new DbData { utcSyncTrav = Day };
			DB.SaveDbInfo();
			// Flushed, because Load reads the file back and would otherwise drop the rows.
			DB.Save(true);
			long id = travel.Id;

			DB.Load();

			TravelDB.TravelRow loaded = DB.Travel.FindById(id);
			Assert.Equal("Review", loaded.GetTravelPreference(2).Appt_Subject);
			Assert.Equal("HTL1", loaded.GetTravelSegRow(2).TravelSegData.selHotel);
			Assert.Equal("Lee", loaded.TravelData.Travelers[0].Traveler.Lastname);
			Assert.Equal("United Airlines 1234", loaded.GetConfAirRows()[0].GetAirSegSummary(" / "));
			Assert.Equal("HX", loaded.GetHotelResvRows()[0].ChainCode);
			Assert.Equal(95f, loaded.GetConfCarRow(2).CarResvData.CostInfo.TotalEstimatedCost.Amount);
			Assert.Equal("Boulder, CO", DB.Traveler.FindByUserName("ANN@example.com").LastSearchedDestination);
			Assert.Equal(Day, DB.DbInfo[0].DBData.utcSyncTrav);
		}

		[Fact]
		public void SaveWithoutFlushKeepsTheChangesInMemoryOnly() {
			NewTravel("Offsite");
			DB.Save(false);

			DB.Load();

			// Load discards what Save(false) left in memory, while the single DbInfo row written
			// in the constructor remains.
			Assert.Equal(0, DB.Travel.Count);
			Assert.Equal(1, DB.DbInfo.Count);
		}

		[Fact]
		public void SortsReservationsIntoConfirmedUnconfirmedAndSelectedOnesOfASegment() {
			TravelDB.TravelRow travel = NewTravel("Offsite", "Review");
			TravelDB.AirResvRow booked = Air(travel, 1, true, "HoldConfirmed", "AIR1", 300f, Flight("UA", "1", "SFO", "DEN", Day, Day.AddHours(3), "2:30"));
			Air(travel, 1, true, "Unconfirmed", "OPT1", 250f, Flight("DL", "2", "SFO", "DEN", Day, Day.AddHours(3), "2:30"));
			TravelDB.AirResvRow picked = Air(travel, 1, true, "Priced", "OPT2", 260f, Flight("WN", "3", "SFO", "DEN", Day, Day.AddHours(3), "2:30"));
			Air(travel, 1, false, "Unconfirmed", "OPT3", 270f, Flight("WN", "4", "DEN", "SFO", Day.AddDays(2), Day.AddDays(2).AddHours(3), "2:30"));
			TravelDB.HotelResvRow hotel = Hotel(travel, 2, "TicketConfirmed", "HTL1", 400f);
			Car(travel, 2, "Unconfirmed", "CAR1", 90f);
			Select(travel, 1, "OPT2", "");

			// HoldConfirmed and TicketConfirmed count as confirmed. Unconfirmed and Priced count
			// as unconfirmed, which gives the two outbound options. A row counts as selected only
			// when the segment data names its record locator.
			Assert.Equal(new[] { booked }, travel.GetConfAirRows(1));
			Assert.Empty(travel.GetConfAirRows(2));
			Assert.Equal(2, travel.GetUnConfAirRows(1, true).Length);
			Assert.Single(travel.GetUnConfAirRows(1, false));
			Assert.Same(picked, travel.GetSelAirRow(1, true));
			Assert.Null(travel.GetSelAirRow(1, false));
			Assert.Equal(new[] { picked }, travel.GetSelAirRows());
			Assert.Same(hotel, travel.GetConfHotelRow(2));
			Assert.Null(travel.GetConfHotelRow(1));
			Assert.Single(travel.GetUnConfCarRows(2));
			// True while any unconfirmed row exists.
			Assert.True(travel.OptionsPending);
			Assert.True(travel.MultiCity);
		}

		[Fact]
		public void WalksTheSegmentsInOrder() {
			TravelDB.TravelRow travel = NewTravel("A", "B", "C");

			Assert.Equal(2, travel.GetNextSegId(1));
			// -1 marks that there is no segment past either end.
			Assert.Equal(-1, travel.GetNextSegId(3));
			Assert.Equal(2, travel.GetPrevSegId(3));
			Assert.Equal(-1, travel.GetPrevSegId(1));
		}

		[Fact]
		public void ComputesTheTotalPriceOfConfirmedSelectedOrNamedReservations() {
			TravelDB.TravelRow travel = NewTravel("Offsite");
			TravelDB.AirResvRow air = Air(travel, 1, true, "TicketConfirmed", "AIR1", 300f, Flight("UA", "1", "SFO", "DEN", Day, Day.AddHours(3), "2:30"));
			Air(travel, 1, true, "Unconfirmed", "OPT1", 250f, Flight("DL", "2", "SFO", "DEN", Day, Day.AddHours(3), "2:30"));
			TravelDB.HotelResvRow hotel = Hotel(travel, 1, "TicketConfirmed", "HTL1", 400f);
			Car(travel, 1, "Unconfirmed", "CAR1", 90f);

			// Only confirmed rows count: 300 for the flight plus 400 for the hotel gives 700. The
			// unconfirmed 250 and 90 are left out.
			Assert.Equal(700f, travel.ComputeTotalPrice());
			Assert.Equal(700f, travel.Price);
			// Only the rows passed in count: 300 for the flight, nothing for the null hotels or
			// the empty car list.
			Assert.Equal(300f, travel.ComputeTotalPrice(new[] { air }, null, new TravelDB.CarResvRow[0]));
			// Rows named by record locator: OPT1 at 250 plus CAR1 at 90 gives 340, and null names
			// add nothing.
			Assert.Equal(340f, travel.ComputeTotalPrice("OPT1", null, null, "CAR1"));
		}

		[Fact]
		public void ClearsTheOptionsOfASegmentOrOfAllButKeepsWhatIsBooked() {
			TravelDB.TravelRow travel = NewTravel("Offsite", "Review");
			Air(travel, 1, true, "TicketConfirmed", "AIR1", 300f, Flight("UA", "1", "SFO", "DEN", Day, Day.AddHours(3), "2:30"));
			Air(travel, 1, true, "Unconfirmed", "OPT1", 250f, Flight("DL", "2", "SFO", "DEN", Day, Day.AddHours(3), "2:30"));
			Hotel(travel, 1, "Unconfirmed", "HTL1", 400f);
			Hotel(travel, 2, "Unconfirmed", "HTL2", 380f);
			Select(travel, 1, "OPT1", "HTL1");

			// Clears only segment 2's hotel options; segment 1's HTL1 stays.
			travel.ClearOptions(2, false, true, false, false);
			Assert.Single(travel.GetUnConfHotelRows());
			// Segment 0 reaches every segment here: segment 1's hotel pick is cleared while its
			// flight pick remains.
			travel.ClearSelection(0, false, false, true, false);
			Assert.Null(travel.GetSelHotelRow(1));
			Assert.NotNull(travel.GetSelAirRow(1, true));

			// Clearing everything removes all unconfirmed rows and picks but keeps the booked
			// flight.
			travel.ClearOptions(0, true, true, true, true);
			Assert.False(travel.OptionsPending);
			Assert.Equal("", travel.GetTravelSegRow(1).TravelSegData.selAirDep);
			Assert.Single(travel.GetConfAirRows());
		}

		[Fact]
		public void WritesTheCalendarSummaryAndThePassengerNames() {
			DB.Traveler.AddTravelerRow("ann@example.com", "pw", "Ann Lee", null, null, "", "Ann", "", "Lee", "", "", "SUBSCRIBER", null, "");
			TravelDB.TravelRow travel = NewTravel("Offsite");
			travel.RecLocator = "VX42";
			Air(travel, 1, true, "TicketConfirmed", "AIR1", 300f,
				Flight("UA", "1234", "SFO", "DEN", Day.AddHours(7), Day.AddHours(10.5), "2:30"),
				Flight("UA", "77", "DEN", "ASE", Day.AddHours(12), Day.AddHours(13), "1:00"));
			Air(travel, 1, false, "TicketConfirmed", "AIR2", 300f, Flight("DL", "88", "ASE", "SFO", Day.AddDays(2), Day.AddDays(2).AddHours(3), "3:00"));

			string all = travel.GetCalendarSummary(0);
			// Limited to the return flight, so the outbound carrier's name does not appear.
			string back = travel.GetCalendarSummary(0, EldeniaTravelSegType.AIR_ARV);

			Assert.StartsWith("Velmerex Confirmation:  VX42", all);
			Assert.Contains("United Airlines 1234", all);
			Assert.Contains("Delta Air Lines 88", all);
			Assert.DoesNotContain("United", back);
			// Two flights in one reservation make one stop.
			Assert.Equal("1 stop", travel.GetConfAirRows()[0].GetFormattedStops());
			Assert.Equal(TimeSpan.FromHours(5), travel.GetConfAirRows()[0].Duration);
			// Without passengers in TravelData, the name comes from the traveler table; once
			// TravelData lists travelers, those are joined with the separator.
			Assert.Equal("Ann Lee", travel.GetPassengerNames(", "));
			travel.TravelData = new TravelData { Travelers = new[] { Passenger("Bo", "Chan"), Passenger("Cy", "Diaz") } };
			Assert.Equal("Bo Chan, Cy Diaz", travel.GetPassengerNames(", "));
		}

		[Fact]
		public void ValidatesAnOutlookIdAgainstTheKindOfItem() {
			TravelDB.TravelRow travel = NewTravel("Offsite");
			Air(travel, 1, true, "TicketConfirmed", "AIR1", 300f, Flight("UA", "1", "SFO", "DEN", Day, Day.AddHours(3), "2:30")).OlkId = "OLK-AIR";
			Hotel(travel, 1, "TicketConfirmed", "HTL1", 400f).OlkIdOut = "OLK-OUT";

			// Each kind checks its own field: Travel the segment's id, AirDep a departure row's
			// OlkId, HotelOut OlkIdOut. The same id fails under any other kind, and an empty id
			// never passes.
			Assert.True(travel.ValidateOlkId("OLK-Offsite", EldeniaTravelSegType.Travel));
			Assert.True(travel.ValidateOlkId("OLK-AIR", EldeniaTravelSegType.AirDep));
			Assert.False(travel.ValidateOlkId("OLK-AIR", EldeniaTravelSegType.AirArr));
			Assert.True(travel.ValidateOlkId("OLK-OUT", EldeniaTravelSegType.HotelOut));
			Assert.False(travel.ValidateOlkId("OLK-OUT", EldeniaTravelSegType.HotelIn));
			Assert.False(travel.ValidateOlkId("OLK-AIR", EldeniaTravelSegType.Primary));
			Assert.False(travel.ValidateOlkId("", EldeniaTravelSegType.Travel));
		}

		[Fact]
		public void PurgingAnOutlookIdQueuesAPurgedCalendarsRow() {
			TravelDB.TravelRow travel = NewTravel("Offsite");

			// The entry is kept under the segment type CarOut, as the stored name parses back to
			// that member.
			DB.PurgeOlkId("OLK-CAR", travel.Id, EldeniaTravelSegType.CAR_OUT);
			DB.Save(true);
			DB.Load();

			TravelDB.PurgedCalendarsRow purged = DB.PurgedCalendars[0];
			Assert.Equal("OLK-CAR", purged.OlkId);
			Assert.Equal(EldeniaTravelSegType.CarOut, (EldeniaTravelSegType)Enum.Parse(typeof(EldeniaTravelSegType), purged.SegType));
		}

		[Fact]
		public void DeletingATravelQueuesItsCalendarEntriesAndRemovesItsRows() {
			TravelDB.TravelRow travel = NewTravel("Offsite");
			Air(travel, 1, false, "TicketConfirmed", "AIR1", 300f, Flight("UA", "1", "DEN", "SFO", Day, Day.AddHours(3), "2:30")).OlkId = "OLK-AIR";

			// Removes the travel with its segments, reservations and flights. It queues the
			// travel's Primary calendar entry first and then each reservation's calendar id.
			DB.DeleteTravelRow(travel);

			Assert.Equal(0, DB.Travel.Count + DB.TravelSeg.Count + DB.AirResv.Count + DB.AirSeg.Count);
			Assert.Equal(EldeniaTravelSegType.Primary.ToString(), DB.PurgedCalendars[0].SegType);
			Assert.Equal("OLK-AIR", DB.PurgedCalendars[1].OlkId);
		}

		[Fact]
		public void SaveSignalsTheOtherProgramAndItsSignalReloadsTheDataSet() {
			// Always the module this process is not, so the signal crosses between the two.
			DBSync other = new DBSync(TravelEngine.RsiMod == EldeniaModule.Outlook ? EldeniaModule.TravelCenter : EldeniaModule.Outlook);
			ManualResetEvent otherWoke = new ManualResetEvent(false), reloaded = new ManualResetEvent(false);
			// The handlers run on other threads, so they set events the test thread waits on for
			// up to 10 s.
			other.DBSyncd += s => otherWoke.Set();
			DB.dbSync.DBSyncd += s => reloaded.Set();
			try {
				NewTravel("Offsite");
				DB.Save(true);
				Assert.True(otherWoke.WaitOne(10000));

				// Another engine of this process may take the signal; it reloads TravelEngine.DB too.
				NewTravel("Unsaved");
				other.Signal();
				// The reload reads the saved file, which drops the unsaved travel and leaves the
				// count at 1.
				Assert.True(SpinWait.SpinUntil(() => reloaded.WaitOne(0) || DB.Travel.Count == 1, 10000));
			} finally {
				other.Close();
			}
		}
	}
}
