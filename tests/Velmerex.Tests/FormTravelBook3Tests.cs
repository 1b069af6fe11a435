/*
 * Holds the shared sign-in helpers and the tests of FormTravelBook3, the trip request form with
 * one CtrlTravelPrefs per leg. SignIn swaps in freshly loaded TravelCollections, writes two-choice
 * value lists into them and stores a traveler whose defaults are the first choices. SignOut puts
 * the saved collections back, so every test pairs the two calls. The tests drive the form's
 * controls directly or through reflected key and mouse handlers, and pump messages so queued work
 * runs. They then press OK and read the resulting preferences or the validation message.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;
using SelvoTix;
using TravelService;
using Xunit;

namespace Velmerex.Tests {
	// The signed-in traveler as the subscriber service leaves her: her defaults (home airport SFO,
	// economy, lowest fare, nonstop, aisle, midsize car, king bed) and the service's value lists.
	static class TripRequest {
		/// <summary>
		/// Thirty days ahead, so dates built from it are always in the future when a test runs.
		/// </summary>
		public static readonly DateTime Day = DateTime.Today.AddDays(30);
		/// <summary>
		/// Each row holds a preference key, a TravelEventPreference property, then two name/value
		/// pairs. SignIn offers both choices and makes the first one's value the default.
		/// </summary>
		static readonly string[][] Lists = {
			new[] { "class_preference", "Air_Class", "economy", "Economy", "business", "Business" },
			new[] { "air_ticket_price_policy", "Air_FareType", "lowest", "Lowest fare", "refundable", "Refundable fares only" },
			new[] { "non_stop", "Air_Stops", "nonstop", "Nonstop only", "any", "Any number of stops" },
			new[] { "seat_preference", "Air_SeatPreference", "aisle", "Aisle", "window", "Window" },
			new[] { "preferred_airline_handling", "Air_PricePolicy", "preferred_first", "Preferred airlines first", "preferred_only", "Preferred airlines only" },
			new[] { "car_type", "Auto_CarType", "midsize", "Midsize", "suv", "SUV" },
			new[] { "bed_type", "Hotel_BedType", "king", "King", "queen", "Queen" } };

		/// <summary>
		/// The collections in place before SignIn, restored by SignOut.
		/// </summary>
		static TravelCollections shared;

		// The lists go into a copy of the reference data, which SignOut puts back.
		public static void SignIn() {
			shared = TravelEngine.TC;
			TravelEngine.TC = new TravelCollections();
			TravelEngine.TC.Load();
			TravelCollections.PreferencesDataTable lists = TravelEngine.TC.Preferences;
			TravelEngine.DB.Clear();
			TravelDB.TravelerRow me = TravelEngine.DB.Traveler.NewTravelerRow();
			me.UserName = "ann.archer@example.com";
			me.Password = "Tr4vel-Ann";
			TravelEngine.DB.Traveler.AddTravelerRow(me);
			TravelEventPreference def = new TravelEventPreference { Air_AirportDep = new[] { new Airport("SFO") } };
			foreach (string[] l in Lists) {
				// Reuses a row the loaded collections already have for this key, else adds one.
				TravelCollections.PreferencesRow row = lists.FindByPreference(l[0]);
				if (row == null) {
					row = lists.NewPreferencesRow();
					row.Preference = l[0];
					lists.AddPreferencesRow(row);
				}
				row.Values = new[] { new PreferenceEnum { Name = l[2], Value = l[3] }, new PreferenceEnum { Name = l[4], Value = l[5] } };
				// Sets the default by property name through reflection, converting the display
				// value, such as Economy, with that property's own converter.
				typeof(TravelEventPreference).GetProperty(l[1]).SetValue(def, def.GetConverter(l[1]).ConvertFrom(null, null, l[3]), null);
			}
			me.TravelerPreference = def;
			TravelEngine.DB.Save(true);
		}

		public static void SignOut() {
			TravelEngine.TC = shared;
		}

		// A trip for a meeting from 13:00 on Day to noon two days later, with flight, hotel and car.
		public static TravelEventPreference Meeting() {
			TravelEventPreference pref = new TravelEventPreference(TravelEventPreference.Default());
			pref.Appt_Subject = "Sales meeting";
			pref.Appt_StartTime = Day.AddHours(13);
			pref.Appt_EndTime = Day.AddDays(2).AddHours(12);
			pref.Air = pref.Hotel = pref.Auto = true;
			return pref;
		}

		public static T Find<T>(Control root, string name) where T : Control {
			// Searches all descendants and takes the first match. No match throws on the empty
			// array, and a wrong type throws on the cast.
			return (T)root.Controls.Find(name, true)[0];
		}

		/// <summary>
		/// Ten rounds of DoEvents and a 20 ms sleep give queued messages and timers about 200 ms to
		/// run.
		/// </summary>
		public static void Pump() {
			for (int i = 0; i < 10; i++) {
				Application.DoEvents();
				Thread.Sleep(20);
			}
		}

		public static void Key(Control box, Keys key) {
			// OnKeyDown is protected, so it is called by reflection; the control's key handling
			// runs without focus or a real keystroke.
			typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(box, new object[] { new KeyEventArgs(key) });
			Pump();
		}

		public static string[] Codes(Airport[] airports) {
			return airports.Select(a => a.AirportCode).ToArray();
		}
	}

	[Collection("Data sets")]
	public class FormTravelBook3Tests : IClassFixture<TravelServerFixture>, IDisposable {
		static readonly DateTime Day = TripRequest.Day;

		public FormTravelBook3Tests() {
			TripRequest.SignIn();
		}

		public void Dispose() {
			TripRequest.SignOut();
		}

		/// <summary>
		/// PropagateApptTimesToFch is run on the preference before the form sees it. The form is
		/// then shown as an import and given time to settle.
		/// </summary>
		static FormTravelBook3 Open(TravelEventPreference pref) {
			FormTravelBook3.PropagateApptTimesToFch(pref, pref);
			FormTravelBook3 form = new FormTravelBook3(new[] { pref }, TripChangeType.ApptImport);
			form.Show();
			TripRequest.Pump();
			return form;
		}

		static void Ok(FormTravelBook3 form) {
			TripRequest.Find<Button>(form, "btnOK").PerformClick();
		}

		[Fact]
		public void SingleCityTripComesBackWithItsFlightHotelAndCar() {
			using (FormTravelBook3 form = new FormTravelBook3(TripRequest.Meeting(), TripChangeType.NewTravel)) {
				form.Show();
				CtrlTravelPrefs leg = form.CtrlTravPrefList[0];
				leg.TxtBoxDestination.Text = "JFK";
				// Return resolves the typed code into the leg's destination.
				TripRequest.Key(leg.TxtBoxDestination, Keys.Return);
				// Index 0 makes the outbound time a departure time and index 1 makes the return
				// time an arrival time, as Air_TimeInIsArrival false and Air_TimeOutIsArrival true
				// show.
				leg.CtrlAirPrefs.CmbBoxLeaveArrDep.SelectedIndex = 0;
				leg.CtrlAirPrefs.CmbBoxTimeOfDayStart.Text = "7:00 AM";
				leg.CtrlAirPrefs.CmbBoxReturnArrDep.SelectedIndex = 1;
				leg.CtrlAirPrefs.CmbBoxTimeOfDayEnd.Text = "Anytime";
				leg.CtrlAirPrefs.DtPickerEnd.Value = Day.AddDays(3);
				// Unchecked, the car locations are not given, so the result asks for them to be
				// deduced.
				TripRequest.Find<CheckBox>(leg.CtrlCarPrefs, "chkBoxSelectCustomCarLocations2").Checked = false;
				Ok(form);

				Assert.Equal(DialogResult.OK, form.DialogResult);
				TravelEventPreference p = form.TravelEventPreferences.Single();
				Assert.Equal("New York, NY", p.Travel_Dest.address);
				Assert.Equal(new[] { "SFO", "JFK" }, TripRequest.Codes(p.Air_AirportDep).Concat(TripRequest.Codes(p.Air_AirportArv)));
				Assert.Equal(new object[] { Day.AddHours(7), false, Day.AddDays(3), "Anytime", true, false },
					new object[] { p.Air_DateTimeIn, p.Air_TimeInIsArrival, p.Air_DateTimeOut, p.Air_TimeConstraintOut, p.Air_TimeOutIsArrival, p.Air_OneWay });
				// Hotel and car keep the meeting's own times: check-in at noon on Day and the car
				// from the 13:00 start, both ending at noon two days later. The flight returns a
				// day after that.
				Assert.Equal(new[] { Day.AddHours(12), Day.AddDays(2).AddHours(12) }, new[] { p.Hotel_DateTimeIn, p.Hotel_DateTimeOut });
				Assert.Equal(new[] { Day.AddHours(13), Day.AddDays(2).AddHours(12) }, new[] { p.Auto_DateTimeIn, p.Auto_DateTimeOut });
				Assert.True(p.Auto_LocationDeduce);
			}
		}

		[Fact]
		public void KeepsTheBedTypeChosenWhereTheProfileHasNone() {
			// The profile default loses its bed type, so only the request's Queen can supply one.
			TravelEventPreference.Default().Hotel_BedType = null;
			TravelEventPreference pref = TripRequest.Meeting();
			pref.Air_AirportArv = new[] { new Airport("JFK") };
			pref.Hotel_BedType = (Preference)pref.GetConverter("Hotel_BedType").ConvertFrom(null, null, "Queen");
			using (FormTravelBook3 form = Open(pref)) {
				Ok(form);
				Assert.Equal(DialogResult.OK, form.DialogResult);
				Assert.Equal("Queen", form.TravelEventPreferences[0].Hotel_BedType.ToString());
			}
		}

		// A new installation: the startup wizard signs Ann in, and her first request offers the service's lists.
		[Fact]
		public void FirstRequestAfterSignInHasThePreferenceLists() {
			// Empties the traveler data and the preference lists, so the lists must come from the
			// service after sign-in.
			TravelEngine.DB.Clear();
			TravelEngine.TC.Preferences.Clear();
			// Reached by reflection from the assembly holding Logger, because the settings class
			// is looked up there by name.
			System.Configuration.ApplicationSettingsBase settings = (System.Configuration.ApplicationSettingsBase)typeof(Logger).Assembly
				.GetType("SelvoTix.Properties.Settings").GetProperty("Default").GetValue(null, null);
			settings["FetchEnums"] = true;
			TravelEngine.BE = new TravelBookingEngine();
			using (CalriRel.FormStartupWizard wizard = new CalriRel.FormStartupWizard()) {
				wizard.Show();
				TripRequest.Find<TextBox>(wizard, "txtUser").Text = "ann.archer@example.com";
				TripRequest.Find<TextBox>(wizard, "txtPassword").Text = "Tr4vel-Ann";
				// Signs in with the credentials SignIn stored.
				wizard.AcceptButton.PerformClick();
				Assert.Equal(DialogResult.OK, wizard.DialogResult);
			}
			using (FormTravelBook3 form = new FormTravelBook3(TripRequest.Meeting(), TripChangeType.NewTravel)) {
				form.Show();
				CtrlTravelPrefs leg = form.CtrlTravPrefList[0];
				Assert.NotEmpty(leg.CtrlAirPrefs.CmbBoxClass.Items);
				Assert.NotEmpty(leg.CtrlCarPrefs.CmbBoxType.Items);
			}
			// This test made its own engine, so it stops it.
			TravelEngine.BE.Stop();
		}

		[Fact]
		public void RoundTripThenOneWay() {
			TravelEventPreference pref = TripRequest.Meeting();
			pref.Air_AirportArv = new[] { new Airport("ORD") };
			pref.Auto = false;
			using (FormTravelBook3 form = Open(pref)) {
				CtrlTravelPrefs leg = form.CtrlTravPrefList[0];
				Ok(form);
				Assert.Equal(DialogResult.OK, form.DialogResult);
				Assert.False(form.TravelEventPreferences[0].Air_OneWay);
				Assert.Equal("Chicago, IL", form.TravelEventPreferences[0].Travel_Dest.address);

				// Reset so that the next OK's result is not confused with the first one.
				form.DialogResult = DialogResult.None;
				leg.RadioOneWay.Checked = true;
				Assert.False(leg.CtrlAirPrefs.DtPickerEnd.Visible);
				Ok(form);
				Assert.Equal(DialogResult.OK, form.DialogResult);
				TravelEventPreference p = form.TravelEventPreferences[0];
				// Meeting turned the hotel on, yet the one-way result has it off.
				Assert.Equal(new[] { true, true, false, false }, new[] { p.Air_OneWay, p.Air, p.Hotel, p.Auto });
			}
		}

		[Fact]
		public void MultiCityTripAddsAndRemovesCitiesUntilItIsLeft() {
			TravelEventPreference pref = TripRequest.Meeting();
			pref.Air_AirportArv = new[] { new Airport("JFK") };
			pref.Hotel = pref.Auto = false;
			using (FormTravelBook3 form = Open(pref)) {
				CtrlTravelPrefs first = form.CtrlTravPrefList[0];
				// Only multi-city mode shows the add-city button.
				first.RadioMultiCity.Checked = true;
				Assert.True(first.BtnAddCity.Visible);
				first.BtnAddCity.PerformClick();
				CtrlTravelPrefs second = form.CtrlTravPrefList[1];
				// A new leg starts where the previous one arrives.
				Assert.Equal("JFK", second.CtrlAirPrefs.TxtBoxFlightFrom.Text);
				second.CtrlAirPrefs.TxtBoxFlightTo.Text = "ORD";
				TripRequest.Key(second.CtrlAirPrefs.TxtBoxFlightTo, Keys.Return);
				second.CtrlAirPrefs.DtPickerStart.Value = Day.AddDays(2);
				second.BtnAddCity.PerformClick();
				Assert.Equal(new[] { TripType.MultiCityPrimary, TripType.MultiCitySecondary, TripType.MultiCitySecondaryEnd },
					form.CtrlTravPrefList.Select(c => c.CurrentTripType).ToArray());

				// Closing the middle leg renumbers the rest: the last leg becomes index 1 and
				// stays the end leg.
				TripRequest.Find<Button>(second, "btnClose").PerformClick();
				Assert.Equal(new[] { TripType.MultiCityPrimary, TripType.MultiCitySecondaryEnd }, form.CtrlTravPrefList.Select(c => c.CurrentTripType).ToArray());
				Assert.Equal(1, form.CtrlTravPrefList[1].Index);

				// Leaving multi-city raises a single question, and Yes drops every leg but the
				// first.
				Assert.Single(MessageBoxes.Answer(DialogResult.Yes, () => first.RadioRoundTrip.Checked = true));
				Assert.Equal(new[] { first }, form.CtrlTravPrefList);
				Assert.Equal(TripType.RoundTrip, first.CurrentTripType);
				Assert.Single(form.TravelEventPreferences);
			}
		}

		[Fact]
		public void FindsAPlaceByNameOrAirportCodeAndTheAirportsNearIt() {
			using (FormTravelBook3 form = Open(TripRequest.Meeting())) {
				CtrlTravelPrefs leg = form.CtrlTravPrefList[0];
				leg.TxtBoxDestination.Text = "Union Square";
				// The lookup answers later, so messages are pumped up to 100 times, about 20
				// seconds, until airports arrive.
				for (int i = 0; i < 100 && form.LocFinderDropDown.Airports.Length == 0; i++)
					TripRequest.Pump();
				Assert.Equal(new[] { "SFO", "OAK", "SJC" }, form.LocFinderDropDown.Airports.Select(a => a.Code));
				DataGridView airports = TripRequest.Find<DataGridView>(form.LocFinderDropDown, "dgvAirports");
				// Column 1 of row 1 is the OAK entry, the second airport listed. Clicking it adds
				// to the selection, since SFO stays selected.
				Rectangle oak = airports.GetCellDisplayRectangle(1, 1, false);
				typeof(Control).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance)
					.Invoke(airports, new object[] { new MouseEventArgs(MouseButtons.Left, 1, oak.X + 2, oak.Y + 2, 0) });
				TripRequest.Key(leg.TxtBoxDestination, Keys.Return);
				LocFinderTextBoxTag dest = (LocFinderTextBoxTag)leg.TxtBoxDestination.Tag;
				Assert.Equal("333 Post St, San Francisco, CA 94108, USA", leg.TxtBoxDestination.Text);
				Assert.Equal(new[] { "SFO", "OAK" }, dest.SelectedAirports.Select(a => a.AirportCode));
				Assert.Equal("SFO, OAK", leg.CtrlAirPrefs.TxtBoxFlightTo.Text);

				leg.CtrlCarPrefs.TxtBoxPickUp.Text = "ORD";
				// The pickup box takes one place only, unlike the destination.
				Assert.False(form.LocFinderDropDown.MultiSelect);
				TripRequest.Key(leg.CtrlCarPrefs.TxtBoxPickUp, Keys.Return);
				Assert.Equal("ORD", ((LocFinderTextBoxTag)leg.CtrlCarPrefs.TxtBoxPickUp.Tag).SelectedTravelServiceLocation.Airport);
			}
		}

		// The leg is refused with the reason; the form stays open.
		static void Refused(FormTravelBook3 form, string reason) {
			Ok(form);
			Assert.Equal(DialogResult.None, form.DialogResult);
			Assert.Equal(reason, form.CtrlTravPrefList[0].ValidateData());
		}

		[Fact]
		public void RefusesAFlightWithoutDestination() {
			TravelEventPreference pref = TripRequest.Meeting();
			pref.Hotel = pref.Auto = false;
			using (FormTravelBook3 form = Open(pref))
				Refused(form, "Please select a flight destination");
		}

		[Fact]
		public void RefusesAReturnBeforeTheDeparture() {
			TravelEventPreference pref = TripRequest.Meeting();
			pref.Air_AirportArv = new[] { new Airport("JFK") };
			pref.Hotel = pref.Auto = false;
			using (FormTravelBook3 form = Open(pref)) {
				// One day before Day, the meeting's first day.
				form.CtrlTravPrefList[0].CtrlAirPrefs.DtPickerEnd.Value = Day.AddDays(-1);
				Refused(form, "Your travel return date/time precedes your departure date/time. Please select a new one");
			}
		}

		[Fact]
		public void RefusesDatesInThePast() {
			TravelEventPreference pref = TripRequest.Meeting();
			pref.Air_AirportArv = new[] { new Airport("JFK") };
			// Three days back, before today whatever day the test runs.
			pref.Appt_StartTime = DateTime.Today.AddDays(-3).AddHours(13);
			pref.Auto = false;
			using (FormTravelBook3 form = Open(pref))
				Refused(form, "Your selected travel dates are in the past. Please select ones in the future");
		}
	}
}
