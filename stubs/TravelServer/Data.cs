// Stand-in data of the travel services: the inventory (airports, flights, hotels with rooms and rates,
// car rentals) and the subscribers (users, passwords, profile, preferences, memberships, credits,
// managed travellers), read from the data files beside the program.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

namespace TravelServer {
	static class X {
		public static string A(this XElement e, string name) {
			XAttribute a = e.Attribute(name);
			return a != null ? a.Value : null;
		}

		public static float F(this XElement e, string name) {
			string v = e.A(name);
			return v != null ? float.Parse(v, CultureInfo.InvariantCulture) : 0f;
		}
	}

	public class AirportInfo {
		public string Code, Name, City, State, Country;
		public double Lat, Lon;
	}

	public class FlightInfo {
		public string Airline, AirlineName, Number, From, To, Duration, Maker, Model, Class;
		public TimeSpan Depart, Arrive;
		public float Fare;
	}

	public class RoomInfo {
		public string Id, Description, Category, BedType, Beds, RateCategory;
		public int Persons;
		public float Rate;
	}

	public class HotelInfo {
		public string Id, Name, Chain, ChainName, Airport, Street, City, State, Zip, Phone, Rating;
		public double Lat, Lon;
		public float TaxRate;
		public List<string> Amenities;
		public List<RoomInfo> Rooms;
	}

	public class CarInfo {
		public string Size, Make, Description;
		public float Daily;
	}

	public class CarRentalInfo {
		public string Vendor, Name, Hours, Phone;
		public float TaxRate, Deposit;
		public List<string> Airports;
		public List<CarInfo> Cars;
	}

	public class Inventory {
		public string Currency;
		public float AirTaxRate, AirSegmentFee;
		public List<AirportInfo> Airports;
		public List<FlightInfo> Flights;
		public List<HotelInfo> Hotels;
		public List<CarRentalInfo> CarRentals;

		public static Inventory Load(string path) {
			XElement r = XDocument.Load(path).Root;
			return new Inventory {
				Currency = r.A("currency"), AirTaxRate = r.F("airTaxRate"), AirSegmentFee = r.F("airSegmentFee"),
				Airports = r.Elements("Airport").Select(e => new AirportInfo {
					Code = e.A("code"), Name = e.A("name"), City = e.A("city"), State = e.A("state"), Country = e.A("country"),
					Lat = e.F("lat"), Lon = e.F("lon")
				}).ToList(),
				Flights = r.Elements("Flight").Select(e => new FlightInfo {
					Airline = e.A("airline"), AirlineName = e.A("airlineName"), Number = e.A("number"), From = e.A("from"), To = e.A("to"),
					Depart = TimeSpan.Parse(e.A("depart")), Arrive = TimeSpan.Parse(e.A("arrive")), Duration = e.A("duration"),
					Maker = e.A("maker"), Model = e.A("model"), Class = e.A("class"), Fare = e.F("fare")
				}).ToList(),
				Hotels = r.Elements("Hotel").Select(e => new HotelInfo {
					Id = e.A("id"), Name = e.A("name"), Chain = e.A("chain"), ChainName = e.A("chainName"), Airport = e.A("airport"),
					Street = e.A("street"), City = e.A("city"), State = e.A("state"), Zip = e.A("zip"), Phone = e.A("phone"),
					Rating = e.A("rating"), Lat = e.F("lat"), Lon = e.F("lon"), TaxRate = e.F("taxRate"),
					Amenities = e.Elements("Amenity").Select(a => a.Value).ToList(),
					Rooms = e.Elements("Room").Select(m => new RoomInfo {
						Id = m.A("id"), Description = m.A("description"), Category = m.A("category"), BedType = m.A("bedType"),
						Beds = m.A("beds"), RateCategory = m.A("rateCategory"), Persons = (int)m.F("persons"), Rate = m.F("rate")
					}).ToList()
				}).ToList(),
				CarRentals = r.Elements("CarRental").Select(e => new CarRentalInfo {
					Vendor = e.A("vendor"), Name = e.A("name"), Hours = e.A("hours"), Phone = e.A("phone"),
					TaxRate = e.F("taxRate"), Deposit = e.F("deposit"), Airports = e.A("airports").Split(' ').ToList(),
					Cars = e.Elements("Car").Select(c => new CarInfo {
						Size = c.A("size"), Make = c.A("make"), Description = c.A("description"), Daily = c.F("daily")
					}).ToList()
				}).ToList()
			};
		}

