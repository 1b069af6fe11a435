using System;
using System.IO;
using System.Windows.Forms;
using SelvoTix;
using Xunit;

namespace Velmerex.Tests {
	// The form writes its .ics files to %TEMP%, which is set to a new folder here.
	[Collection("Data sets")]
	public class FormICalTests : IDisposable {
		readonly string temp = Path.Combine(Path.GetTempPath(), "VelmerexICal-" + Guid.NewGuid().ToString("N"));
		readonly string oldTemp = Environment.GetEnvironmentVariable("TEMP");

		public FormICalTests() {
			TravelEngine.DB.Clear();
			Directory.CreateDirectory(temp);
			Environment.SetEnvironmentVariable("TEMP", temp);
		}

		public void Dispose() {
			Environment.SetEnvironmentVariable("TEMP", oldTemp);
			Directory.Delete(temp, true);
		}

		// Opens the form for a confirmed trip, enters the recipients, presses OK; the status line afterwards.
		static string SendTo(string recipients, Action<TravelDB.TravelRow> more = null) {
			TravelDB.TravelRow t = TestTrips.Add("STATE_CONFIRMED", new DateTime(2027, 3, 9), "BOS", "DEN");
			if (more != null)
				more(t);
			using (FormICal form = new FormICal(t.Id)) {
				form.Show();
				Assert.Equal("Sales meeting DEN", form.Controls.Find("txtBoxSubject", true)[0].Text);
				form.Controls.Find("txtBoxSendTo", true)[0].Text = recipients;
				((Button)form.Controls.Find("btnOK", true)[0]).PerformClick();
				Application.DoEvents();
				Assert.Equal(DialogResult.None, form.DialogResult);
				return form.Controls.Find("labelStatus", true)[0].Text;
			}
		}

		// CreateIcs ends each line with the platform's line break
		static string Entry(params string[] lines) {
			return string.Join(Environment.NewLine, lines) + Environment.NewLine;
		}

		string Ics(string name) {
			return File.ReadAllText(Path.Combine(temp, name));
		}

		[Fact]
		public void MailsTheTripsCalendarEntries() {
			// the hidden mail password is not decoded, so the mail step ends in the form's error line
			// a second flight from BOS, to ORD, after the trip
			Assert.Equal("Decrypt3DES is not supported.", SendTo("ann@example.com; bo@example.com", t => TravelEngine.DB.AirResv.AddAirResvRow(t, 1, "A3",
				"BOS", "ORD", new DateTime(2027, 3, 13, 8, 0, 0), new DateTime(2027, 3, 13, 10, 30, 0), 240f, 0, "VX7Q2M", "AIR3", "T1", "TicketConfirmed", "", true, "", "", new AirResvData())));

			// local times of the airports (BOS Eastern, DEN Mountain) in UTC; hotel and car 15 minutes
			Assert.Contains(Entry("DTSTART:20270309T130000Z", "DTEND:20270309T173000Z", "SUMMARY:BOS->DEN"), Ics("FlightDepartBOS1.ics"));
			Assert.Contains(Entry("DTSTART:20270313T003000Z", "DTEND:20270313T040000Z", "SUMMARY:DEN->BOS"), Ics("FlightDepartDEN2.ics"));
			Assert.Contains(Entry("DTSTART:20270313T130000Z", "DTEND:20270313T163000Z", "SUMMARY:BOS->ORD"), Ics("FlightDepartBOS3.ics"));
			Assert.Contains(Entry("DTSTART:20270309T220000Z", "DTEND:20270309T221500Z", "SUMMARY:Grand Hyatt Check-in"), Ics("HotelCheckIn1.ics"));
			Assert.Contains(Entry("DTSTART:20270312T180000Z", "DTEND:20270312T181500Z", "SUMMARY:Grand Hyatt Check-out"), Ics("HotelCheckOut1.ics"));
			Assert.Contains(Entry("DTSTART:20270309T183000Z", "DTEND:20270309T184500Z", "SUMMARY:Hertz Pick-up"), Ics("CarPickup1.ics"));
			Assert.Contains(Entry("DTSTART:20270312T220000Z", "DTEND:20270312T221500Z", "SUMMARY:Hertz Drop-off"), Ics("CarDropoff1.ics"));

			string car = Ics("CarDropoff1.ics");
			Assert.Contains("DESCRIPTION;ENCODING=QUOTED-PRINTABLE:Passengers:  Pat Quinn=0D=0A=0D=0AVelmerex Confirmation:  VX7Q2M=0D=0A=0D=\r\n=0ACar:  Hertz Compact=0D=0A", car);
			Assert.EndsWith(Entry("Confirmation:  CAR1", "END:VEVENT", "END:VCALENDAR"), car);
		}

		[Fact]
		public void EmptyRecipientIsRefused() {
			Assert.Equal("One or more recipients need to specified!", SendTo(string.Empty));
			Assert.Empty(Directory.GetFiles(temp));
		}
	}
}
