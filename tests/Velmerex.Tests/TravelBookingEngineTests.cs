/*
 * Integration tests that drive the booking engine against the travel server fixture the way the
 * program does: sign-in, subscriber sync, searching, pricing, confirming, changing and deleting a
 * travel, travel sync, the preference fetch, registration, geocoding and the error paths. Each
 * test starts from an emptied and flushed TravelDB and a new TravelBookingEngine, and ends by
 * stopping that engine. The helpers are meant to run in order. SignIn makes the account traveler
 * 0, whose credentials the later requests use. AddTravel writes the trip row, Run sends one
 * request and pumps messages until its final answer, and BookedTravel chains create, select, price
 * and confirm. TravelEngine.DB, TravelEngine.BE and the settings are shared static state, so the
 * class belongs to the serial "Data sets" collection.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using SelvoTix;
using SelvoTix.Maps;
using TravelService;
using Xunit;

namespace Velmerex.Tests {
	// The engine's jobs against the travel server, started as the add-in and the booking wizard start them.
	// Answers come through the request's handler on the thread of TravelEngine.PstCtrl, as on the program's
	// UI thread: the test thread owns it and pumps its messages while it waits.
	[Collection("Data sets")]
	public class TravelBookingEngineTests : IClassFixture<TravelServerFixture>, IDisposable {
		/// <summary>
		/// Account the server fixture knows. The rejected password differs only in the case of its
		/// first letter, so SignInTakesTheAccountsPassword shows that the check is case-sensitive.
		/// </summary>
		const string Ann = "ann.archer@example.com", AnnPassword = "Tr4vel-Ann";
		/// <summary>
		/// Thirty days ahead keeps the trip in the future, so GetFutureConfirmedTravelRows in
		/// TravelSyncQueriesChangedBookings still returns it once it is booked.
		/// </summary>
		static readonly DateTime Day = DateTime.Today.AddDays(30);
		/// <summary>
		/// Captured when the test object is built, before PostCtrlContext.Install replaces it, so
		/// that Dispose can put the caller's context back.
		/// </summary>
		readonly SynchronizationContext oldContext = SynchronizationContext.Current;

		static TravelDB DB { get { return TravelEngine.DB; } }
		static TravelBookingEngine BE { get { return TravelEngine.BE; } }

		public TravelBookingEngineTests(TravelServerFixture server) {
			// The data set is emptied and flushed first, so no test sees travels or travelers left
			// by the test before it.
			DB.Clear();
			DB.Save(true);
			PostCtrlContext.Install();
			// Each test gets a new engine, which Dispose stops, so no request or timer outlives
			// its test.
			TravelEngine.BE = new TravelBookingEngine();
		}

		public void Dispose() {
			BE.Stop();
			SynchronizationContext.SetSynchronizationContext(oldContext);
		}

		/// <summary>
		/// Polls up to 600 times. Each pass pumps window messages, so answers posted to the test
		/// thread run, and then sleeps 20 ms: about 12 s in all before it gives up. The condition
		/// is checked once more in the Assert, so a timeout fails the test instead of passing
		/// silently.
		/// </summary>
		static void Until(Func<bool> done) {
			for (int i = 0; i < 600 && !done(); i++) {
				Application.DoEvents();
				Thread.Sleep(20);
			}
			Assert.True(done());
		}

		// Starts a request for the travel and waits for its last answer (one that is not "Progress").
		static TravelEventRspCtx Run(TravelDB.TravelRow travel, Func<TravelEventReqCtx, TravelEventRspCtx> start) {
			TravelEventRspCtx last = null;
			// The handler keeps the latest answer. The value the start call returns is the first
			// answer, and it may already be final.
			TravelEventRspCtx rsp = start(BE.CreateContext(travel.Id, 1, r => last = r));
			// A "Progress" answer means the job goes on and its later answers come through the
			// handler. Any other status is final and is returned as it is.
			if (rsp.status.statusType == "Progress") {
				Until(() => last != null && last.status.statusType != "Progress");
				rsp = last;
			}
			return rsp;
		}

		// The start-up wizard's sign-in: the account is checked, then becomes traveler 0 with its profile.
		static void SignIn(string user, string password) {
			// An empty string means the server accepted the account; otherwise the server's
			// message is returned, as in SignInTakesTheAccountsPassword.
			Assert.Equal(string.Empty, BE.AuthenticateUser(user, password));
			TravelDB.TravelerRow me = DB.Traveler.NewTravelerRow();
			me.UserName = user;
			me.Password = password;
			// The row must exist before the sync, which fills in its profile and appends the
			// managed travelers after it. That is why the signed-in account is always traveler 0.
			DB.Traveler.AddTravelerRow(me);
			// The argument is the time limit in seconds: 0 means success, and
			// SubscriberSyncGivesUpAtItsTimeOut shows -2 when the limit runs out.
			Assert.Equal(0, BE.SynchronizeSubscriberSync(30));
			// Save(true) writes to disk; Save(false) keeps the changes in memory only, as
			// TravelDBTests shows.
			DB.Save(true);
		}

		// A trip from the traveler's home airport to JFK and back two days later, as the add-in makes it from an
		// appointment.
		static TravelDB.TravelRow AddTravel() {
			TravelDB.TravelRow travel = DB.Travel.NewTravelRow();
			DB.Travel.AddTravelRow(travel);
			TravelEventPreference pref = new TravelEventPreference(TravelEventPreference.Default());
			pref.Appt_Subject = "Sales meeting";
			pref.Appt_StartTime = Day.AddHours(13);
			pref.Appt_EndTime = Day.AddDays(2).AddHours(12);
			// Only the arrival is set. The departure comes from the traveler's home airport, SFO,
			// which gives the SFO-JFK rows in CreatedTravelReceivesItsOptions.
			pref.Air_AirportArv = new[] { new Airport("JFK") };
			// "OLK-1" becomes the segment's calendar id, which ValidateOlkId matches for the
			// Travel kind.
			travel.AddTravelSeg(pref, "OLK-1");
			// No server id yet. ServerErrorDropsTheNewTravel and
			// TravelWhoseTransactionIsGoneIsDropped fill in their own id and pending command
			// instead.
			travel.EldeniaId = string.Empty;
			travel.State = "STATE_INITD";
			travel.ReqPending = 1;
			DB.Save(true);
			return travel;
		}

		// The trip with its options searched for.
		static TravelDB.TravelRow NewTravel(bool air, bool hotel, bool car) {
			TravelDB.TravelRow travel = AddTravel();
			// The three flags choose which kinds of option the server searches for. Every caller
			// here asks for all three.
			Assert.Equal("Success", Run(travel, req => BE.CreateTravel(req, air, hotel, car)).status.statusType);
			return travel;
		}

		// The wizard's picks: the cheapest option of each kind.
		static void Select(TravelDB.TravelRow travel) {
			// Segment 1 is the only segment AddTravel made.
			TravelDB.TravelSegRow seg = travel.GetTravelSegRow(1);
			TravelSegData data = seg.TravelSegData;
			// Outbound and return flights are picked separately; the second argument of
			// GetUnConfAirRows selects departure (true) or return (false) rows.
			data.selAirDep = Cheapest(travel.GetUnConfAirRows(1, true));
			data.selAirArv = Cheapest(travel.GetUnConfAirRows(1, false));
			// Hotels and cars take the first listed option, not the cheapest. An empty string
			// stands for no pick when the list is empty.
			data.selHotel = travel.GetUnConfHotelRows(1).Select(h => h.RecLocator).FirstOrDefault() ?? string.Empty;
			data.selCar = travel.GetUnConfCarRows(1).Select(c => c.RecLocator).FirstOrDefault() ?? string.Empty;
			seg.TravelSegData = data;
		}

		/// <summary>
		/// OrderBy is stable, so equal prices keep their listed order. For example, options at 260
		/// and 250 give the 250 one's record locator, and no rows give an empty string.
		/// </summary>
		static string Cheapest(TravelDB.AirResvRow[] rows) {
			return rows.OrderBy(r => r.Price).Select(r => r.RecLocator).FirstOrDefault() ?? string.Empty;
		}

		/// <summary>
		/// Ends with two confirmed flights, one hotel and one car, as
		/// PriceAndConfirmBookTheSelection checks. Each step must report Success before the next
		/// one runs.
		/// </summary>
		static TravelDB.TravelRow BookedTravel() {
			SignIn(Ann, AnnPassword);
			TravelDB.TravelRow travel = NewTravel(true, true, true);
			Select(travel);
			Assert.Equal("Success", Run(travel, req => BE.PriceTravel(req, true, true, true)).status.statusType);
			Assert.Equal("Success", Run(travel, BE.ConfirmTravel).status.statusType);
			return travel;
		}

		[Fact]
		public void SignInTakesTheAccountsPassword() {
			Assert.Equal(string.Empty, BE.AuthenticateUser(Ann, AnnPassword));
			Assert.Equal("Invalid user name or password.", BE.AuthenticateUser(Ann, "tr4vel-ann"));
		}

		[Fact]
		public void SubscriberSyncBringsProfileCreditsAndManagedTravelers() {
			SignIn(Ann, AnnPassword);
			TravelDB.TravelerRow me = DB.Traveler[0];
			Assert.Equal(new[] { "Ann L Archer", "TravelArranger", "SFO", "aisle" },
				new[] { me.DisplayName, me.Role, me.HomeAirportCode, me.TravelerPreference.Air_SeatPreference.Value });
			Assert.Equal("MP4471029", me.GetMemberships("Air", "UA").MemNumber);
			// The managed travelers follow traveler 0 in the order the sync adds them.
			Assert.Equal(new[] { "bob.baker@example.com", "carla.cruz@example.com" }, DB.Traveler.Skip(1).Select(t => t.UserName).ToArray());

			// Runs in the background; the credits stay null until its answer is handled on the
			// pumped test thread.
			BE.GetSubscriberTravelCreditsAsync();
			Until(() => me.TravelerData.TravelCredits != null);
			Assert.Equal(250f, me.TravelerData.TravelCredits.Single().Available.Amount);
		}

		[Fact]
		public void CreatedTravelReceivesItsOptions() {
			SignIn(Ann, AnnPassword);
			TravelDB.TravelRow travel = NewTravel(true, true, true);
			// After the search the travel waits for a choice. There are three options in each
			// direction, one hotel list and one car list.
			Assert.Equal("STATE_UNCONFIRMED", travel.State);
			Assert.Equal(new[] { "SFO-JFK", "SFO-JFK", "SFO-JFK", "JFK-SFO", "JFK-SFO", "JFK-SFO" },
				travel.GetAirResvRows().Select(a => a.Origin + "-" + a.Dest).ToArray());
			Assert.Equal(new[] { "Marriott Jamaica Bay", "Hilton Garden Inn Howard Beach" }, travel.GetHotelResvRows().Select(h => h.Vendor).ToArray());
			Assert.Equal(new[] { "Hertz", "Avis" }, travel.GetCarResvRows().Select(c => c.Vendor).ToArray());
		}

		[Fact]
		public void PriceAndConfirmBookTheSelection() {
			SignIn(Ann, AnnPassword);
			TravelDB.TravelRow travel = NewTravel(true, true, true);
			Select(travel);
			Assert.Equal("Success", Run(travel, req => BE.PriceTravel(req, true, true, true)).status.statusType);
			// Exactly the four picked rows are priced: two flights, then the hotel, then the car,
			// in the order the Concat builds.
			Assert.Equal(new[] { "Priced", "Priced", "Priced", "Priced" }, travel.GetSelAirRows().Select(a => a.State)
				.Concat(travel.GetSelHotelRows().Select(h => h.State)).Concat(travel.GetSelCarRows().Select(c => c.State)));

			Assert.Equal("Success", Run(travel, BE.ConfirmTravel).status.statusType);
			Assert.Equal("STATE_CONFIRMED", travel.State);
			Assert.Equal(6, travel.RecLocator.Length);
			// The two picked flights, the hotel and the car have moved to confirmed.
			// OptionsPending false shows that no unconfirmed options remain.
			Assert.Equal(new[] { 2, 1, 1 }, new[] { travel.GetConfAirRows().Length, travel.GetConfHotelRows().Length, travel.GetConfCarRows().Length });
			Assert.False(travel.OptionsPending);
		}

		[Fact]
		public void ChangeAndAddToABookedTravel() {
			TravelDB.TravelRow travel = BookedTravel();
			// the wizard puts the hotel at the flight's destination
			TravelEventPreference pref = travel.GetTravelPreference(1);
			pref.Hotel_GeneralLocation = new Location { Airport = "JFK" };
			travel.SetTravelPreference(0, pref);
			// Only the hotel is searched; its options arrive as unconfirmed rows beside the
			// confirmed booking.
			Assert.Equal("Success", Run(travel, req => BE.AddToTravel(req, false, true, false)).status.statusType);
			Assert.Equal(2, travel.GetUnConfHotelRows().Length);
			// A flight search on a booked travel brings six new flight options while the travel
			// stays confirmed.
			Assert.Equal("Success", Run(travel, req => BE.ChangeTravel(req, true, false, false)).status.statusType);
			Assert.Equal(6, travel.GetUnConfAirRows().Length);
			Assert.Equal("STATE_CONFIRMED", travel.State);
		}

		[Fact]
		public void DeletePartOfATravelThenAll() {
			TravelDB.TravelRow travel = BookedTravel();
			// Kept because the row itself is gone from the table once DeleteTravel succeeds.
			long id = travel.Id;
			// Only the hotel is removed; the two flights and the car stay confirmed.
			Assert.Equal("Success", Run(travel, req => BE.DeleteFromTravel(req, false, true, false)).status.statusType);
			Assert.Equal(new[] { 2, 0, 1 }, new[] { travel.GetConfAirRows().Length, travel.GetConfHotelRows().Length, travel.GetConfCarRows().Length });
			Assert.Equal("Success", Run(travel, BE.DeleteTravel).status.statusType);
			Assert.Null(DB.Travel.FindById(id));
		}

		[Fact]
		public void TravelSyncQueriesChangedBookings() {
			TravelDB.TravelRow travel = BookedTravel();
			string tag = travel.SyncTag;
			// A stale tag makes the local copy differ from the server's, so the sync must fetch
			// the booking; afterwards the server's tag is back.
			travel.SyncTag = "an older copy";
			TravelEventRspCtx synced = null;
			// SynchronizeTravel takes no handler of its own, so its answer arrives through
			// DefaultRspHandler.
			BE.DefaultRspHandler = r => synced = r;
			// as the service timer does when a travel sync is due
			BE.SynchronizeTravel(DB.Travel.GetFutureConfirmedTravelRows(TimeSpan.Zero).ToArray());
			Until(() => synced != null);
			// The sync's answer belongs to a SYNC_QUERY request.
			Assert.Equal(EldeniaReqCmd.SYNC_QUERY, synced.req.cmd);
			Assert.Equal(tag, travel.SyncTag);
		}

		[Fact]
		public void StartFetchesThePreferenceListsOnce() {
			SignIn(Ann, AnnPassword);
			// The seat list is removed first, so that the wait below can only end when Start has
			// fetched it again.
			TravelCollections.PreferencesRow seats = TravelEngine.TC.Preferences.FindByPreference("seat_preference");
			if (seats != null)
				TravelEngine.TC.Preferences.RemovePreferencesRow(seats);
			DB.LoadDbInfo();
			DB.DbInfo[0].DBData = new DbData(); // no subscriber sync yet
			DB.SaveDbInfo();
			// Reached by reflection, since the project's generated Settings class is not public.
			System.Configuration.ApplicationSettingsBase settings = (System.Configuration.ApplicationSettingsBase)typeof(Logger).Assembly
				.GetType("SelvoTix.Properties.Settings").GetProperty("Default").GetValue(null, null);
			settings["FetchEnums"] = true; // as on a new installation
			settings.Save();
			BE.Start();
			Until(() => TravelEngine.TC.Preferences.FindByPreference("seat_preference") != null);
			Assert.NotEmpty(TravelEngine.TC.Preferences.FindByPreference("seat_preference").Values);
			// Start clears the flag after fetching, which is what keeps the fetch to one time.
			Assert.False((bool)settings["FetchEnums"]);
		}

		[Fact]
		public void RegistrationIsRecorded() {
			SignIn(Ann, AnnPassword);
			// The value is deleted first (false: no error when it is absent), so the wait below
			// shows that RegisterClient itself wrote it.
			string key = TravelEngine.RSI_REG_KEY + "\\" + TravelEngine.RsiMod;
			using (Microsoft.Win32.RegistryKey k = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(key))
				k.DeleteValue("REG", false);
			BE.RegisterClient();
			Until(() => Microsoft.Win32.Registry.CurrentUser.OpenSubKey(key).GetValue("REG") != null);
		}

		// One lookup after another: each gives its connection back (the proxy has two per host).
		[Fact]
		public void GeocoderFindsPlacesOneAfterAnother() {
			// Created through reflection with nonPublic set to true, because GeoCoder is not a
			// public type.
			object geocoder = Activator.CreateInstance(typeof(KmlData).Assembly.GetType("SelvoTix.Maps.GeoCoder"), true);
			foreach (string[] expected in new[] {
				new[] { "Union Square, San Francisco", "333 Post St, San Francisco, CA 94108, USA", "94108", "37.7880", "-122.4075" },
				new[] { "Times Square", "Times Square, New York, NY 10036, USA", "10036", "40.7580", "-73.9855" },
				new[] { "Rosemont", "Rosemont, IL 60018, USA", "60018", "41.9953", "-87.8845" },
				new[] { "Burlingame", "Burlingame, CA 94010, USA", "94010", "37.5841", "-122.3661" } }) {
				// Geocode returns true when it finds the place; Locations then holds exactly one
				// match, read here as address, zip, latitude and longitude strings.
				Assert.True((bool)geocoder.GetType().GetMethod("Geocode").Invoke(geocoder, new object[] { expected[0] }));
				KmlData place = ((List<KmlData>)geocoder.GetType().GetProperty("Locations").GetValue(geocoder, null)).Single();
				Assert.Equal(expected.Skip(1), new[] { place.address, place.zip, place.latitude, place.longitude });
			}
		}

		[Fact]
		public void ServerErrorDropsTheNewTravel() {
			SignIn(Ann, AnnPassword);
			// Only the local copy changes, so the server refuses the next request with the sign-in
			// error.
			DB.Traveler[0].Password = "a password since changed";
			TravelDB.TravelRow travel = AddTravel();
			long id = travel.Id;
			TravelEventRspCtx rsp = Run(travel, req => BE.CreateTravel(req, true, true, true));
			Assert.Equal(new[] { "Error", "Invalid user name or password." }, new[] { rsp.status.statusType, rsp.status.statusDescription });
			// A new travel whose creation fails is removed from the data set.
			Assert.Null(DB.Travel.FindById(id));
		}

		[Fact]
		public void TravelWhoseTransactionIsGoneIsDropped() {
			SignIn(Ann, AnnPassword);
			// the program restarts while it waits for options that the server no longer has
			TravelDB.TravelRow travel = AddTravel();
			long id = travel.Id;
			// Both ids are set to a transaction the server does not know.
			travel.EldeniaId = travel.TxnIdCurReq = "T0";
			// Marks a create that was still waiting for options, the state ProcessPendingEvents
			// resumes after a restart.
			travel.ReqPending = (int)EldeniaReqCmd.CREATE_QUERY;
			TravelEventRspCtx rsp = null;
			BE.DefaultRspHandler = r => rsp = r;
			// Resumed requests have no handler of their own, so the answer arrives through
			// DefaultRspHandler.
			BE.ProcessPendingEvents();
			Until(() => rsp != null);
			Assert.Equal(new[] { "Error", "Transaction Doesnt exist" }, new[] { rsp.status.statusType, rsp.status.statusDescription });
			Assert.Null(DB.Travel.FindById(id));
		}

		[Fact]
		public void SubscriberSyncGivesUpAtItsTimeOut() {
			SignIn(Ann, AnnPassword);
			ApplicationSettingsBase settings = (ApplicationSettingsBase)typeof(TravelEngine).Assembly
				.GetType("SelvoTix.Properties.Settings").GetProperty("Default").GetValue(null, null);
			// Port 0 lets the system choose a free port; LocalEndpoint then holds the address
			// actually bound.
			TcpListener silent = new TcpListener(IPAddress.Loopback, 0); // takes connections, never answers
			silent.Start();
			try {
				// Points the subscriber service at the listener for the duration of the call.
				settings["SelvoTix_TravelService_SubscriberDataServiceImplService"] = "http://" + silent.LocalEndpoint + "/";
				Stopwatch watch = Stopwatch.StartNew();
				Assert.Equal(-2, BE.SynchronizeSubscriberSync(1));
				// The call returns after its one-second limit, not when the connection ends.
				Assert.InRange(watch.Elapsed.TotalSeconds, 1, 10);
			} finally {
				// Reload restores the saved settings, dropping the changed address from memory
				// before the next test.
				settings.Reload();
				silent.Stop();
			}
			// A failed sync leaves the profile from the earlier sign-in unchanged.
			Assert.Equal("TravelArranger", DB.Traveler[0].Role);
		}
	}
}
