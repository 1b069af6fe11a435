/*
 * Opens FormTravelBook2 as the wizard's hotel editor for one leg, changes chain, rooms and
 * check-out, and checks the preference it returns. The constructor signs in, installs a Windows
 * Forms synchronization context and creates a booking engine. Dispose stops the engine and
 * restores the earlier context.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;
using SelvoTix;
using TravelService;
using Xunit;

namespace Velmerex.Tests {
	[Collection("Data sets")]
	public class FormTravelBook2Tests : IDisposable {
		static readonly DateTime Day = TripRequest.Day;
		readonly SynchronizationContext oldContext = SynchronizationContext.Current;

		public FormTravelBook2Tests() {
			TripRequest.SignIn();
			SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
			TravelEngine.BE = new TravelBookingEngine();
		}

		public void Dispose() {
			TravelEngine.BE.Stop();
			TripRequest.SignOut();
			SynchronizationContext.SetSynchronizationContext(oldContext);
		}

		// The wizard's "Change my Hotel Preferences" for a leg to JFK: another chain, two rooms, one more night.
		[Fact]
		public void EditsTheHotelOfOneLeg() {
			TravelEventPreference pref = TripRequest.Meeting();
			FormTravelBook3.PropagateApptTimesToFch(pref, pref);
			pref.Air_AirportArv = new[] { new Airport("JFK") };
			pref.Hotel_GeneralLocation = new Location { Airport = "JFK" };
			using (FormTravelBook2 form = new FormTravelBook2(pref, false, true, false)) {
				form.Text = "Change my Hotel Preferences";
				form.Show();
				TripRequest.Pump();
				Assert.False(TripRequest.Find<CheckBox>(form, "checkBoxHotel").Enabled);
				KryptonComboBox chain = TripRequest.Find<KryptonComboBox>(form, "cbHotelName");
				// Picked by display name; the returned chain carries the id HY.
				chain.SelectedIndex = chain.FindStringExact("Hyatt");
				TripRequest.Find<KryptonComboBox>(form, "cbHotelRooms").SelectedItem = 2;
				// Only the date is set here, yet both hotel times come back at 12:00.
				TripRequest.Find<DateTimePicker>(form, "dtPickerEnd").Value = Day.AddDays(3);
				TripRequest.Find<Button>(form, "btnOK").PerformClick();

				Assert.Equal(DialogResult.OK, form.DialogResult);
				TravelEventPreference p = form.TravelEventPreference;
				Assert.Equal(new[] { false, true, false }, new[] { p.Air, p.Hotel, p.Auto });
				Assert.Equal("HY", p.Hotel_Chains[0].Id);
				Assert.Equal(2, p.Hotel_Rooms);
				Assert.Equal(new[] { Day.AddHours(12), Day.AddDays(3).AddHours(12) }, new[] { p.Hotel_DateTimeIn, p.Hotel_DateTimeOut });
				// The original request still has air on: the form hands back a separate preference
				// with only hotel set.
				Assert.True(pref.Air);
			}
		}
	}
}
