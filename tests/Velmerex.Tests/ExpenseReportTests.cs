/*
 * Generates expense reports through TravelExpenseReporter and checks the written files line by
 * line. TestTrips fills the shared database with a confirmed or unconfirmed trip whose flights,
 * hotel and car carry fixed costs. MessageBoxes runs the generator while a Windows Forms timer
 * answers and records each message box it raises, so an empty list means no error was shown. Each
 * test starts from an empty database and no report folder, then reads the report by a name built
 * from the trip ids and the first departure and last return day.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using SelvoTix;
using TravelService;
using Xunit;

namespace Velmerex.Tests {
	// Trips as TravelBookingEngine leaves them after a confirm: booked reservations with their costs, booked by
	// the signed-in user.
	static class TestTrips {
		/// <summary>
		/// Wraps an amount as the reservation's total estimated cost, the figure the report's cells
		/// carry.
		/// </summary>
		static TravelServiceCostInformation Cost(float amount) {
			return new TravelServiceCostInformation { TotalEstimatedCost = new TravelServiceRate { Amount = amount } };
		}

		// Flies from-to on day at 8:00, back three days later at 17:30; hotel and car at the destination.
		public static TravelDB.TravelRow Add(string state, DateTime day, string from, string to) {
			TravelDB db = TravelEngine.DB;
			// Added only once, so several trips in one test share one traveler.
			if (db.Traveler.Count == 0) // the signed-in user
				db.Traveler.AddTravelerRow("pat.quinn@example.com", null, "Pat Quinn", null, null, null, "Pat", null, "Quinn", null, null, "Traveler", null, null);
			TravelDB.TravelRow t = db.Travel.NewTravelRow();
			t.State = state;
			t.RecLocator = "VX7Q2M";
			t.TravelData = new TravelData { Travelers = new[] { new TravelServiceTravelerInfo { Traveler = new Subscriber { Firstname = "Pat", Lastname = "Quinn" } } } };
			db.Travel.AddTravelRow(t);
			t.AddTravelSeg(new TravelEventPreference { Appt_Subject = "Sales meeting " + to, Appt_StartTime = day.AddHours(13), Appt_EndTime = day.AddDays(3).AddHours(12),
				Air_AirportDep = new[] { new Airport(from) }, Air_AirportArv = new[] { new Airport(to) } }, "OLK-1");
			// The price is passed both as the row's amount and inside CostInfo.
			db.AirResv.AddAirResvRow(t, 1, "A1", from, to, day.AddHours(8), day.AddHours(10.5), 412.6f, 0, "VX7Q2M", "AIR1", "T1", "TicketConfirmed", "", true, "", "", new AirResvData { CostInfo = Cost(412.6f) });
			db.AirResv.AddAirResvRow(t, 1, "A2", to, from, day.AddDays(3).AddHours(17.5), day.AddDays(3).AddHours(23), 388.4f, 0, "VX7Q2M", "AIR2", "T1", "TicketConfirmed", "", false, "", "", new AirResvData { CostInfo = Cost(388.4f) });
			db.HotelResv.AddHotelResvRow(t, 1, "H1", "VX7Q2M", "HTL1", "T1", "HoldConfirmed", "", "", "", "Grand Hyatt", "Hyatt", day.AddHours(15), day.AddDays(3).AddHours(11), 4, new HotelResvData { CostInfo = Cost(500f) });
			db.CarResv.AddCarResvRow(t, 1, "C1", to, to, "VX7Q2M", "CAR1", "T1", "HoldConfirmed", "", "", "", "Hertz", "Compact", day.AddHours(11.5), day.AddDays(3).AddHours(15), new CarResvData { CostInfo = Cost(100f) });
			return t;
		}
	}

	// Answers the message boxes shown while an action runs (Mono's message box form) and returns their texts.
	static class MessageBoxes {
		public static List<string> Answer(DialogResult answer, Action action) {
			List<string> texts = new List<string>();
			Form last = null;
			// A Windows Forms timer ticks on this thread, so it fires only while the action pumps
			// messages, as a modal message box does.
			using (Timer timer = new Timer { Interval = 100 }) {
				timer.Tick += delegate {
					foreach (Form f in Application.OpenForms) {
						// Comparing with last skips the box already answered, which can still be
						// listed in OpenForms for a tick while it closes.
						if (f.GetType().Name == "MessageBoxForm" && f != last) {
							texts.Add((string)f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f));
							(last = f).DialogResult = answer;
							break;
						}
					}
				};
				timer.Start();
				action();
			}
			return texts;
		}
	}

	[Collection("Data sets")]
	public class ExpenseReportTests {
		static string Reports { get { return TravelEngine.RSI_USER_DATA_PATH + "Expense Reports\\"; } }

		public ExpenseReportTests() {
			TravelEngine.DB.Clear();
			// Deleted with its contents so that each test sees only the reports it makes itself.
			if (Directory.Exists(Reports))
				Directory.Delete(Reports, true);
		}

		static List<string> Generate(params long[] ids) {
			return MessageBoxes.Answer(DialogResult.OK, () => new TravelExpenseReporter().Generate(ids));
		}

		static string[] Report(string name) {
			return File.ReadAllLines(Reports + name);
		}

		[Fact]
		public void OneConfirmedTrip() {
			TravelDB.TravelRow t = TestTrips.Add("STATE_CONFIRMED", new DateTime(2027, 3, 9), "BOS", "DEN");
			Assert.Empty(Generate(t.Id));

			string[] lines = Report("VelmerexExpense" + t.Id + "_20270309-20270312.xls");
			Assert.Equal(new[] { "[Expense Report]", "A1=Name:  Pat Quinn", "G3=Month:  Mar", "G4=Year:  2027" }, new ArraySegment<string>(lines, 0, 4));
			// per diem: the 9th to the 12th; air on the days of departure; hotel and car per night, the cents left on the last
			foreach (string cell in new[] { "J5.Interior.Color=65535", "M5.Interior.Color=65535", "J7==412.6", "M7==388.4",
				"K8==166.66", "L8==166.66", "M8==166.68", "K10==33.33", "L10==33.33", "M10==33.34" })
				Assert.Contains(cell, lines);
			Assert.DoesNotContain("I5.Interior.Color=65535", lines);
			Assert.DoesNotContain("N5.Interior.Color=65535", lines);
			Assert.Equal("[Rates]", lines[lines.Length - 1]);

			// Made again, in a culture that writes a decimal comma: the same header, amounts in a formula's own syntax.
			CultureInfo culture = System.Threading.Thread.CurrentThread.CurrentCulture;
			// de-DE writes decimals with a comma. The finally puts the thread's culture back even
			// if Generate throws, so later tests keep their culture.
			System.Threading.Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
			try {
				Assert.Empty(Generate(t.Id));
			} finally {
				System.Threading.Thread.CurrentThread.CurrentCulture = culture;
			}
			// The name is the same as before, so this reads the report written over the first one.
			string[] again = Report("VelmerexExpense" + t.Id + "_20270309-20270312.xls");
			Assert.Equal(new ArraySegment<string>(lines, 0, 4), new ArraySegment<string>(again, 0, 4));
			Assert.Contains("J7==412.6", again);
			Assert.Contains("K8==166.66", again);
		}

		[Fact]
		public void TripsOfADateRange() {
			TravelDB.TravelRow march = TestTrips.Add("STATE_CONFIRMED", new DateTime(2027, 3, 9), "BOS", "DEN");
			TravelDB.TravelRow april = TestTrips.Add("STATE_CONFIRMED", new DateTime(2027, 4, 20), "SFO", "ORD");
			TravelDB.TravelRow option = TestTrips.Add("STATE_UNCONFIRMED", new DateTime(2027, 4, 1), "SFO", "LAX");
			Assert.Empty(Generate(march.Id, april.Id, option.Id));

			// The unconfirmed trip is left out: only the two confirmed ids make up the name, and
			// the range runs from the first trip's departure to the second trip's return.
			string[] lines = Report("VelmerexExpense" + march.Id + april.Id + "_20270309-20270423.xls");
			Assert.Contains("G3=Month:  Mar - Apr", lines);
			foreach (string cell in new[] { "J5.Interior.Color=65535", "F6.Interior.Color=65535", "I6.Interior.Color=65535", "J7==412.6", "F7==412.6", "I7==388.4" })
				Assert.Contains(cell, lines);
			Assert.DoesNotContain("B5.Interior.Color=65535", lines);
		}

		[Fact]
		public void NoTripSelected() {
			Assert.Equal(new[] { "Cannot generate expense report for selected trips!" }, Generate());
			Assert.Empty(Directory.GetFiles(Reports));
		}

		[Fact]
		public void LoneUnconfirmedTrip() {
			TravelDB.TravelRow t = TestTrips.Add("STATE_UNCONFIRMED", new DateTime(2027, 3, 9), "BOS", "DEN");
			Assert.Equal(new[] { "Cannot generate expense report for unconfirmed trips!" }, Generate(t.Id));
			Assert.Empty(Directory.GetFiles(Reports));
		}

		[Fact]
		public void TemplateMissing() {
			TravelDB.TravelRow t = TestTrips.Add("STATE_CONFIRMED", new DateTime(2027, 3, 9), "BOS", "DEN");
			string resources = TravelEngine.RSI_RESOURCE_PATH;
			// A new GUID-named folder under the temp path, which does not exist, so no template
			// can be found there.
			TravelEngine.RSI_RESOURCE_PATH = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
			try {
				Assert.Equal(new[] { "Expense report template not found!" }, Generate(t.Id));
			} finally {
				TravelEngine.RSI_RESOURCE_PATH = resources;
			}
		}

		[Fact]
		public void ReportCannotBeSaved() {
			TravelDB.TravelRow t = TestTrips.Add("STATE_CONFIRMED", new DateTime(2027, 3, 9), "BOS", "DEN");
			string name = "VelmerexExpense" + t.Id + "_20270309-20270312.xls";
			// A folder with the report's exact name blocks writing the file, so saving fails.
			Directory.CreateDirectory(Reports + name);
			Assert.Equal(new[] { "Cannot save Velmerex expense report file " + name }, Generate(t.Id));
		}
	}
}
