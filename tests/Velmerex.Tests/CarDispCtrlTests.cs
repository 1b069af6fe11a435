/*
 * Builds a priced car reservation against the test travel server and shows it in a CarDispCtrl on
 * a live form, reading the text each page renders. The constructor installs a fresh sign-in, post
 * context and booking engine, and Dispose stops and undoes them in reverse order. Run waits on an
 * engine call by pumping messages until a final status arrives. PricedCar chains two runs,
 * CreateTravel then PriceTravel, with the car selected in between.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using ComponentFactory.Krypton.Navigator;
using SelvoTix;
using TravelService;
using Xunit;

namespace Velmerex.Tests {
	[Collection("Data sets")]
	public class CarDispCtrlTests : IClassFixture<TravelServerFixture>, IDisposable {
		/// <summary>
		/// The field initializer runs before the constructor body, so this holds the context that
		/// was in place before PostCtrlContext.Install replaces it.
		/// </summary>
		readonly SynchronizationContext oldContext = SynchronizationContext.Current;
		static TravelBookingEngine BE { get { return TravelEngine.BE; } }

		public CarDispCtrlTests() {
			TripRequest.SignIn();
			PostCtrlContext.Install();
			TravelEngine.BE = new TravelBookingEngine();
		}

		public void Dispose() {
			BE.Stop();
			TripRequest.SignOut();
			TravelEngine.PstCtrl.Dispose();
			SynchronizationContext.SetSynchronizationContext(oldContext);
		}

		static void Run(TravelDB.TravelRow travel, Func<TravelEventReqCtx, TravelEventRspCtx> start) {
			TravelEventRspCtx last = null;
			// The callback overwrites last with each response it gets; until one arrives, rsp
			// stands for the outcome.
			TravelEventRspCtx rsp = start(BE.CreateContext(travel.Id, 1, r => last = r));
			// Waits only while both the first and the latest response say Progress. That is at
			// most 600 pumps of about 200 ms each, roughly two minutes. An immediate non-Progress
			// answer skips the loop.
			for (int i = 0; i < 600 && rsp.status.statusType == "Progress" && (last == null || last.status.statusType == "Progress"); i++)
				TripRequest.Pump();
			Assert.Equal("Success", (last ?? rsp).status.statusType);
		}

		// A car at JFK for the meeting, found and priced by the engine as the booking wizard has it done.
		static TravelDB.CarResvRow PricedCar() {
			TravelDB.TravelRow travel = TravelEngine.DB.Travel.NewTravelRow();
			TravelEngine.DB.Travel.AddTravelRow(travel);
			TravelEventPreference pref = TripRequest.Meeting();
			pref.Air = pref.Hotel = false;
			pref.Auto_LocationPickup = pref.Auto_LocationDropoff = new Location { Airport = "JFK" };
			FormTravelBook3.PropagateApptTimesToFch(pref, pref);
			travel.AddTravelSeg(pref, "OLK-1");
			travel.EldeniaId = string.Empty;
			travel.State = "STATE_INITD";
			Run(travel, req => BE.CreateTravel(req, false, false, true));
			TravelDB.TravelSegRow seg = travel.GetTravelSegRow(1);
			TravelSegData data = seg.TravelSegData;
			data.selCar = travel.GetCarResvRows()[0].RecLocator;
			seg.TravelSegData = data;
			Run(travel, req => BE.PriceTravel(req, false, false, true));
			return travel.GetSelCarRows()[0];
		}

		[Fact]
		public void ShowsTheCarsOverviewCostAndPolicies() {
			using (Form host = new Form())
			using (CarDispCtrl car = new CarDispCtrl(PricedCar())) {
				host.Controls.Add(car);
				host.Show();
				car.RefreshAll();
				KryptonNavigator pages = TripRequest.Find<KryptonNavigator>(car, "KNavCar");
				WebBrowser browser = TripRequest.Find<WebBrowser>(car, "webBrowserShared");
				// Read anew on each call, because switching pages changes what the shared browser
				// shows.
				Func<string> text = () => browser.Document.GetElementsByTagName("body")[0].InnerText;
				Assert.Contains("Toyota Camry", text());
				Assert.Contains("John F. Kennedy International Airport", text());

				pages.SelectedPage = TripRequest.Find<KryptonPage>(car, "KPageCarCost");
				Assert.Contains("Estimated Total Cost", text());
				pages.SelectedPage = TripRequest.Find<KryptonPage>(car, "KPageCarPolicies");
				Assert.Contains("Rate", text());
				Assert.Contains("$52.00 / day", text());
			}
		}
	}
}
