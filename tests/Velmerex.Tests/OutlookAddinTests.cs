/*
 * Runs the travel add-in in a scripted Outlook host over the test's calendar and checks what the
 * user sees: menu and ribbon items, booking, change, cancel and expense flows, notices, calendar
 * sync and options. Each test makes appointments, connects the add-in through Connect, then clicks
 * items while Answer timers and MessageBoxes.Answer respond to the dialogs those clicks open. Pump
 * and Until keep window messages flowing so these answers and the engine's posted replies can run.
 * Trips come from Trip, written straight into the database, or from Booked, booked on the travel
 * server. Dispose restores the fixture's engine database and its sync wait.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using CalriRel;
using log4net;
using log4net.Appender;
using log4net.Repository.Hierarchy;
using Microsoft.Office.Interop.Outlook;
using Microsoft.Win32;
using OutlookHost;
using SelvoTix;
using TravelService;
using Xunit;
using Application = System.Windows.Forms.Application;
using OutlookApplication = Microsoft.Office.Interop.Outlook.Application;

namespace Velmerex.Tests {
	// The add-in as examples/OutlookHost runs it: the stand-in Outlook over a calendar, the add-in created by its
	// ProgID and connected, its menu, ribbon, task pane and options driven through the host's windows; the engine
	// talks to the travel server.
	[Collection("Data sets")]
	public class OutlookAddinTests : IClassFixture<UpdateServerFixture>, IDisposable {
		/// <summary>
		/// User-property names that tie an appointment to a trip id and mark it as the trip's
		/// primary appointment; Mark writes them and the tests read them back.
		/// </summary>
		const string TravelIdProperty = "EldeniaTravelId", TravelTypeProperty = "EldeniaTravelType";
		readonly OutlookApplication outlook = new OutlookApplication(OutlookHost.Program.OutlookVersion);
		readonly Host host;
		/// <summary>
		/// Restored in Dispose, because Connect installs a context of its own on this thread.
		/// </summary>
		readonly SynchronizationContext oldContext = SynchronizationContext.Current;
		/// <summary>
		/// The fixture's engine database and collections, kept so Dispose can put them back after
		/// the add-in's engine has replaced them.
		/// </summary>
		readonly TravelDB fixtureDB = TravelEngine.DB;
		readonly TravelCollections fixtureTC = TravelEngine.TC;

		// Every engine of this process waits for the other program's DB signal on the same named event, and
		// any one of them may take a signal. The add-in starts an engine of its own, so the fixture's engine
		// stops waiting while it runs, and waits again (on a thread of its own, as the fixture made it) after.
		// The travel server offers update 1.0.1; the add-in's download of it is waited for (the tests take it
		// as installed, or as pending).
		public OutlookAddinTests() {
			// the engine's answers come through a control of Outlook's thread, this test's
			PostCtrlContext.Install();
			// The fixture's engine stops taking DB signals before its data is cleared and saved,
			// so no other engine's wait is answered by it while the add-in runs.
			StopWaiting(fixtureDB.dbSync);
			fixtureDB.Clear();
			fixtureDB.Save(true);
			// The host only wraps Outlook here; the add-in itself is created and connected later,
			// in Connect.
			host = new Host(outlook);
		}

		public void Dispose() {
			// a question left open by a failed test is answered No
			if (host.AddIn != null)
				MessageBoxes.Answer(DialogResult.No, host.Disconnect);
			// A different DB means the add-in's engine replaced it; that engine's wait is stopped
			// too, or it would keep taking signals meant for the next test's engine.
			if (TravelEngine.DB != fixtureDB)
				StopWaiting(TravelEngine.DB.dbSync);
			TravelEngine.DB = fixtureDB;
			TravelEngine.TC = fixtureTC;
			// The new DBSync is made on a thread of its own, and that thread is joined so the wait
			// is in place before the next test starts.
			Thread wait = new Thread(() => fixtureDB.dbSync = new DBSync(TravelEngine.RsiMod));
			wait.Start();
			wait.Join();
			// OpenForms is copied first because disposing a form removes it from that collection
			// while it is being enumerated.
			foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
				f.Dispose();
			SynchronizationContext.SetSynchronizationContext(oldContext);
		}

		// The add-in's workers report through this test's context, not through the test runner's, which would
		// wait for the DB sync's wait to end.
		void Connect(bool updatePending = false) {
			SynchronizationContext.SetSynchronizationContext(new PostCtrlContext());
			// UpdatePending is cleared and then polled for up to 60 × 50 ms (3 s); it turns true
			// once the add-in has downloaded the server's update. After that it is set to the
			// value the test wants, so tests can treat the update either as installed or as
			// pending.
			AutoUpdater.Instance().UpdatePending = false;
			host.Connect();
			host.Explorer.Show();
			Pump(() => AutoUpdater.Instance().UpdatePending, 60);
			AutoUpdater.Instance().UpdatePending = updatePending;
		}

		static void StopWaiting(DBSync sync) {
			bool stopped = false;
			// The handler closes this engine's sync the first time a signal reaches it. The signal
			// is sent again on every pump round for up to 100 × 50 ms (5 s), because another
			// engine may take any single signal.
			sync.DBSyncd += s => { sync.Close(); stopped = true; };
			Pump(() => { sync.TestSignalMe(); return stopped; }, 100);
		}

		static void Until(Func<bool> done) {
			// Waits up to 200 × 50 ms (10 s) and fails the test if the condition is still false.
			Assert.True(Pump(done, 200));
		}

		// Handles the window messages until done, at most the given number of times 50 ms.
		static bool Pump(Func<bool> done, int times) {
			// The condition is tested before each round and once more after the loop, so an
			// already true condition returns at once, and a false result after the last sleep is
			// reported as false.
			for (int i = 0; i < times && !done(); i++) {
				Application.DoEvents();
				Thread.Sleep(50);
			}
			return done();
		}

		// From 13:00 on that day to noon three days later, the times of the trips of TestTrips.
		AppointmentItem Appointment(int days, string subject, string location = "Denver, CO") {
			// For days = 7 the appointment runs from today + 7 at 13:00 to today + 10 at 12:00; a
			// negative number gives a past appointment.
			DateTime day = DateTime.Today.AddDays(days);
			return OutlookHost.Program.AddAppointment(outlook, day.AddHours(13), day.AddDays(3).AddHours(12), subject, location);
		}

		IEnumerable<AppointmentItem> Calendar {
			get { return outlook.Session.GetDefaultFolder(OlDefaultFolders.olFolderCalendar).Items.Cast<AppointmentItem>(); }
		}

		static string Property(AppointmentItem item, string name) {
			// The second argument searches custom fields; a name that was never added gives null,
			// which Property returns as null.
			UserProperty p = item.UserProperties.Find(name, true);
			return p != null ? (string)p.Value : null;
		}

		static void Traveler() {
			TravelDB.TravelerRow me = TravelEngine.DB.Traveler.NewTravelerRow();
			me.UserName = "pat.quinn@example.com";
			TravelEngine.DB.Traveler.AddTravelerRow(me);
		}

		// A confirmed trip (flights, hotel, car) booked from the appointment, which the add-in has marked as its
		// travel appointment.
		static TravelDB.TravelRow Trip(AppointmentItem appointment) {
			// The trip is confirmed for the appointment's date and links its first segment to the
			// appointment through the entry id; the add-in uses that id to find the trip from the
			// appointment.
			TravelDB.TravelRow trip = TestTrips.Add("STATE_CONFIRMED", appointment.Start.Date, "BOS", "DEN");
			trip.GetTravelSegRows()[0].OlkId = appointment.EntryID;
			// Setting the modified time and saving lets the add-in's engine see the new trip
			// before the appointment is marked.
			trip.ModifiedTime = DateTime.Now;
			TravelEngine.DB.Save(true);
			Mark(appointment, trip);
			return trip;
		}

		static void Mark(AppointmentItem appointment, TravelDB.TravelRow trip) {
			appointment.UserProperties.Add(TravelIdProperty, OlUserPropertyType.olText, true).Value = trip.Id.ToString();
			appointment.UserProperties.Add(TravelTypeProperty, OlUserPropertyType.olText, true).Value = "Travel";
			// Saving stores the properties on the appointment, so inspectors opened later see it
			// as the trip's appointment.
			appointment.Save();
		}

		// A trip from SFO to JFK for the appointment, booked on the travel server as the booking wizard books
		// it: the first flights, hotel and car offered, priced and confirmed.
		static TravelDB.TravelRow Booked(AppointmentItem appointment, bool car) {
			TravelEventPreference pref = TripRequest.Meeting();
			pref.Appt_Subject = appointment.Subject;
			pref.Appt_StartTime = appointment.Start;
			pref.Appt_EndTime = appointment.End;
			pref.Air_AirportArv = new[] { new Airport("JFK") };
			pref.SetSearchDestination("New York, NY");
			// the flight, hotel and car times from the appointment, as the trip request keeps them
			FormTravelBook3.PropagateApptTimesToFch(pref, pref);
			TravelDB.TravelRow trip = TravelEngine.DB.Travel.NewTravelRow();
			TravelEngine.DB.Travel.AddTravelRow(trip);
			trip.AddTravelSeg(pref, appointment.EntryID);
			// The trip starts in the initial state and is saved before the first request, because
			// the engine works on the saved trip by its id.
			trip.State = "STATE_INITD";
			TravelEngine.DB.Save(true);
			// The search's offers come back as unconfirmed air, hotel and car rows of segment 1,
			// and the first of each is picked below.
			Run(trip, req => TravelEngine.BE.CreateTravel(req, true, true, car));
			TravelDB.TravelSegRow seg = trip.GetTravelSegRow(1);
			TravelSegData picks = seg.TravelSegData;
			picks.selAirDep = trip.GetUnConfAirRows(1, true)[0].RecLocator;
			picks.selAirArv = trip.GetUnConfAirRows(1, false)[0].RecLocator;
			picks.selHotel = trip.GetUnConfHotelRows(1)[0].RecLocator;
			// Without a car, selCar is an empty string, and the car flag passed to pricing is
			// false to match.
			picks.selCar = car ? trip.GetUnConfCarRows(1)[0].RecLocator : string.Empty;
			// The picks are written back through the property so the segment keeps them for
			// pricing.
			seg.TravelSegData = picks;
			Run(trip, req => TravelEngine.BE.PriceTravel(req, true, true, car));
			Run(trip, TravelEngine.BE.ConfirmTravel);
			Mark(appointment, trip);
			return trip;
		}

		// Starts a request of the trip and waits for its last answer.
		static void Run(TravelDB.TravelRow trip, Func<TravelEventReqCtx, TravelEventRspCtx> start) {
			TravelEventRspCtx last = null;
			// The callback keeps the latest answer the engine posts for this request.
			TravelEventRspCtx rsp = start(TravelEngine.BE.CreateContext(trip.Id, 1, r => last = r));
			// A Progress answer means the request goes on in the background; the test waits up to
			// 10 s for the first answer that is not Progress and judges that one.
			if (rsp.status.statusType == "Progress") {
				Until(() => last != null && last.status.statusType != "Progress");
				rsp = last;
			}
			Assert.Equal("Success", rsp.status.statusType);
		}

		// Clicks an item of the appointments' context menu; the menu closes after its work.
		ToolStripItemCollection Menu(params AppointmentItem[] items) {
			return host.Explorer.ShowContextMenu(items).Items;
		}

		InspectorWindow Open(AppointmentItem item) {
			Inspector inspector = outlook.Inspectors.Add(item);
			// Displays the inspector without blocking, so the test can go on clicking its ribbon.
			inspector.Display(false);
			return host.WindowOf(inspector);
		}

		static ToolStripItem Ribbon(InspectorWindow window, string id) {
			// Find searches the whole item tree; Single fails the test if the id is missing or
			// appears twice.
			return window.Ribbon.Items.Find(id, true).Single();
		}

		static ToolStripItem MenuItem(InspectorWindow window, string text) {
			foreach (ToolStripDropDownItem menu in window.Ribbon.Items.OfType<ToolStripDropDownItem>()) {
				// Each drop-down is opened in turn because its items are only looked at while it
				// is shown. The menu holding the item is left open so the caller can click it, and
				// the others are closed again.
				menu.ShowDropDown();
				ToolStripItem item = menu.DropDownItems.Cast<ToolStripItem>().FirstOrDefault(i => i.Text == text);
				if (item != null)
					return item;
				menu.HideDropDown();
			}
			// No drop-down had an item with that text; the exception message is the text that was
			// looked for.
			throw new ArgumentException(text);
		}

		// Opens the dynamic menu as Office does, asking the add-in for its content.
		static string[] ChangeTripMenu(InspectorWindow window) {
			ToolStripDropDownItem menu = (ToolStripDropDownItem)Ribbon(window, "menuChangeTrip");
			menu.ShowDropDown();
			// The texts are read while the menu is open, because the add-in fills it only when it
			// opens.
			string[] items = menu.DropDownItems.Cast<ToolStripItem>().Select(i => i.Text).ToArray();
			menu.HideDropDown();
			return items;
		}

		static T Find<T>(Control parent, string name) where T : Control {
			// Single fails on a missing or duplicated control name rather than picking one.
			return (T)parent.Controls.Find(name, true).Single();
		}

		// Answers the first visible form of that type (and title) once it shows.
		static void Answer<T>(Action<T> answer, string title = null) where T : Form {
			// A forms timer ticks on the UI thread, so it also fires inside the message loop of a
			// modal dialog opened by the test's click. It polls every 50 ms until such a dialog
			// shows.
			System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
			timer.Tick += delegate {
				T form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible && (title == null || f.Text == title));
				if (form == null)
					return;
				// The timer is disposed before answering, so each call answers only one dialog
				// even when its answer opens another of the same type.
				timer.Dispose();
				answer(form);
			};
			timer.Start();
		}

		[Fact]
		public void ConnectAddsBookTripAndDisconnectTakesItAway() {
			AppointmentItem meeting = Appointment(7, "Customer workshop");
			Connect();

			// With the add-in connected, the context menu starts with Book Trip; the empty text in
			// the ribbon list below is its separator.
			Assert.Equal(new[] { "Book Trip", "Open", "Delete" }, Menu(meeting).Cast<ToolStripItem>().Select(i => i.Text));
			Assert.Equal(new[] { "Book Trip", "Change Trip", "Cancel Trip", "Expense Report", "", "Feedback", "Portfolio" },
				Open(meeting).Ribbon.Items.Cast<ToolStripItem>().Select(i => i.Text));

			host.Disconnect();
			// Disconnecting takes only the add-in's item away; the host's own items stay.
			Assert.Equal(new[] { "Open", "Delete" }, Menu(meeting).Cast<ToolStripItem>().Select(i => i.Text));
		}

		[Fact]
		public void BookTripOnTwoAppointmentsStartsTheBookingOfAThreeLegTrip() {
			// Two appointments make a multi-city trip: one leg per appointment and a final return
			// leg.
			AppointmentItem boston = Appointment(14, "Customer workshop", "Boston, MA"), chicago = Appointment(21, "Partner meeting", "Chicago, IL");
			Connect();
			TripRequest.SignIn();
			string[] legs = null, travelers = null;
			Answer<FormTravelBook3>(form => {
				// The legs are read from the booking form before OK is clicked, because the form's
				// list is gone after it closes.
				legs = form.CtrlTravPrefList.Select(c => c.TravelPreferences.Appt_Subject).ToArray();
				travelers = form.CtrlTravPrefList.SelectMany(c => c.TravelPreferences.Travelers).Select(t => t.TravelerType + " " + t.Traveler.Email).Distinct().ToArray();
				Find<Button>(form, "btnOK").PerformClick();
			});

			Menu(boston, chicago)["Book Trip"].PerformClick();

			Assert.Equal(new[] { "Customer workshop", "Partner meeting", "Return Home" }, legs);
			Assert.Equal(1, TravelEngine.DB.Travel.Count);
			TravelDB.TravelRow trip = TravelEngine.DB.Travel[0];
			// Each leg keeps its appointment's entry id; the return leg has no appointment, so its
			// id is empty.
			Assert.Equal(new[] { boston.EntryID, chicago.EntryID, "" }, trip.GetTravelSegRows().Select(s => s.OlkId));
			// Booking opens the first appointment in an inspector, which the host reports as
			// visible.
			Assert.True(host.WindowOf(outlook.Inspectors.Add(boston)).Visible);
			FormBookingWizard wizard = Application.OpenForms.OfType<FormBookingWizard>().Single();

			// quitting the wizard drops the trip that was not booked
			Answer<FormItineraryCancel>(form => form.AcceptButton.PerformClick());
			// Closing the wizard raises the itinerary-cancel dialog, and accepting it drops the
			// unbooked trip, so the count goes back to 0.
			wizard.Close();
			Assert.Equal(0, TravelEngine.DB.Travel.Count);
			// every leg is for the signed-in traveler, as one adult
			Assert.Equal(new[] { "Adult ann.archer@example.com" }, travelers);
		}

		[Fact]
		public void BookTripRefusesPastAppointmentsAndOnesWithATrip() {
			AppointmentItem past = Appointment(-3, "Quarterly review"), booked = Appointment(7, "Customer workshop");
			Connect();
			Traveler();
			Trip(booked);

			// MessageBoxes.Answer returns the texts of the boxes shown during the action, so each
			// refusal is checked by its exact message.
			Assert.Equal(new[] { "You cannot book your travel for past dates!" }, MessageBoxes.Answer(DialogResult.OK, () => Menu(past)["Book Trip"].PerformClick()));
			Assert.Equal(new[] { "One of your selected Appointments already has an associated travel event!\nCannot book travel!" },
				MessageBoxes.Answer(DialogResult.OK, () => Menu(booked)["Book Trip"].PerformClick()));
			// The only trip is the one Trip wrote, so neither refusal created a new trip.
			Assert.Equal(1, TravelEngine.DB.Travel.Count);
		}

		[Fact]
		public void FirstBookingSignsInThenAPendingUpdateBlocksIt() {
			AppointmentItem meeting = Appointment(7, "Customer workshop");
			Connect(true);
			string refused = null;
			Answer<FormStartupWizard>(form => {
				Find<TextBox>(form, "txtUser").Text = "ann.archer@example.com";
				Find<TextBox>(form, "txtPassword").Text = "tr4vel-ann";
				form.AcceptButton.PerformClick();
				// The error label is read between the two tries, while the first refusal is still
				// shown.
				refused = Find<Label>(form, "lblError").Text;
				Find<TextBox>(form, "txtPassword").Text = "Tr4vel-Ann";
				form.AcceptButton.PerformClick();
			});

			// After sign-in the pending update blocks the booking with its notice; Cancel leaves
			// no trip and no upgrade alert on screen.
			Assert.Equal(new[] { AutoUpdater.Instance().UPDATE_ON_BOOK_NOTIF }, MessageBoxes.Answer(DialogResult.Cancel, () => Menu(meeting)["Book Trip"].PerformClick()));
			Assert.Equal("Invalid user name or password.", refused);
			Assert.Equal("Ann L Archer", TravelEngine.DB.Traveler[0].DisplayName);
			Assert.Equal(0, TravelEngine.DB.Travel.Count);
			Assert.DoesNotContain(Application.OpenForms.OfType<SoftwareUpgradeAlert>(), f => f.Visible);
		}

		[Fact]
		public void RibbonIsEnabledForTheAppointmentOfATrip() {
			AppointmentItem meeting = Appointment(14, "Sales meeting"), offsite = Appointment(20, "Offsite");
			Connect();
			Trip(meeting);
			InspectorWindow window = Open(meeting);

			// Delete, Change Trip and Report are only enabled in the inspector of an appointment
			// marked with a trip; the unmarked appointment's Delete stays disabled.
			Assert.True(Ribbon(window, "btnDelete").Enabled && Ribbon(window, "menuChangeTrip").Enabled && Ribbon(window, "menuReport").Enabled);
			Assert.False(Ribbon(Open(offsite), "btnDelete").Enabled);
			Assert.Equal(new[] { "There is already a Travel Event associated with this calendar entry.  Please delete this Travel Event before booking a new one." },
				MessageBoxes.Answer(DialogResult.OK, () => Ribbon(window, "btnBook").PerformClick()));
			// the trip's pane beside the appointment, and its flight, hotel and car appointments
			Assert.IsType<TravelDispCtrl>(window.Controls.OfType<GroupBox>().Single().Controls[0]);
			Assert.Contains("BOS->DEN", Calendar.Select(a => a.Subject));
		}

		[Fact]
		public void ChangeTripMenuAddsACarAndCancelsTheHotel() {
			AppointmentItem meeting = Appointment(30, "Sales meeting");
			Connect();
			TripRequest.SignIn();
			TravelDB.TravelRow trip = Booked(meeting, false);
			InspectorWindow window = Open(meeting);
			// The dynamic menu offers a cancel for each booked part and a booking for each missing
			// one; Booked without a car gives Book Car.
			Assert.Equal(new[] { "Cancel flight", "Cancel Hotel", "Book Car" }, ChangeTripMenu(window));

			string title = null;
			Answer<FormTravelBook2>(form => { title = form.Text; Find<Button>(form, "btnOK").PerformClick(); });
			MenuItem(window, "Book Car").PerformClick();
			Assert.Equal("Add a Car to this trip", title);
			TravelEventPreference car = trip.GetTravelPreference(1);
			// The search values are copied before the wizard is closed, while segment 1's
			// preference still holds the car request.
			object[] searched = { car.Auto_LocationPickup.Airport, car.Auto_DateTimeIn, car.Auto_DateTimeOut };
			FormBookingWizard wizard = Application.OpenForms.OfType<FormBookingWizard>().Single();
			Answer<FormItineraryCancel>(form => form.AcceptButton.PerformClick());
			wizard.Close();
			// the car is searched where the flight lands, from 30 minutes after it lands to an hour before the return leaves
			TravelDB.AirResvRow there = trip.GetConfAirRows(1).Single(r => r.IsDeparture), back = trip.GetConfAirRows(1).Single(r => !r.IsDeparture);
			// Worked example: a flight landing at 14:10 gives a pickup at 14:40, and a return
			// leaving at 17:00 gives a drop-off at 16:00.
			Assert.Equal(new object[] { "JFK", there.EndTime.AddMinutes(30), back.StartTime.AddHours(-1) }, searched);

			Answer<FormTravelCancelConfirm>(form => Find<Button>(form, "btnDelete").PerformClick());
			MenuItem(window, "Cancel Hotel").PerformClick();
			// The hotel is cancelled in the background, so the test waits for the menu's second
			// entry to turn into Book Hotel.
			Until(() => ChangeTripMenu(window)[1] == "Book Hotel");
		}

		[Fact]
		public void CancelTripDeletesTheTripAndItsAppointments() {
			AppointmentItem meeting = Appointment(30, "Sales meeting");
			Connect();
			TripRequest.SignIn();
			long trip = Booked(meeting, true).Id;
			InspectorWindow window = Open(meeting);
			// Seven appointments: the meeting plus two flights, hotel check-in and check-out, and
			// car pickup and drop-off.
			Assert.Equal(7, Calendar.Count());

			Answer<FormTravelCancelConfirm>(form => Find<Button>(form, "btnDelete").PerformClick());
			Ribbon(window, "btnDelete").PerformClick();

			Assert.Null(TravelEngine.DB.Travel.FindById(trip));
			// Cancelling removes the trip's generated appointments and unmarks the meeting, which
			// keeps its place in the calendar but loses its trip id and its enabled Delete.
			Assert.Equal(new[] { meeting }, Calendar);
			Assert.Null(Property(meeting, TravelIdProperty));
			Assert.False(Ribbon(window, "btnDelete").Enabled);
		}

		[Fact]
		public void ExpenseReportOfTheTripsOfTheMonth() {
			AppointmentItem meeting = Appointment(30, "Sales meeting");
			Connect();
			TravelDB.TravelRow trip = Trip(meeting);
			string[] listed = null;
			Answer<FormTravelReportSelection>(form => {
				// Only the checked trips of the selection form are read; the one trip is listed by
				// its date and confirmation text.
				listed = Find<CheckedListBox>(form, "lstTrips").CheckedItems.Cast<object>().Select(i => i.ToString()).ToArray();
				form.AcceptButton.PerformClick();
			});

			MenuItem(Open(meeting), "Trips of a period...").PerformClick();

			Assert.Equal(meeting.Start.ToShortDateString() + "  Velmerex Confirmation:  VX7Q2M", listed.Single());
			// Accepting the selection writes one spreadsheet per trip, named with the trip id
			// followed by an underscore and a suffix.
			Assert.Single(Directory.GetFiles(TravelEngine.RSI_USER_DATA_PATH + "Expense Reports\\", "VelmerexExpense" + trip.Id + "_*.xls"));
		}

		// The pages open through the desktop's URL handler; the URL handed on is read from the log.
		[Fact]
		public void FeedbackAndPortfolioOpenTheirPages() {
			AppointmentItem meeting = Appointment(7, "Customer workshop");
			Connect();
			InspectorWindow window = Open(meeting);
			MemoryAppender log = new MemoryAppender();
			// The appender goes on the root of the repository the library's logger uses, so its
			// OpenUrl lines are caught.
			Hierarchy repository = (Hierarchy)LogManager.GetRepository(typeof(SelvoTix.Logger).Assembly);
			repository.Root.AddAppender(log);
			try {
				Ribbon(window, "btnFeedback").PerformClick();
				Ribbon(window, "btnPortfolio").PerformClick();
			} finally {
				// Removed in finally so later tests do not keep logging into this test's memory
				// appender.
				repository.Root.RemoveAppender(log);
			}

			Assert.Equal(new[] { "OpenUrl: " + TravelEngine.RSI_FAQ_URL, "OpenUrl: http://portfolio.velmerex.example" },
				log.GetEvents().Select(e => e.RenderedMessage).Where(m => m.StartsWith("OpenUrl: ")));
		}

		[Fact]
		public void MovingTheTripsAppointmentOffersToMoveTheTravel() {
			AppointmentItem meeting = Appointment(30, "Sales meeting");
			Connect();
			TripRequest.SignIn();
			TravelDB.TravelRow trip = Booked(meeting, true);
			Open(meeting);
			string asked = null;
			object[] request = null;
			// All three answers are armed before the save, because the save opens the change
			// wizard, the booking form and the itinerary-cancel dialog one after another.
			Answer<FormApptChangeWizard>(form => { asked = Find<Label>(form, "lblMessage").Text; form.AcceptButton.PerformClick(); });
			Answer<FormTravelBook3>(form => {
				request = new object[] { form.ChangeType, form.TravelEventPreferences.Single().Appt_StartTime };
				Find<Button>(form, "btnOK").PerformClick();
			});
			Answer<FormItineraryCancel>(form => Find<Button>(form, "btnQuit").PerformClick());

			// Both start and end move by a day, so the appointment keeps its length.
			meeting.Start = meeting.Start.AddDays(1);
			meeting.End = meeting.End.AddDays(1);
			meeting.Save();

			Assert.Equal("You have moved an appointment that has travel booked for it.\n\nDo you want to change your flights, hotel, rental car to the new date and time?", asked);
			Assert.Equal(new object[] { TripChangeType.MoveTravel, meeting.Start }, request);
			// the booking wizard searches the trip again for the new times
			Assert.Equal(meeting.Start, trip.GetTravelPreference(1).Appt_StartTime);
			// The new search runs in the background; once departure offers on the new date appear,
			// the wizard is closed and its question is answered No.
			Until(() => trip.GetUnConfAirRows(1, true).Any(r => r.StartTime.Date == meeting.Start.Date));
			MessageBoxes.Answer(DialogResult.No, Application.OpenForms.OfType<FormBookingWizard>().Single().Close);
		}

		[Fact]
		public void MovingAGeneratedAppointmentOnlyWarns() {
			AppointmentItem meeting = Appointment(14, "Sales meeting");
			Connect();
			Trip(meeting);
			Open(meeting);
			AppointmentItem flight = Calendar.Single(a => a.Subject == "BOS->DEN");
			// This flight appointment was generated from the trip, not marked as its primary one,
			// so saving it only brings up a warning.
			flight.Start = flight.Start.AddHours(2);

			Assert.Equal(new[] { "This Velmerex generated appointment is created for your convenience. Moving this appointment will NOT change the underlying travel times. If you wish to change your travel times, you may move the primary appointment on which this travel was created." },
				MessageBoxes.Answer(DialogResult.OK, flight.Save));
		}

		[Fact]
		public void DeletingTheAppointmentOfATripCancelsTheTrip() {
			AppointmentItem meeting = Appointment(30, "Sales meeting");
			Connect();
			TripRequest.SignIn();
			long trip = Booked(meeting, false).Id;
			Answer<FormTravelCancelConfirm>(form => Find<Button>(form, "btnDelete").PerformClick());

			Menu(meeting)["Delete"].PerformClick();

			Assert.Null(TravelEngine.DB.Travel.FindById(trip));
			// Deleting the primary appointment with Delete confirmed removes the trip and every
			// appointment made for it, leaving the calendar empty.
			Assert.Empty(Calendar);
		}

		[Fact]
		public void DeletingTheAppointmentButNotItsTripIsAskedAgain() {
			AppointmentItem meeting = Appointment(14, "Sales meeting");
			Connect();
			Trip(meeting);
			string warning = "You are attempting to delete this appointment, but not its associated travel. By doing so, this travel may not be accessible from Outlook. You may still use Velmerex Travel Center to access it.\n\nAre you sure you want to delete this appointment?";
			// Keeping the trip brings a second question; answering it No keeps the appointment.
			Answer<FormTravelCancelConfirm>(form => Find<Button>(form, "btnKeep").PerformClick());

			Assert.Equal(new[] { warning }, MessageBoxes.Answer(DialogResult.No, () => Menu(meeting)["Delete"].PerformClick()));
			Assert.Contains(meeting, Calendar);
		}

		[Fact]
		public void ChangedTripIsNotifiedAndOpensItsAppointment() {
			AppointmentItem meeting = Appointment(30, "Sales meeting");
			Connect();
			TripRequest.SignIn();
			TravelDB.TravelRow trip = Booked(meeting, false);
			// A sync tag that differs from the server's makes the next sync treat the booking as
			// changed.
			trip.SyncTag = "changed elsewhere";

			// the engine's travel sync: the server reports the booking changed, the engine queries it
			TravelEngine.BE.SynchronizeTravel(new[] { trip.Id });
			// The engine queries the trip in the background, so the test waits up to 10 s for the
			// notice to open.
			Until(() => Application.OpenForms.OfType<FormTravelEventNotify>().Any());
			FormTravelEventNotify notice = Application.OpenForms.OfType<FormTravelEventNotify>().Single();
			Assert.Equal("Your trip  to New York, NY has changed.", Find<Label>(notice, "lblMessage").Text);
			Find<Button>(notice, "btnShow").PerformClick();

			// Show opens the trip's appointment and hides the notice.
			Assert.True(host.WindowOf(outlook.Inspectors.Add(meeting)).Visible);
			Assert.False(notice.Visible);
		}

		[Fact]
		public void DBSyncMakesTheAppointmentsOfATripAndPurgesOldOnes() {
			AppointmentItem old = Appointment(3, "Old flight");
			Connect();
			long trip = TestTrips.Add("STATE_CONFIRMED", DateTime.Today.AddDays(10), "BOS", "DEN").Id;
			// Without an entry id, the segment holds this marker value; the sync replaces it with
			// the id of the appointment it creates.
			TravelEngine.DB.Travel.FindById(trip).GetTravelSegRows()[0].OlkId = "RSISYNC";
			// Records the old appointment as one to purge, so the next sync deletes it from the
			// calendar.
			TravelEngine.DB.PurgeOlkId(old.EntryID, 99, EldeniaTravelSegType.AIR_DEP);
			TravelEngine.DB.Save(true);

			TravelEngine.DB.dbSync.TestSignalMe();
			// The signal makes the add-in's engine sync the calendar; the old appointment goes and
			// seven new ones appear.
			Until(() => Calendar.Count() == 7);

			string[] subjects = Calendar.Select(a => a.Subject).OrderBy(s => s).ToArray();
			Assert.Equal(new[] { "BOS->DEN", "DEN->BOS", "Grand Hyatt Check-in", "Grand Hyatt Check-out", "Hertz Drop-off", "Hertz Pick-up", "Sales meeting DEN" }, subjects);
			AppointmentItem primary = Calendar.Single(a => a.Subject == "Sales meeting DEN");
			Assert.Equal(primary.EntryID, TravelEngine.DB.Travel.FindById(trip).GetTravelSegRows()[0].OlkId);
			Assert.Equal(new[] { trip.ToString(), "Travel" }, new[] { Property(primary, TravelIdProperty), Property(primary, TravelTypeProperty) });
			Assert.Contains("Velmerex Confirmation:  VX7Q2M", primary.Body);
			// The purge list is emptied once its appointments are deleted.
			Assert.Equal(0, TravelEngine.DB.PurgedCalendars.Count);
		}

		[Fact]
		public void OptionsPageHidesTheRibbonTip() {
			Connect();
			string tab = null;
			// The options dialog has no type of its own, so it is found as a Form by its title.
			Answer<Form>(form => {
				tab = form.Controls.OfType<TabControl>().Single().TabPages[0].Text;
				((CheckBox)form.Controls.Find("chkTips", true).Single()).Checked = false;
				form.AcceptButton.PerformClick();
			}, "Options");

			host.Explorer.ShowOptions();

			Assert.Equal("Velmerex", tab);
			using (RegistryKey key = Registry.CurrentUser.OpenSubKey(TravelEngine.GetRegKey() + "\\" + TravelEngine.RsiMod, true)) {
				Assert.Equal("True", key.GetValue("HideOutlookRibbonTips"));
				// The value is deleted so later tests and runs start with the tips shown.
				key.DeleteValue("HideOutlookRibbonTips");
			}
		}
	}
}
