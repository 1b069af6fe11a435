/*
 * Drives FormBookingWizard the way a user would and checks what it shows and what it stores in the
 * travel database. The tests reach the wizard's private fields by reflection to read its stage,
 * pages, grid and HTML summary. Until pumps messages while the test waits. A Windows Forms timer
 * answers each modal dialog whose type name has a handler in dialogs. The constructor signs in and
 * starts a synchronized booking engine, and Dispose undoes this. A test builds a trip with Trip,
 * opens the wizard with Book, waits with Results or Summary, and acts with Select, Click,
 * HtmlClick, Header or Pay.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using ComponentFactory.Krypton.Navigator;
using SelvoTix;
using TravelService;
using Xunit;

namespace Velmerex.Tests {
	// The booking wizard as OutlookInspector starts it for a trip the add-in made from an appointment (to JFK
	// from the traveler's home airport SFO), against the travel server. The user's part is done on the
	// wizard's controls: the rows' Select buttons, the summary's HTML buttons, the header buttons, and the
	// dialogs the wizard opens (answered by a timer while they are up).
	[Collection("Data sets")]
	public class BookingWizardTests : IClassFixture<TravelServerFixture>, IDisposable {
		/// <summary>
		/// Expected summary dates are built from this day, for example the return leg is
		/// Day.AddDays(2) in "d MMM" form.
		/// </summary>
		static readonly DateTime Day = TripRequest.Day;
		/// <summary>
		/// Used to read the wizard's non-public instance fields, DataGridView's protected
		/// OnCellContentClick, and the Button field of a header button spec.
		/// </summary>
		static readonly BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;
		readonly SynchronizationContext oldContext = SynchronizationContext.Current;
		/// <summary>
		/// Keyed by the dialog's GetType().Name. Tests add or replace entries before the action
		/// that opens the dialog, and the action given fills in the dialog and closes it.
		/// </summary>
		readonly Dictionary<string, Action<Form>> dialogs = new Dictionary<string, Action<Form>>();
		/// <summary>
		/// Holds the text of every MessageBoxForm shown, in order. Tests assert it is empty, or
		/// that it holds exactly the expected error.
		/// </summary>
		readonly List<string> messages = new List<string>();
		/// <summary>
		/// A Windows Forms timer ticks on this thread, both while Until pumps with DoEvents and
		/// inside a modal dialog's own message loop, so dialogs opened with ShowDialog are still
		/// answered.
		/// </summary>
		readonly System.Windows.Forms.Timer dialogTimer = new System.Windows.Forms.Timer { Interval = 50 };
		FormBookingWizard wizard;

		/// <summary>
		/// The order matters: sign in, install the posting context, then create the engine, which
		/// must report 0 from SynchronizeSubscriberSync(30) before any test runs.
		/// </summary>
		public BookingWizardTests() {
			TripRequest.SignIn();
			PostCtrlContext.Install();
			TravelEngine.BE = new TravelBookingEngine();
			Assert.Equal(0, TravelEngine.BE.SynchronizeSubscriberSync(30));
			// Reads the box's private msgbox_text and closes it with OK, so an error message never
			// blocks a test.
			dialogs["MessageBoxForm"] = f => {
				messages.Add((string)f.GetType().GetField("msgbox_text", Private).GetValue(f));
				f.DialogResult = DialogResult.OK;
			};
			dialogTimer.Tick += delegate {
				// Of all open forms, the last one that is modal, visible and has a handler is
				// answered. Modal forms without a handler are left open until the test ends.
				Form f = Application.OpenForms.Cast<Form>().LastOrDefault(o => o.Modal && o.Visible && dialogs.ContainsKey(o.GetType().Name));
				if (f != null) {
					dialogs[f.GetType().Name](f);
				}
			};
			dialogTimer.Start();
		}

		/// <summary>
		/// The timer is disposed first so no handler runs on a form being disposed. OpenForms is
		/// copied with ToList because disposing a form removes it from that collection.
		/// </summary>
		public void Dispose() {
			dialogTimer.Dispose();
			foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
				f.Dispose();
			TravelEngine.BE.Stop();
			SynchronizationContext.SetSynchronizationContext(oldContext);
			TripRequest.SignOut();
		}

		/// <summary>
		/// Tries up to 1000 times, 20 ms apart, so about 20 seconds plus pumping time. The final
		/// assert calls done again, so a condition that was true only for a moment can still fail
		/// here.
		/// </summary>
		static void Until(Func<bool> done) {
			for (int i = 0; i < 1000 && !done(); i++) {
				Application.DoEvents();
				Thread.Sleep(20);
			}
			Assert.True(done());
		}

		// The trip as the add-in builds it from the trip request: one leg, one adult, named (the traveler) or not.
		static TravelDB.TravelRow Trip(bool air, bool hotel, bool car, bool alacarte = true, bool named = true) {
			// The leg starts from TripRequest.Meeting. The hotel location is deduced only when
			// there is a flight. With named false the traveler stays unset, which the
			// missing-passenger-name test relies on.
			TravelEventPreference pref = TripRequest.Meeting();
			FormTravelBook3.PropagateApptTimesToFch(pref, pref);
			pref.Air = air;
			pref.Hotel = hotel;
			pref.Auto = car;
			pref.Alacarte = alacarte;
			pref.Air_AirportArv = new[] { new Airport("JFK") };
			pref.Hotel_GeneralLocation = new Location { Airport = "JFK", MajorCrossStreets = "Airport" };
			pref.Hotel_LocationDeduce = air;
			pref.Auto_LocationPickup = new Location { Airport = "JFK" };
			pref.Travelers = new[] { new TravelServiceTravelerInfo(TravelServiceTravelerInfo.Adult) };
			if (named)
				pref.Travelers[0].Traveler = new TravelServiceTravelerInfo(TravelEngine.DB.Traveler[0]).Traveler;
			// The row is added to the table before AddTravelSeg is called, and is saved with state
			// STATE_INITD and one pending request, as a newly requested trip.
			TravelDB.TravelRow travel = TravelEngine.DB.Travel.NewTravelRow();
			TravelEngine.DB.Travel.AddTravelRow(travel);
			travel.AddTravelSeg(pref, "OLK-1");
			travel.EldeniaId = string.Empty;
			travel.State = "STATE_INITD";
			travel.ReqPending = 1;
			TravelEngine.DB.Save(true);
			return travel;
		}

		FormBookingWizard Book(TravelDB.TravelRow travel) {
			// The wizard is kept in a field so that Field, Stage, Grid and Html read this
			// instance. It is also the instance that Dispose closes by way of OpenForms.
			wizard = new FormBookingWizard(travel.Id, null);
			wizard.BookNewTravel();
			return wizard;
		}

		T Field<T>(string name) {
			return (T)typeof(FormBookingWizard).GetField(name, Private).GetValue(wizard);
		}

		/// <summary>
		/// curBookingStage is a pair of a number and a stage. Only its Value is the stage; the
		/// multi-city test checks its Key separately.
		/// </summary>
		EldeniaBookingStage Stage {
			get { return Field<KeyValuePair<long, EldeniaBookingStage>>("curBookingStage").Value; }
		}

		DataGridView Grid {
			get { return Field<DataGridView>("kDataGridResv"); }
		}

		bool Shown(string page) {
			KryptonPage p = Field<KryptonPage>(page);
			// A page counts as shown only when both the page and its parent container are visible.
			return p.Visible && p.Parent.Visible;
		}

		// Waits for a page of results.
		void Results(EldeniaBookingStage stage) {
			// Requires at least one grid row, so a stage that yields no results cannot be awaited
			// here; OffersNoCarWhereNoneIsToBeHad waits with Until instead.
			Until(() => Stage == stage && Shown("kPageResv") && Shown("kPageResvLst") && Grid.Rows.Count > 0);
		}

		string Summary(EldeniaBookingStage stage) {
			// The summary counts as loaded once its HTML has a btnNext element; only then is the
			// body text read.
			Until(() => Stage == stage && Shown("kPageSummary") && Html.Document.GetElementById("btnNext") != null);
			return Html.Document.Body.InnerText;
		}

		WebBrowser Html {
			get { return Field<WebBrowser>("webBrowser"); }
		}

		void Click(int column, int row) {
			// Raises CellContentClick through the grid's protected handler, as a click on a cell's
			// button content would.
			typeof(DataGridView).GetMethod("OnCellContentClick", Private).Invoke(Grid, new object[] { new DataGridViewCellEventArgs(column, row) });
		}

		// The row's Select button: the row is selected by the click, then the button acts.
		void Select(int row) {
			// The selection is cleared and the current cell moved so that only this row is
			// selected when the Select button's handler runs.
			Grid.ClearSelection();
			Grid.CurrentCell = Grid["Select", row];
			Click(Grid.Columns["Select"].Index, row);
		}

		void HtmlClick(string id) {
			Html.Document.GetElementById(id).RaiseEvent("onclick");
		}

		void Header(string button) {
			// The header button's spec object holds the actual Button in a private field, and
			// PerformClick raises its Click.
			object spec = Field<object>(button);
			((Button)spec.GetType().GetField("Button", Private).GetValue(spec)).PerformClick();
		}

		void Pay() {
			// The card dialog is answered with a test card, an address and the promotion code
			// SPRING. The purchase test then checks that the card number is stored without its
			// spaces.
			dialogs["FormCreditCardNew"] = f => {
				f.Controls.Find("CardNumber", true)[0].Text = "4111 1111 1111 1111";
				f.Controls.Find("SecurityCode", true)[0].Text = "123";
				f.Controls.Find("BillingAddress", true)[0].Text = "1 Market St";
				f.Controls.Find("City", true)[0].Text = "San Francisco";
				f.Controls.Find("ZipCode", true)[0].Text = "94105";
				f.Controls.Find("PromotionCode", true)[0].Text = "SPRING";
				((Button)f.Controls.Find("btnOK", true)[0]).PerformClick();
			};
			// btnNext on the purchase summary leads to payment, where the wizard opens this
			// dialog.
			HtmlClick("btnNext");
		}

		// The package trip's purchase summary: the first itinerary priced.
		string PackageSummary(TravelDB.TravelRow travel) {
			Book(travel);
			Results(EldeniaBookingStage.ALL_RESULTS);
			// Row 0 is the first priced itinerary of the package results.
			Select(0);
			return Summary(EldeniaBookingStage.PURCHASE_SUMMARY);
		}

		[Fact]
		public void BooksARoundTripFlight() {
			TravelDB.TravelRow travel = Trip(true, false, false);
			Book(travel);
			Results(EldeniaBookingStage.AIR_IN_RESULTS);
			// Inbound results come first: three flights, in the server's order.
			Assert.Equal(new[] { "Delta Air Lines 1438", "United Airlines 1520", "American Airlines 178" },
				Grid.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells["Airline"].Value));
			Select(0);
			Results(EldeniaBookingStage.AIR_OUT_RESULTS);
			Assert.Equal("Delta Air Lines 1437", Grid["Airline", 0].Value);
			Select(0);

			string summary = Summary(EldeniaBookingStage.AIR_SUMMARY);
			Assert.Contains("SFO to JFK - " + Day.ToString("d MMM") + ", 1:30 PM (Nonstop)", summary);
			Assert.Contains("JFK to SFO - " + Day.AddDays(2).ToString("d MMM") + ", 7:10 PM (Nonstop)", summary);
			// The round trip's total price for this trip.
			Assert.Contains("$801.28", summary);
			Assert.Equal(new[] { "Priced", "Priced" }, travel.GetSelAirRows().Select(r => r.State));
			wizard.Abort();
			Assert.Equal(DialogResult.Abort, wizard.DialogResult);
		}

		// Two legs as the add-in makes them for two appointments: out to the meeting with a hotel, then home.
		// The legs' flights are chosen one after the other and priced together; the first leg's hotel comes
		// next.
		[Fact]
		public void PricesTheFlightsOfAMultiCityTripTogetherThenOffersTheHotel() {
			TravelDB.TravelRow travel = Trip(true, true, false);
			// The home leg copies the first leg, then reverses its airports and starts when the
			// meeting ends. Its flight times are cleared with MinValue so they are taken from the
			// appointment times again.
			TravelEventPreference first = travel.GetTravelPreference(1), home = new TravelEventPreference(first);
			home.Appt_Subject = "Return Home";
			home.Hotel = false;
			home.Appt_StartTime = first.Appt_EndTime;
			home.Appt_EndTime = home.Appt_StartTime.AddHours(1);
			home.Air_TimeInIsArrival = false;
			home.Air_DateTimeIn = home.Air_DateTimeOut = DateTime.MinValue;
			home.Air_AirportDep = first.Air_AirportArv;
			home.Air_AirportArv = first.Air_AirportDep;
			FormTravelBook3.PropagateApptTimesToFch(home, home);
			travel.AddTravelSeg(home, string.Empty);
			TravelEngine.DB.Save(true);
			Book(travel);
			Results(EldeniaBookingStage.AIR_IN_RESULTS);
			Select(0);
			// The return flight is found by airline, not by row index, once the grid holds it.
			Until(() => Grid.Rows.Cast<DataGridViewRow>().Any(r => (string)r.Cells["Airline"].Value == "Delta Air Lines 1437"));
			Select(Grid.Rows.Cast<DataGridViewRow>().First(r => (string)r.Cells["Airline"].Value == "Delta Air Lines 1437").Index);

			string summary = Summary(EldeniaBookingStage.AIR_SUMMARY);
			Assert.Contains("SFO to JFK - " + Day.ToString("d MMM") + ", 1:30 PM (Nonstop)", summary);
			Assert.Contains("JFK to SFO - " + Day.AddDays(2).ToString("d MMM") + ", 7:10 PM (Nonstop)", summary);
			Assert.Equal(new[] { "Priced", "Priced" }, travel.GetSelAirRows().Select(r => r.State));
			Assert.Empty(messages);
			HtmlClick("btnNext");
			Results(EldeniaBookingStage.HOTEL_RESULTS);
			// After the flights, the stage key is 1, the stage of the first leg, whose hotel is
			// now offered.
			Assert.Equal(1, Field<KeyValuePair<long, EldeniaBookingStage>>("curBookingStage").Key);
			wizard.Abort();
		}

		[Fact]
		public void BooksAHotelWithARoom() {
			TravelDB.TravelRow travel = Trip(false, true, false);
			// the service's ratings and coordinates are read the same for a user whose culture writes a decimal comma
			System.Globalization.CultureInfo.DefaultThreadCurrentCulture = new System.Globalization.CultureInfo("de-DE");
			try {
				Book(travel);
				Results(EldeniaBookingStage.HOTEL_RESULTS);
			} finally {
				System.Globalization.CultureInfo.DefaultThreadCurrentCulture = null;
			}
			Assert.Equal(new[] { "Hilton Garden Inn Howard Beach 3.5 3 miles from JFK", "Marriott Jamaica Bay 4 1 mile from JFK" },
				Grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells["Vendor"].Value + " " + ((float)r.Cells["Rating"].Value).ToString(System.Globalization.CultureInfo.InvariantCulture) + " " + r.Cells["Distance"].Value).OrderBy(v => v));
			Select(Grid.Rows.Cast<DataGridViewRow>().First(r => (string)r.Cells["Vendor"].Value == "Marriott Jamaica Bay").Index);
			Results(EldeniaBookingStage.HOTEL_ROOM_RESULTS);
			Assert.Equal(new[] { "King room", "Two queen beds" }, Grid.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells["RateDescr"].Value));
			// Row 1 is "Two queen beds", whose room id "Q2" is stored on the selected hotel row.
			Select(1);

			string summary = Summary(EldeniaBookingStage.HOTEL_SUMMARY);
			Assert.Contains("Marriott Jamaica Bay", summary);
			Assert.Contains("1 Room, 2 Nights", summary);
			Assert.Contains("Average Rate: $279.00/night", summary);
			Assert.Equal("Q2", travel.GetSelHotelRow(1).HotelResvData.SelRoomId);
			wizard.Abort();
		}

		[Fact]
		public void BooksACar() {
			TravelDB.TravelRow travel = Trip(false, false, true);
			Book(travel);
			Results(EldeniaBookingStage.CAR_RESULTS);
			// A vendor column per rental company, a row per car type; the best offer comes chosen.
			EldeniaDgvButtonCell[] offers = Grid.Rows.Cast<DataGridViewRow>().SelectMany(r => r.Cells.Cast<EldeniaDgvButtonCell>()).Where(c => c.Value != null).ToArray();
			Assert.Equal(new[] { "Avis Midsize $49/day", "Hertz Midsize $52/day" },
				offers.Select(c => c.OwningColumn.HeaderText + " " + c.OwningRow.HeaderCell.Value + " " + c.Value).OrderBy(t => t));
			EldeniaDgvButtonCell other = offers.Single(c => !c.Checked);
			// Choosing another offer marks it; a click on the cell clicked last prices it.
			Grid.CurrentCell = other;
			Assert.Equal(new object[] { true, "Click to Price" }, new object[] { other.Checked, other.ContentValues.LongText });
			Click(other.ColumnIndex, other.RowIndex);
			// If the first click only marks the offer and the stage stays at car results, a second
			// click on the same cell prices it.
			if (Stage == EldeniaBookingStage.CAR_RESULTS)
				Click(other.ColumnIndex, other.RowIndex);

			string summary = Summary(EldeniaBookingStage.CAR_SUMMARY);
			Assert.Contains(other.OwningColumn.HeaderText + " Midsize", summary);
			Assert.Equal("Priced", travel.GetSelCarRow(1).State);
			wizard.Abort();
		}

		[Fact]
		public void OffersNoCarWhereNoneIsToBeHad() {
			TravelDB.TravelRow travel = Trip(false, false, true);
			TravelEventPreference pref = travel.GetTravelPreference(1);
			// No car of this type can be had at SEA, so the results page stays empty and no error
			// message appears.
			pref.Auto_LocationPickup = new Location { Airport = "SEA" };
			pref.Auto_CarType = new Preference { Name = "car_type", Value = "fullsize" };
			Book(travel);
			Until(() => Stage == EldeniaBookingStage.CAR_RESULTS && Shown("kPageResv"));
			Assert.Equal(0, Grid.Rows.Count);
			Assert.Empty(messages);
			wizard.Abort();
		}

		[Fact]
		public void BooksAPackage() {
			// With alacarte false, air, hotel and car are searched together as itineraries under
			// ALL_RESULTS.
			TravelDB.TravelRow travel = Trip(true, true, true, false);
			Book(travel);
			Results(EldeniaBookingStage.ALL_RESULTS);
			DataGridViewRow itinerary = Grid.Rows[0];
			Assert.Contains("SFO -> JFK", itinerary.Cells["Air"].Value.ToString());
			Assert.Equal(new[] { "Hilton Garden Inn Howard Beach", "Marriott Jamaica Bay" },
				((DataGridViewComboBoxCell)itinerary.Cells["Hotel"]).Items.Cast<EldeniaTagItem>().Select(i => i.Text).OrderBy(t => t));
			Select(0);

			string summary = Summary(EldeniaBookingStage.PURCHASE_SUMMARY);
			Assert.Contains("Departing", summary);
			Assert.Contains("Hotel", summary);
			Assert.Contains("Rental", summary);
			Assert.Contains("Purchase", summary);
			// Two air rows (out and back), one hotel row and one car row are selected.
			Assert.Equal(new[] { 2, 1, 1 }, new[] { travel.GetSelAirRows().Length, travel.GetSelHotelRows().Length, travel.GetSelCarRows().Length });
			wizard.Abort();
		}

		[Fact]
		public void PurchasesTheTripWithPassengerDetailsAndPayment() {
			TravelDB.TravelRow travel = Trip(true, true, true, false);
			// The name comes from the traveler's profile, with the middle initial, until the
			// passenger page changes it.
			Assert.Contains("Ann L Archer", PackageSummary(travel));
			// The travelers' Change button opens the passenger page.
			HtmlClick("btnPsngr");
			Until(() => Stage == EldeniaBookingStage.PSNGR_INFO && Shown("kPagePassenger"));
			TravelerInfoCtrl passenger = Field<TableLayoutPanel>("tablePsngr").Controls.OfType<TravelerInfoCtrl>().Single();
			// The profile's frequent-flyer number with the trip's airline (UA) is offered.
			Assert.Contains("UA   MP4471029", Field<TableLayoutPanel>("tablePsngr").Controls.OfType<ComboBox>().Select(c => c.Text));
			passenger.txtBoxMiddleName.Text = "Lee";
			// Done stores the edited middle name and the offered membership, and returns to the
			// purchase summary.
			Field<TableLayoutPanel>("tablePsngr").Controls.OfType<Button>().Single(b => b.Text == "Done").PerformClick();
			string summary = Summary(EldeniaBookingStage.PURCHASE_SUMMARY);
			Assert.Contains("Ann Lee Archer", summary);
			Assert.Contains("UA MP4471029", summary);

			Pay();
			// The wizard ends either by being disposed or by being hidden, so both are accepted.
			Until(() => wizard.IsDisposed || !wizard.Visible);
			Assert.Equal(DialogResult.OK, wizard.DialogResult);
			Assert.Equal("STATE_CONFIRMED", travel.State);
			Assert.NotEqual(string.Empty, travel.RecLocator);
			Assert.Equal("4111111111111111", travel.GetTravelPreference(1).Travel_Payment.Card.CardNumber);
			Assert.Equal("SPRING", travel.GetTravelPreference(1).Travel_PromoCode[0].PromotionCode);
			Assert.Equal("MP4471029", travel.Travelers[0].FrequentMembership.Single().MembershipId);
			Assert.Empty(messages);
		}

		[Fact]
		public void GoesBackSkipsChangesAndStartsOver() {
			TravelDB.TravelRow travel = Trip(true, true, false);
			Book(travel);
			Results(EldeniaBookingStage.AIR_IN_RESULTS);
			Select(0);
			Results(EldeniaBookingStage.AIR_OUT_RESULTS);
			Header("btnSpecBack");
			Results(EldeniaBookingStage.AIR_IN_RESULTS);
			// Going back from the outbound flights also drops the inbound flight chosen before.
			Assert.Null(travel.GetSelAirRow(1, false));
			Select(1);
			Results(EldeniaBookingStage.AIR_OUT_RESULTS);
			Select(0);
			Summary(EldeniaBookingStage.AIR_SUMMARY);
			Assert.Equal("United Airlines 1520", travel.GetSelAirRow(1, true).GetAirSegSummary(""));

			Header("btnSpecSkip");
			Results(EldeniaBookingStage.HOTEL_RESULTS);
			// Skip leaves no selected flights at all and moves on to the hotel.
			Assert.Empty(travel.GetSelAirRows());

			// Change opens the FormTravelBook2 dialog; OK there searches again, passing through
			// HOTEL_SEARCH.
			dialogs["FormTravelBook2"] = f => ((Button)f.Controls.Find("btnOK", true)[0]).PerformClick();
			Header("btnSpecChange");
			Until(() => Stage == EldeniaBookingStage.HOTEL_SEARCH);
			Results(EldeniaBookingStage.HOTEL_RESULTS);

			dialogs["FormTravelBook3"] = f => {
				// The handler removes itself first, so it answers only one FormTravelBook3.
				dialogs.Remove("FormTravelBook3");
				CtrlTravelPrefs leg = ((FormTravelBook3)f).CtrlTravPrefList[0];
				leg.TxtBoxDestination.Text = "JFK";
				TripRequest.Key(leg.TxtBoxDestination, Keys.Return);
				((Button)f.Controls.Find("btnOK", true)[0]).PerformClick();
			};
			Header("btnSpecStart");
			Until(() => Stage == EldeniaBookingStage.HOTEL_SEARCH);
			Results(EldeniaBookingStage.HOTEL_RESULTS);
			// Typing JFK and pressing Return sets the destination, which is stored as the city
			// "New York, NY".
			Assert.Equal("New York, NY", travel.GetTravelPreference(1).Travel_Dest.address);
			wizard.Abort();
		}

		[Fact]
		public void CancelsWithFeedback() {
			Book(Trip(true, false, false));
			Results(EldeniaBookingStage.AIR_IN_RESULTS);
			// Continue Booking keeps the wizard open; Quit Booking closes it with the feedback.
			dialogs["FormItineraryCancel"] = f => ((Button)f.Controls.Find("btnContinue", true)[0]).PerformClick();
			// Close shows the cancel dialog, and Continue Booking keeps the wizard open.
			wizard.Close();
			Assert.True(wizard.Visible);
			dialogs["FormItineraryCancel"] = f => {
				((RadioButton)f.Controls.Find("radioReason0", true)[0]).Checked = true;
				f.Controls.Find("txtComments", true)[0].Text = "Over budget";
				((Button)f.Controls.Find("btnQuit", true)[0]).PerformClick();
			};
			wizard.Close();
			Assert.Equal(DialogResult.Cancel, wizard.DialogResult);
			// The feedback records the stage it was cancelled in by name, the text of the first
			// reason, and the comment.
			Assert.Equal(new[] { "AIR_IN_RESULTS", "The prices are too high", "Over budget" },
				new[] { wizard.TravelServiceFeedback.ClientBookingStage, wizard.TravelServiceFeedback.Reason, wizard.TravelServiceFeedback.Comments });
		}

		[Fact]
		public void KeepsTheWindowSizeInTheTravelerData() {
			TravelDB.TravelRow travel = Trip(true, false, false);
			// The size is written to the traveler data while the window is shown, and the next
			// wizard opens at that size.
			using (FormBookingWizard first = new FormBookingWizard(travel.Id, null)) {
				first.Show();
				first.Size = new Size(1000, 700);
				TravelerData saved = TravelEngine.DB.Traveler[0].TravelerData;
				Assert.Equal(new[] { 1000, 700 }, new[] { saved.LastUsedSearchWindowWidth, saved.LastUsedSearchWindowHeight });
				first.Abort();
			}
			using (FormBookingWizard next = new FormBookingWizard(travel.Id, null))
				Assert.Equal(new Size(1000, 700), next.Size);
		}

		[Fact]
		public void AnErrorOnPricingGoesBackToTheFlights() {
			TravelDB.TravelRow travel = Trip(true, false, false);
			Book(travel);
			Results(EldeniaBookingStage.AIR_IN_RESULTS);
			Select(0);
			Results(EldeniaBookingStage.AIR_OUT_RESULTS);
			// Pricing fails with the server's message and the wizard goes back to the inbound
			// flights.
			travel.EldeniaId = "T0";	// a search the server no longer has
			Select(0);
			Until(() => messages.Count > 0);
			Assert.Equal(new[] { "Transaction Doesnt exist" }, messages);
			Results(EldeniaBookingStage.AIR_IN_RESULTS);
			wizard.Abort();
		}

		[Fact]
		public void AnErrorOnConfirmingKeepsTheSummary() {
			TravelDB.TravelRow travel = Trip(true, true, true, false);
			PackageSummary(travel);
			foreach (TravelDB.AirResvRow a in travel.GetSelAirRows())
				a.TxnId = "T0";
			Pay();
			Until(() => messages.Count > 0);
			Assert.Equal(new[] { "Transaction Doesnt exist" }, messages);
			Summary(EldeniaBookingStage.PURCHASE_SUMMARY);
			// The summary stays shown and the trip is not confirmed.
			Assert.NotEqual("STATE_CONFIRMED", travel.State);
			wizard.Abort();
		}

		[Fact]
		public void AsksForTheMissingPassengerNameBeforeConfirming() {
			TravelDB.TravelRow travel = Trip(true, true, true, false, false);
			Assert.Contains("Reserve", PackageSummary(travel));
			HtmlClick("btnNext");
			Until(() => Stage == EldeniaBookingStage.PSNGR_INFO && Shown("kPagePassenger"));
			TravelerInfoCtrl passenger = Field<TableLayoutPanel>("tablePsngr").Controls.OfType<TravelerInfoCtrl>().Single();
			// With an empty last name, Done shows a message, keeps the passenger page, and stores
			// no traveler.
			passenger.txtBoxLastName.Text = string.Empty;
			Field<TableLayoutPanel>("tablePsngr").Controls.OfType<Button>().Single(b => b.Text == "Done").PerformClick();
			Assert.Equal(new[] { "Passenger's Last Name/Surname needs to be entered before proceeding!" }, messages);
			Assert.Equal(EldeniaBookingStage.PSNGR_INFO, Stage);
			Assert.Null(TravelEngine.DB.Travel.FindById(travel.Id).TravelData.Travelers[0].Traveler);
			wizard.Abort();
		}
	}
}
