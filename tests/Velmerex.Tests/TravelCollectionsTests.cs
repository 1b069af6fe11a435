/*
 * Tests of the reference data held in TravelEngine.TC: finding airports by place, by coordinates
 * and by code, city or name, looking up airlines, hotel chains, car chains and states, and saving
 * the service's preference lists and loading them again. TC is the shared instance DataSetFixture
 * loads from the resources, so the class runs in the serial "Data sets" collection.
 */
using System;
using SelvoTix;
using SelvoTix.Maps;
using TravelService;
using Xunit;

namespace Velmerex.Tests {
	[Collection("Data sets")]
	public class TravelCollectionsTests {
		TravelCollections TC { get { return TravelEngine.TC; } }

		/// <summary>
		/// Keeps the rows' order, so the tests compare ordered sequences of codes.
		/// </summary>
		static string[] Codes(System.Collections.Generic.IEnumerable<TravelCollections.AirportsRow> rows) {
			return Array.ConvertAll(new System.Collections.Generic.List<TravelCollections.AirportsRow>(rows).ToArray(), r => r.Code);
		}

		[Fact]
		public void FindsTheClosestMajorAirportToAPlace() {
			KmlData boulder = new KmlData("Boulder", "Boulder, CO", "", "40.0150", "-105.2705");
			KmlData longBeach = new KmlData();
			longBeach.address = "Long Beach";

			// Boulder is found by its coordinates. Long Beach has only an address, so the lookup
			// must fall back to the address.
			Assert.Equal("DEN", TC.Airports.FindClosestMajorAirport(boulder).Code);
			Assert.Equal("LAX", TC.Airports.FindClosestMajorAirport(longBeach).Code);
			// A point in the open sea has no major airport near it, and the result is null.
			Assert.Null(TC.Airports.FindClosestMajorAirport(new KmlData("Sea", "", "", "0", "-140")));
		}

		[Fact]
		public void ListsTheAirportsNearCoordinatesWithTheCurrentOnesFirst() {
			TravelCollections.AirportsRow oak = TC.Airports.FindByAirportCode("OAK");

			// The airports passed as current are listed first, and the other nearby airports
			// follow them.
			var rows = TC.Airports.FindByCoordinatesCustomSort(37.7749, -122.4194, 55, new[] { oak });

			Assert.Equal(new[] { "OAK", "SFO", "SJC" }, Codes(rows));
			// rows[1] is SFO; its Distance is from the given coordinates.
			Assert.InRange(rows[1].Distance, 9, 14);
		}

		[Fact]
		public void FindsAirportsByCodeCityOrName() {
			// Code lookup ignores case, and a city name returns all of that city's airports.
			Assert.Equal(new[] { "SFO" }, Codes(TC.Airports.Find("sfo")));
			Assert.Equal(new[] { "ORD", "MDW" }, Codes(TC.Airports.Find("Chicago")));
			Assert.Equal(new[] { "IAD", "DCA" }, Codes(TC.Airports.Find("Washington, District of Columbia")));
			// No match gives an empty result, not null.
			Assert.Empty(TC.Airports.Find("Atlantis"));
			Assert.Equal("San Francisco, CA", TC.Airports.FindByAirportCode("SFO").KmlData.address);
		}

		[Fact]
		public void FindsAirlinesChainsAndStatesOfTheReferenceData() {
			// State lookup ignores case and returns the two-letter code; an unknown name gives
			// null.
			Assert.Equal("CO", TravelCollections.States.Find("colorado"));
			Assert.Null(TravelCollections.States.Find("Narnia"));
			Assert.Contains(TC.Airlines.FindByScore(AirlineScore.MAJOR_INTL), a => a.Code == "BA");
			Assert.DoesNotContain(TC.Airlines.FindByScore(AirlineScore.MAJOR_INTL), a => a.Code == "UA");
			Assert.Contains(TC.Airlines.FindByCountry("USA"), a => a.Code == "F9");
			// IATA lookup ignores case, and ToString gives the airline's name.
			Assert.Equal("Delta Air Lines", TC.Airlines.FindByIATA("dl").ToString());
			Assert.Contains(TC.HotelChains.MasterChains, c => c.RewardsName == "Hilton Honors");
			Assert.Contains(TC.HotelChains.FindByMasterChainCode("HH"), c => c.Code == "HX");
			Assert.Equal("Alamo", TC.CarChains.AllRows[0].ToString());
		}

		[Fact]
		public void KeepsThePreferenceListsOfTheService() {
			TravelCollections.PreferencesRow row = TC.Preferences.NewPreferencesRow();
			row.Preference = "seat_preference";
			row.Values = new[] { new PreferenceEnum { Name = "W", Value = "Window" } };
			TC.Preferences.AddPreferencesRow(row);
			// SavePreferences must write to the place Load reads from, since a new
			// TravelCollections sees the row.
			TC.SavePreferences();

			TravelCollections loaded = new TravelCollections();
			loaded.Load();

			Assert.Equal("Window", loaded.Preferences.FindByPreference("seat_preference").Values[0].Value);
		}
	}
}
