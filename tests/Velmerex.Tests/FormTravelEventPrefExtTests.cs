/*
 * Drives the extended travel-preference form on a meeting request and reads back what the form
 * wrote into the preference object after OK. One test picks airlines, a hotel chain and a car
 * company through the form's collection choosers. The other checks how a traveler's seat
 * preference is shown and overridden. The constructor signs in before each test and Dispose signs
 * out, so every test starts with the same user.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using SelvoTix;
using TravelService;
using Xunit;

namespace Velmerex.Tests {
	[Collection("Data sets")]
	public class FormTravelEventPrefExtTests : IDisposable {
		public FormTravelEventPrefExtTests() {
			TripRequest.SignIn();
		}

		public void Dispose() {
			TripRequest.SignOut();
		}

		// Selects the item in the chooser's collection and adds it to the chosen ones.
		static void Choose(CollectionsChooser chooser, string name) {
			ListBox collection = TripRequest.Find<ListBox>(chooser, "listCollection");
			// FindStringExact gives -1 for a name that is not listed, and SetSelected then throws,
			// so a misspelt name fails the test at once.
			collection.SetSelected(collection.FindStringExact(name), true);
			TripRequest.Find<Button>(chooser, "btnAdd").PerformClick();
		}

		[Fact]
		public void ChoosesPreferredAirlinesHotelChainsAndCarCompanies() {
			TravelEventPreference pref = TripRequest.Meeting();
			using (FormTravelEventPrefExt form = new FormTravelEventPrefExt(pref)) {
				form.ActivePage = "Air";
				form.Show();
				CollectionsChooser airlines = TripRequest.Find<CollectionsChooser>(form, "selAir");
				Choose(airlines, "United Airlines");
				Choose(airlines, "Delta Air Lines");
				form.ActivePage = "Hotel";
				CollectionsChooser chains = TripRequest.Find<CollectionsChooser>(form, "selHotel");
				// The filter is set before choosing, so the hotel is looked up in the list that
				// filter shows.
				chains.ComboBoxCollectionFilter.SelectedIndex = chains.ComboBoxCollectionFilter.FindStringExact("Hilton Honors");
				Choose(chains, "Hampton Inn");
				form.ActivePage = "Car";
				Choose(TripRequest.Find<CollectionsChooser>(form, "selCar"), "Hertz");
				TripRequest.Find<Button>(form, "btnOk").PerformClick();

				Assert.Equal(DialogResult.OK, form.DialogResult);
				// The ids come back in the order of choosing, one per chosen name.
				Assert.Equal(new[] { "UA", "DL" }, pref.Air_Airlines.Select(a => a.IATACode));
				Assert.Equal(new[] { "HX" }, pref.Hotel_Chains.Select(c => c.Id));
				Assert.Equal(new[] { "ZE" }, pref.Auto_Vendors.Select(v => v.Id));
			}
		}

		[Fact]
		public void KeepsTheSignedInUsersSeatChosenForAnotherTraveler() {
			// Bob, whom the signed-in user (on the aisle) books for, sits by the window.
			TravelDB.TravelerRow bob = TravelEngine.DB.Traveler.NewTravelerRow();
			bob.UserName = "bob.baker@example.com";
			TravelEngine.DB.Traveler.AddTravelerRow(bob);
			TravelEventPreference bobs = new TravelEventPreference(TravelEventPreference.Default());
			// The seat value is made from its text by the property's own converter.
			bobs.Air_SeatPreference = (Preference)bobs.GetConverter("Air_SeatPreference").ConvertFrom(null, null, "Window");
			bob.TravelerPreference = bobs;
			TravelEventPreference pref = TripRequest.Meeting();
			pref.Travelers = new[] { new TravelServiceTravelerInfo(bob) };
			// With no seat on the request itself, the form shows the traveler's stored seat, which
			// is what the next assert checks.
			pref.Air_SeatPreference = null;
			using (FormTravelEventPrefExt form = new FormTravelEventPrefExt(pref)) {
				form.ActivePage = "Air";
				form.Show();
				ComboBox seat = TripRequest.Find<ComboBox>(form, "cbAirSeating");
				Assert.Equal("Window", seat.Text);
				seat.Text = "Aisle";
				TripRequest.Find<Button>(form, "btnOk").PerformClick();

				// The value typed into the combo box wins over the traveler's stored seat once OK
				// is clicked.
				Assert.Equal("Aisle", pref.Air_SeatPreference.ToString());
			}
		}
	}
}