		public AirportInfo Airport(string code) {
			return Airports.FirstOrDefault(a => string.Equals(a.Code, code, StringComparison.OrdinalIgnoreCase));
		}

		/// <summary>Great-circle distance in statute miles.</summary>
		public static double Miles(double lat1, double lon1, double lat2, double lon2) {
			double r = Math.PI / 180, dLat = (lat2 - lat1) * r, dLon = (lon2 - lon1) * r;
			double a = Math.Sin(dLat / 2) * Math.Sin(dLat / 2) + Math.Cos(lat1 * r) * Math.Cos(lat2 * r) * Math.Sin(dLon / 2) * Math.Sin(dLon / 2);
			return 3958.8 * 2 * Math.Asin(Math.Min(1, Math.Sqrt(a)));
		}
	}

	public class CreditInfo {
		public string Vendor, Ticket, Currency;
		public float Amount, Fee;
	}

	public class User {
		public string UserName, Password, Title, First, Middle, Last, Suffix, Gender, Phone;
		public DateTime Dob;
		public List<KeyValuePair<string, string>> Preferences;
		public List<string[]> Memberships;
		public List<CreditInfo> Credits;
		public List<string> Manages;
	}

	public class Subscribers {
		public List<User> Users;
		/// <summary>Preference id to its values (value name, display text).</summary>
		public List<KeyValuePair<string, List<KeyValuePair<string, string>>>> Enums;

		public static Subscribers Load(string path) {
			XElement r = XDocument.Load(path).Root;
			return new Subscribers {
				Enums = r.Elements("PreferenceEnum").Select(e => new KeyValuePair<string, List<KeyValuePair<string, string>>>(e.A("id"),
					e.Elements("Value").Select(v => new KeyValuePair<string, string>(v.A("name"), v.Value)).ToList())).ToList(),
				Users = r.Elements("User").Select(e => new User {
					UserName = e.A("username"), Password = e.A("password"), Title = e.A("title"), First = e.A("first"), Middle = e.A("middle"),
					Last = e.A("last"), Suffix = e.A("suffix"), Gender = e.A("gender"), Phone = e.A("phone"),
					Dob = DateTime.ParseExact(e.A("dob"), "yyyy-MM-dd", CultureInfo.InvariantCulture),
					Preferences = e.Elements("Preference").Select(p => new KeyValuePair<string, string>(p.A("name"), p.A("value"))).ToList(),
					Memberships = e.Elements("Membership").Select(m => new[] { m.A("type"), m.A("provider"), m.A("id") }).ToList(),
					Credits = e.Elements("Credit").Select(c => new CreditInfo {
						Vendor = c.A("vendor"), Ticket = c.A("ticket"), Currency = c.A("currency"), Amount = c.F("amount"), Fee = c.F("fee")
					}).ToList(),
					Manages = e.Elements("Manages").Select(m => m.A("user")).ToList()
				}).ToList()
			};
		}

		public User Find(string userName) {
			return userName == null ? null : Users.FirstOrDefault(u => u.UserName.Equals(userName, StringComparison.OrdinalIgnoreCase));
		}

		/// <summary>Sign-in: the users of the data file with their own password, no one else.</summary>
		public User Authenticate(TravelService.AuthenticationCredentials c) {
			User u = c != null ? Find(c.Username) : null;
			return u != null && u.Password == c.Password ? u : null;
		}

		/// <summary>The user itself, or a traveller the user manages.</summary>
		public User Reachable(User user, string userName) {
			if (string.IsNullOrEmpty(userName) || user.UserName.Equals(userName, StringComparison.OrdinalIgnoreCase)) {
				return user;
			}
			return user.Manages.Any(m => m.Equals(userName, StringComparison.OrdinalIgnoreCase)) ? Find(userName) : null;
		}

		public static TravelService.Subscriber ToSubscriber(User u) {
			return new TravelService.Subscriber {
				Id = u.UserName, Email = u.UserName, Title = u.Title, Firstname = u.First, Middlename = u.Middle, Lastname = u.Last,
				Suffix = u.Suffix, Gender = u.Gender, Phone = u.Phone, DateOfBirth = u.Dob, DateOfBirthSpecified = true
			};
		}
	}
}
