// Stand-in for the travel booking service: create and modify search the inventory for the requested
// airports, dates, hotel location and car and keep the options under a transaction; query returns a
// transaction as an itinerary; price prices the chosen record locators; confirm books them (record
// locators, a booking locator and ticket numbers); delete removes; synchronize reports changed bookings.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using TravelService;

namespace TravelServer {
	public class TravelDesk {
		/// <summary>A transaction: the options of a create or modify, a price result, or (the root) the booking.</summary>
		class Txn {
			public string Id, Owner, SyncTag, Pnr;
			public Txn Root;
			public bool Booked;
			public List<TravelServiceReservation> Items = new List<TravelServiceReservation>();
			public TravelServiceTravelerInfo[] Travelers;
			public Dictionary<string, TravelServiceTicketNumber[]> Tickets = new Dictionary<string, TravelServiceTicketNumber[]>();
		}

		readonly Inventory inv;
		readonly Subscribers subs;
		readonly Dictionary<string, Txn> txns = new Dictionary<string, Txn>();
		long counter = 1000;

		public TravelDesk(Inventory inv, Subscribers subs) {
			this.inv = inv;
			this.subs = subs;
		}

		// ---- helpers ------------------------------------------------------------------------------------

		string NextId(string prefix) {
			return prefix + (++counter).ToString(CultureInfo.InvariantCulture);
		}

		/// <summary>A six-letter locator; the multiplier is prime to 36, so locators do not repeat.</summary>
		string Locator() {
			const string chars = "ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789";
			long n = (++counter * 2654435761L) % 2176782336L;
			char[] c = new char[6];
			for (int i = 5; i >= 0; i--, n /= 36) {
				c[i] = chars[(int)(n % 36)];
			}
			return new string(c);
		}

		static TravelServiceStatus Status(string type, string name, string description) {
			return new TravelServiceStatus { StatusType = type, StatusName = name, StatusDescription = description };
		}

		static TravelServiceStatus Ok() {
			return Status("Success", "Success", string.Empty);
		}

		static TravelServiceStatus Error(string description) {
			return Status("Error", "Error", description);
		}

		static TravelServiceStatus SignInFailed() {
			return Status("Error", "Authentication", "Invalid user name or password.");
		}

		static TravelServiceStatus NoTxn() {
			return Status("Error", "Error", "Transaction Doesnt exist");
		}

		static TravelServiceResponse Answer(TravelServiceStatus status, string token) {
			return new TravelServiceResponse {
				Status = status, TransactionToken = token != null ? new TravelServiceTransactionIdentifier { Id = token } : null
			};
		}

		Txn NewTxn(User u, Txn root) {
			Txn t = new Txn { Id = NextId("T"), Owner = u.UserName, Root = root };
			txns[t.Id] = t;
			return t;
		}

		Txn Find(User u, string id) {
			Txn t;
			return id != null && txns.TryGetValue(id, out t) && t.Owner == u.UserName ? t : null;
		}

		/// <summary>A reservation by record locator, in the transaction or the latest of its travel.</summary>
		TravelServiceReservation FindRes(Txn t, string locator) {
			Txn root = t.Root ?? t;
			TravelServiceReservation x = t.Items.FirstOrDefault(i => i.RecordLocator.Id == locator);
			foreach (Txn o in txns.Values.Where(o => o == root || o.Root == root)) {
				x = o.Items.LastOrDefault(i => i.RecordLocator.Id == locator) ?? x;
			}
			return x;
		}

		static T Clone<T>(T o) {
			BinaryFormatter bf = new BinaryFormatter();
			using (MemoryStream ms = new MemoryStream()) {
				bf.Serialize(ms, o);
				ms.Position = 0;
				return (T)bf.Deserialize(ms);
			}
		}

		TravelServiceRate Rate(double amount, string description = null, string units = null) {
			return new TravelServiceRate {
				Amount = (float)Math.Round(amount, 2), AmountSpecified = true, Currency = inv.Currency, Description = description, Units = units
			};
		}

		TravelServiceCostInformation Cost(double baseAmount, double taxRate, double surcharge) {
			TravelServiceRate tax = Rate(baseAmount * taxRate, "Taxes");
			TravelServiceRate fee = Rate(surcharge, "Fees");
			return new TravelServiceCostInformation {
				TotalEstimatedBaseCost = Rate(baseAmount), TotalEstimatedTaxes = new[] { tax }, TotalEstimatedSurcharge = new[] { fee },
				TotalEstimatedCost = Rate(Math.Round(baseAmount, 2) + tax.Amount + fee.Amount)
			};
		}

		Airport AirportOf(string code) {
			AirportInfo a = inv.Airport(code);
			return new Airport { AirportCode = code, FAACode = code, IATACode = code, Name = a != null ? a.Name : null };
		}

		/// <summary>The airport a location names, or the nearest one within 30 miles of it, or of its city.</summary>
		string AirportCode(Location l) {
			if (l == null) {
				return null;
			}
			if (!string.IsNullOrEmpty(l.Airport)) {
				return l.Airport.ToUpperInvariant();
			}
			Coordinates c = l.GeologicalCoordinates ?? (l.Address != null ? l.Address.GeologicalCoordinates : null);
			double lat, lon;
			if (c != null && double.TryParse(c.Latitude, NumberStyles.Float, CultureInfo.InvariantCulture, out lat) &&
				double.TryParse(c.Longitude, NumberStyles.Float, CultureInfo.InvariantCulture, out lon)) {
				AirportInfo a = inv.Airports.OrderBy(x => Inventory.Miles(lat, lon, x.Lat, x.Lon)).FirstOrDefault();
				return a != null && Inventory.Miles(lat, lon, a.Lat, a.Lon) <= 30 ? a.Code : null;
			}
			string city = l.Address != null ? l.Address.City : null;
			AirportInfo ac = inv.Airports.FirstOrDefault(x => city != null && x.City.Equals(city, StringComparison.OrdinalIgnoreCase));
			return ac != null ? ac.Code : null;
		}

		static string FirstDestination(TravelCreateContextData d) {
			AirServicePreferences p = d.AirlineOptions;
			return p != null && p.Destination != null && p.Destination.Length > 0 ? p.Destination[0].AirportCode : null;
		}

		static HashSet<string> Preferred(IEnumerable<string> ids) {
			return new HashSet<string>((ids ?? new string[0]).Where(i => !string.IsNullOrEmpty(i) && i != "NoPreferred"), StringComparer.OrdinalIgnoreCase);
		}

		static TravelServiceDisplayGroupType Group(bool requested) {
			return new TravelServiceDisplayGroupType { Type = requested ? "Requested" : "System Recommended" };
		}

		/// <summary>Scores in [0, 1): the cheapest option of a kind scores highest.</summary>
		static void Score(IEnumerable<TravelServiceReservation> items) {
			List<TravelServiceReservation> l = items.ToList();
			if (l.Count > 0) {
				float min = l.Min(i => i.CostInformation.TotalEstimatedCost.Amount);
				l.ForEach(i => i.Score = new TravelServiceScoreInformation { TotalScore = 0.99f * min / i.CostInformation.TotalEstimatedCost.Amount });
			}
		}

		TravelServiceTravelerInfo[] Travelers(TravelServiceTravelerInfo[] given, User u, string proxied) {
			if (given != null && given.Length > 0) {
				return given;
			}
			User t = subs.Reachable(u, proxied) ?? u;
			return new[] { new TravelServiceTravelerInfo { TravelerId = t.UserName, TravelerType = TravelServiceTravelerInfo.Adult, Traveler = Subscribers.ToSubscriber(t) } };
		}

		TravelServiceItinerary Itinerary(Txn t, IEnumerable<TravelServiceReservation> items) {
			List<TravelServiceReservation> l = items.ToList();
			List<TravelServiceTicketNumber> tickets = l.Where(i => t.Tickets.ContainsKey(i.Id)).SelectMany(i => t.Tickets[i.Id]).ToList();
			return new TravelServiceItinerary {
				PNR = new PassengerNameRecord {
					Traveler = t.Travelers,
					AirReservation = l.OfType<AirServiceReservation>().ToArray(),
					CarReservation = l.OfType<CarServiceReservation>().ToArray(),
					HotelReservation = l.OfType<HotelServiceReservation>().ToArray()
				},
				Reservation = new ItineraryReservation {
					RecordLocator = new TravelServiceRecordLocator(t.Booked ? t.Pnr : t.Id), UpdateSyncTag = t.SyncTag,
					TicketNumber = tickets.Count > 0 ? tickets.ToArray() : null
				}
			};
		}

		// ---- search -------------------------------------------------------------------------------------

		List<TravelServiceReservation> Shop(TravelCreateContextData d, int pax) {
			List<TravelServiceReservation> all = new List<TravelServiceReservation>();
			AirServicePreferences ap = d.AirlineOptions;
			if (ap != null && ap.Origin != null && ap.Destination != null) {
				HashSet<string> airlines = Preferred(ap.Airline != null ? ap.Airline.Select(a => a.IATACode ?? a.AirlineCode) : null);
				DateTime outDay = (ap.TimeConstraintOrigin != null ? ap.TimeConstraintOrigin.FixedTime : d.EventStart).Date;
				DateTime backDay = (ap.TimeConstraintDestination != null ? ap.TimeConstraintDestination.FixedTime : d.EventEnd).Date;
				foreach (Airport o in ap.Origin) {
					foreach (Airport t in ap.Destination) {
						all.AddRange(Flights(o.AirportCode, t.AirportCode, outDay, airlines, pax));
						if (!ap.OneWayTrip) {
							all.AddRange(Flights(t.AirportCode, o.AirportCode, backDay, airlines, pax));
						}
					}
				}
			}
			if (d.HotelOptions != null) {
				all.AddRange(Hotels(d, d.HotelOptions));
			}
			if (d.CarOptions != null) {
				all.AddRange(Cars(d, d.CarOptions));
			}
			foreach (var g in all.OfType<AirServiceReservation>().GroupBy(a => a.RequestedDepartureAirport[0].AirportCode)) {
				Score(g);
			}
			Score(all.OfType<HotelServiceReservation>());
			Score(all.OfType<CarServiceReservation>());
			return all;
		}

		IEnumerable<TravelServiceReservation> Flights(string from, string to, DateTime day, HashSet<string> airlines, int pax) {
			if (day == DateTime.MinValue) {
				yield break;
			}
			foreach (FlightInfo f in inv.Flights.Where(f => f.From.Equals(from, StringComparison.OrdinalIgnoreCase) && f.To.Equals(to, StringComparison.OrdinalIgnoreCase))) {
				DateTime dep = day + f.Depart, arr = day + f.Arrive;
				if (arr < dep) {
					arr = arr.AddDays(1);
				}
				AirServiceSegment seg = new AirServiceSegment {
					Id = f.Airline + f.Number + day.ToString("yyyyMMdd", CultureInfo.InvariantCulture),
					Departure = new AirServiceSchedule { Airport = AirportOf(f.From), DateTime = dep },
					Arrival = new AirServiceSchedule { Airport = AirportOf(f.To), DateTime = arr },
					Airline = new AirCarrier { Name = f.AirlineName, AirlineCode = f.Airline, IATACode = f.Airline },
					Airplane = new Airplane { Id = f.Number },
					AircraftType = new AircraftType { Manufacturer = f.Maker, Model = f.Model },
					Class = new AirServiceClass { Name = f.Class },
					Duration = f.Duration
				};
				yield return new AirServiceReservation {
					Id = NextId("AIR"), RecordLocator = new TravelServiceRecordLocator(NextId("L")),
					Status = new TravelServiceReservationStatus { Status = "Available" },
					CostInformation = Cost(f.Fare * pax, inv.AirTaxRate, inv.AirSegmentFee * pax),
					Group = Group(airlines.Contains(f.Airline)),
					AirSegments = new[] { seg }, RequestedDepartureAirport = new[] { AirportOf(from) },
					NumberOfStops = "0", ReservationFareGroupId = f.Airline
				};
			}
		}

		IEnumerable<TravelServiceReservation> Hotels(TravelCreateContextData d, HotelServicePreferences p) {
			DateTime checkIn = p.CheckinDateTimeSpecified ? p.CheckinDateTime : d.EventStart;
			DateTime checkOut = p.CheckoutDateTimeSpecified ? p.CheckoutDateTime : d.EventEnd;
			if (checkIn == DateTime.MinValue) {
				yield break;
			}
			if (checkOut <= checkIn) {
				checkOut = checkIn.Date.AddDays(1);
			}
			int rooms = p.NumberOfRoomsSpecified && p.NumberOfRooms > 0 ? p.NumberOfRooms : 1;
			string airport = AirportCode(p.GeneralLocation) ?? FirstDestination(d);
			HashSet<string> chains = Preferred(p.Chain != null ? p.Chain.Select(c => c.Id) : null);
			string name = p.Hotel != null ? p.Hotel.Name : null;
			foreach (HotelInfo h in inv.Hotels.Where(h => h.Airport == airport && (string.IsNullOrEmpty(name) || h.Name.IndexOf(name, StringComparison.OrdinalIgnoreCase) >= 0))) {
				AirportInfo a = inv.Airport(h.Airport);
				HotelSegment seg = new HotelSegment {
					Property = new Hotel {
						Id = h.Id, Name = h.Name, Chain = new HotelChain { Id = h.Chain, Name = h.ChainName },
						Address = new Address {
							Street_1 = h.Street, City = h.City, State = h.State, ZipCode = h.Zip, Country = "USA", PhoneNumber = h.Phone,
							GeologicalCoordinates = Coords(h.Lat, h.Lon)
						}
					},
					CheckIn = checkIn, CheckOut = checkOut,
					Rating = new[] { new HotelRating { RatingValue = h.Rating } },
					Rooms = h.Rooms.Select(m => new HotelRoomInfo {
						Id = m.Id, NumberOfRooms = rooms, Description = m.Description, Category = m.Category, BedType = m.BedType,
						NumberOfBeds = m.Beds, RoomTypeCode = m.Id, RateCategory = m.RateCategory, BookingCode = h.Id + "-" + m.Id,
						NumberOfPersonsPerRoom = m.Persons, Priced = false, PricedSpecified = true,
						RateInformation = new HotelRateInformation {
							RateAmount = Rate(m.Rate * rooms, "Nightly rate", "night"), RateCategory = m.RateCategory, RateCodeDescription = m.Description
						}
					}).ToArray(),
					Proximity = a == null ? null : new[] {
						new HotelProximity {
							Location = new Location { Airport = a.Code, Address = new Address { Street_1 = a.Name, City = a.City, State = a.State, GeologicalCoordinates = Coords(a.Lat, a.Lon) } },
							Information = a.Name, Distance = (float)Math.Round(Inventory.Miles(h.Lat, h.Lon, a.Lat, a.Lon), 1)
						}
					},
					Amenities = new HotelAmenities { Other = h.Amenities.Select(x => new NameValuePair { Name = "Amenity", Value = x }).ToArray() }
				};
				HotelServiceReservation res = new HotelServiceReservation {
					Id = NextId("HTL"), RecordLocator = new TravelServiceRecordLocator(NextId("L")),
					Status = new TravelServiceReservationStatus { Status = "Available" },
					Group = Group(chains.Contains(h.Chain)), HotelSegments = new[] { seg }
				};
				HotelCost(res, seg.Rooms[0]);
				yield return res;
			}
		}

		static Coordinates Coords(double lat, double lon) {
			return new Coordinates { Latitude = lat.ToString(CultureInfo.InvariantCulture), Longitude = lon.ToString(CultureInfo.InvariantCulture) };
		}

		void HotelCost(HotelServiceReservation res, HotelRoomInfo room) {
			HotelSegment seg = res.HotelSegments[0];
			int nights = Math.Max(1, (seg.CheckOut.Date - seg.CheckIn.Date).Days);
			HotelInfo h = inv.Hotels.First(x => x.Id == seg.Property.Id);
			res.CostInformation = Cost(room.RateInformation.RateAmount.Amount * nights, h.TaxRate, 0);
		}

		IEnumerable<TravelServiceReservation> Cars(TravelCreateContextData d, CarServicePreferences p) {
			DateTime pickup = p.PickupDateTimeSpecified ? p.PickupDateTime : d.EventStart;
			DateTime dropOff = p.DropOffDateTimeSpecified ? p.DropOffDateTime : d.EventEnd;
			string from = AirportCode(p.PreferredRentalLocation) ?? FirstDestination(d);
			string to = AirportCode(p.PreferredDropOffLocation) ?? from;
			if (pickup == DateTime.MinValue || from == null) {
				yield break;
			}
			int days = Math.Max(1, (int)Math.Ceiling((dropOff - pickup).TotalHours / 24));
			HashSet<string> vendors = Preferred(p.RentalPartner != null ? p.RentalPartner.Select(v => v.Id) : null);
			string size = p.Size != null ? p.Size.CarSize1 : null;
			foreach (CarRentalInfo r in inv.CarRentals.Where(r => r.Airports.Contains(from) && r.Airports.Contains(to))) {
				foreach (CarInfo c in r.Cars.Where(c => string.IsNullOrEmpty(size) || c.Size.Equals(size, StringComparison.OrdinalIgnoreCase))) {
					CarSegment seg = new CarSegment {
						RentalCompany = new CarVendor { Id = r.Vendor, Name = r.Name },
						Pickup = new CarRentalSchedule { DateTime = pickup, Location = RentalLocation(r, from) },
						DropOff = new CarRentalSchedule { DateTime = dropOff, Location = RentalLocation(r, to) },
						Car = new RentalCar { Type = new CarSize { CarSize1 = c.Size }, Make = c.Make, Description = c.Description },
						Rate = Rate(c.Daily, "Daily rate", "day"),
						RateRule = new CarRateRules(),
						FareInfo = new CarFareInfo { MileageLimit = Rate(0, "Mileage", "mile") }
					};
					yield return new CarServiceReservation {
						Id = NextId("CAR"), RecordLocator = new TravelServiceRecordLocator(NextId("L")),
						Status = new TravelServiceReservationStatus { Status = "Available" },
						CostInformation = Cost(c.Daily * days, r.TaxRate, 0), Group = Group(vendors.Contains(r.Vendor)),
						CarSegments = new[] { seg }
					};
				}
			}
		}

		CarRentalLocation RentalLocation(CarRentalInfo r, string code) {
			AirportInfo a = inv.Airport(code);
			return new CarRentalLocation {
				Hours = r.Hours,
				Location = new Location {
					Airport = code,
					Address = new Address { Street_1 = r.Name + " counter, " + a.Name, City = a.City, State = a.State, Country = a.Country, PhoneNumber = r.Phone }
				}
			};
		}

		// ---- operations ---------------------------------------------------------------------------------

		public TravelServiceResponse CreateEvent(TravelServiceCreateEventRequest r) {
			User u = subs.Authenticate(r.Credentials);
			if (u == null) {
				return Answer(SignInFailed(), null);
			}
			if (r.RequestData == null || r.RequestData.Length == 0) {
				return Answer(Error("The request names no travel."), null);
			}
			Txn t = NewTxn(u, null);
			foreach (TravelServiceCreateRequestData d in r.RequestData) {
				t.Travelers = Travelers(d.Travelers, u, r.ProxiedSubscriber);
				t.Items.AddRange(Shop(d, t.Travelers.Length));
			}
			return Answer(Ok(), t.Id);
		}

		public TravelServiceResponse ModifyEvent(TravelServiceModifyEventRequest r) {
			User u = subs.Authenticate(r.Credentials);
			if (u == null) {
				return Answer(SignInFailed(), null);
			}
			TravelServiceModifyRequestData d = r.RequestData != null ? r.RequestData.FirstOrDefault() : null;
			Txn t = d != null && d.ConfirmationId != null ? Find(u, d.ConfirmationId.Id) : null;
			if (t == null) {
				return Answer(NoTxn(), null);
			}
			Txn root = t.Root ?? t;
			Txn m = NewTxn(u, root);
			m.Travelers = root.Travelers;
			foreach (TravelModifyParameter p in d.ModifyReqParameters ?? new TravelModifyParameter[0]) {
				foreach (TravelCreateContextData c in p.ModifyRequestData ?? new TravelCreateContextData[0]) {
					m.Travelers = Travelers(c.Travelers ?? root.Travelers, u, r.ProxiedSubscriber);
					m.Items.AddRange(Shop(c, m.Travelers.Length));
				}
			}
			return Answer(Ok(), m.Id);
		}

		public TravelServiceQueryEventResponse QueryEvent(TravelServiceQueryEventRequest r) {
			TravelServiceQueryEventResponse rsp = new TravelServiceQueryEventResponse();
			User u = subs.Authenticate(r.Credentials);
			if (u == null) {
				rsp.Status = SignInFailed();
				return rsp;
			}
			TravelServiceQueryRequestData d = r.RequestData != null ? r.RequestData.FirstOrDefault() : null;
			Txn t = d != null && d.ConfirmationId != null ? Find(u, d.ConfirmationId.Id) : null;
			if (t == null) {
				rsp.Status = NoTxn();
				return rsp;
			}
			IEnumerable<TravelServiceReservation> items = t.Items;
			QueryRequestedOption o = d.QueryRequestOptions;
			if (o != null && o.ResultsType == "Paginate" && o.MaxPerPageSpecified && o.MaxPerPage > 0) {
				items = items.Skip((o.PageIndexSpecified ? o.PageIndex : 0) * o.MaxPerPage).Take(o.MaxPerPage);
			}
			rsp.Status = Ok();
			rsp.TransactionToken = new TravelServiceTransactionIdentifier { Id = t.Id };
			rsp.Itinerary = new[] { Itinerary(t, items) };
			return rsp;
		}

		public TravelServiceResponse PriceEvent(TravelServicePriceEventRequest r) {
			User u = subs.Authenticate(r.Credentials);
			if (u == null) {
				return Answer(SignInFailed(), null);
			}
			TravelServicePriceRequestedData d = r.RequestedData;
			Txn t = d != null && d.ConfirmationId != null ? Find(u, d.ConfirmationId.Id) : null;
			if (t == null) {
				return Answer(NoTxn(), null);
			}
			List<TravelServiceRecordLocator> locs = (d.Itinerary ?? new ItineraryGroup[0]).SelectMany(g => g.ReservationRecordLocator ?? new TravelServiceRecordLocator[0]).ToList();
			if (locs.Count == 0) {
				return Answer(Error("No reservation to price."), null);
			}
			List<TravelServiceReservation> priced = new List<TravelServiceReservation>();
			foreach (TravelServiceRecordLocator l in locs) {
				TravelServiceReservation x = FindRes(t, l.Id);
				if (x == null) {
					return Answer(Error("Unknown record locator " + l.Id + "."), null);
				}
				x = Clone(x);
				string err = Price(x, l.RelatedSubId, false);
				if (err != null) {
					return Answer(Error(err), null);
				}
				priced.Add(x);
			}
			Txn p = NewTxn(u, t.Root ?? t);
			p.Travelers = t.Travelers;
			p.Items.AddRange(priced);
			return Answer(Ok(), p.Id);
		}

		/// <summary>Prices a reservation; a hotel is priced for the given room (all rooms if none), and
		/// when booking only the given (or first) room is kept.</summary>
		string Price(TravelServiceReservation x, string roomId, bool book) {
			x.Status = new TravelServiceReservationStatus { Status = book ? "Confirmed" : "Priced" };
			HotelServiceReservation h = x as HotelServiceReservation;
			if (h != null) {
				HotelSegment seg = h.HotelSegments[0];
				HotelRoomInfo room = string.IsNullOrEmpty(roomId) ? seg.Rooms[0] : seg.Rooms.FirstOrDefault(m => m.Id == roomId);
				if (room == null) {
					return "Unknown room " + roomId + ".";
				}
				foreach (HotelRoomInfo m in seg.Rooms) {
					m.Priced = m == room || (string.IsNullOrEmpty(roomId) && !book);
				}
				if (book) {
					seg.Rooms = new[] { room };
				}
				HotelCost(h, room);
			}
			return null;
		}

		public TravelServiceQueryEventResponse ConfirmEvent(TravelServiceConfirmEventRequest r) {
			TravelServiceQueryEventResponse rsp = new TravelServiceQueryEventResponse();
			User u = subs.Authenticate(r.Credentials);
			if (u == null) {
				rsp.Status = SignInFailed();
				return rsp;
			}
			Txn root = null;
			List<TravelServiceReservation> booked = new List<TravelServiceReservation>();
			HashSet<string> replaced = new HashSet<string>();
			TravelServiceTravelerInfo[] travelers = null;
			foreach (TravelServiceConfirmRequestData d in (r.RequestData ?? new TravelServiceConfirmRequestData[0]).Where(d => d != null)) {
				Txn t = d.ConfirmationId != null ? Find(u, d.ConfirmationId.Id) : null;
				if (t == null) {
					rsp.Status = NoTxn();
					return rsp;
				}
				if (root != null && root != (t.Root ?? t)) {
					rsp.Status = Error("The reservations belong to different travels.");
					return rsp;
				}
				root = t.Root ?? t;
				foreach (ItineraryReservation it in d.ItineraryId ?? new ItineraryReservation[0]) {
					TravelServiceReservation x = it.RecordLocator != null ? FindRes(t, it.RecordLocator.Id) : null;
					if (x == null) {
						rsp.Status = Error("Unknown record locator " + (it.RecordLocator != null ? it.RecordLocator.Id : null) + ".");
						return rsp;
					}
					x = Clone(x);
					string err = Price(x, it.RecordLocator.RelatedSubId, true);
					if (err != null) {
						rsp.Status = Error(err);
						return rsp;
					}
					booked.Add(x);
				}
				if (d.ConfirmRequestOptions != null && d.ConfirmRequestOptions.Travelers != null) {
					travelers = d.ConfirmRequestOptions.Travelers;
				}
				foreach (ItineraryGroup g in d.Replaces ?? new ItineraryGroup[0]) {
					foreach (TravelServiceRecordLocator l in g.ReservationRecordLocator ?? new TravelServiceRecordLocator[0]) {
						replaced.Add(l.Id);
					}
				}
			}
			if (root == null || booked.Count == 0) {
				rsp.Status = Error("Nothing to confirm.");
				return rsp;
			}
			if (!root.Booked) {
				root.Items.Clear();
			}
			root.Items.RemoveAll(x => replaced.Contains(x.RecordLocator.Id) || booked.Any(b => b.Id == x.Id));
			root.Booked = true;
			root.Pnr = root.Pnr ?? Locator();
			root.Travelers = travelers ?? root.Travelers;
			foreach (TravelServiceReservation x in booked) {
				x.RecordLocator = new TravelServiceRecordLocator(Locator());
				CarSegment car = x is CarServiceReservation ? ((CarServiceReservation)x).CarSegments[0] : null;
				CarRentalInfo rental = car != null ? inv.CarRentals.First(c => c.Vendor == car.RentalCompany.Id) : null;
				if (rental != null && rental.Deposit > 0) {
					car.RateRule.DepositAmount = Rate(rental.Deposit, "Deposit");
				}
				if (x is AirServiceReservation) {
					root.Tickets[x.Id] = root.Travelers.Select(tr => new TravelServiceTicketNumber {
						Id = (9000000000000L + ++counter).ToString(CultureInfo.InvariantCulture),
						Type = "ETicket", TravelerId = tr.TravelerId ?? (tr.Traveler != null ? tr.Traveler.Id : null)
					}).ToArray();
				}
				root.Items.Add(x);
			}
			root.SyncTag = NextId("S");
			// The options and price results of the travel are used up.
			foreach (string id in txns.Values.Where(o => o.Root == root).Select(o => o.Id).ToList()) {
				txns.Remove(id);
			}
			rsp.Status = Ok();
			rsp.TransactionToken = new TravelServiceTransactionIdentifier { Id = root.Id };
			rsp.Itinerary = new[] { Itinerary(root, root.Items) };
			return rsp;
		}

		public TravelServiceResponse DeleteEvent(TravelServiceDeleteEventRequest r) {
			User u = subs.Authenticate(r.Credentials);
			if (u == null) {
				return Answer(SignInFailed(), null);
			}
			string last = null;
			foreach (TravelServiceDeleteRequestData d in (r.RequestData ?? new TravelServiceDeleteRequestData[0]).Where(d => d != null)) {
				Txn t = d.ConfirmationId != null ? Find(u, d.ConfirmationId.Id) : null;
				if (t == null) {
					return Answer(NoTxn(), null);
				}
				if (d.RecordLocators == null || d.RecordLocators.Length == 0) {
					foreach (string id in txns.Values.Where(o => o == t || o.Root == t).Select(o => o.Id).ToList()) {
						txns.Remove(id);
					}
					Console.WriteLine("Deleted {0}{1}", t.Id, d.DeleteRequestOptions != null && d.DeleteRequestOptions.Feedback != null ?
						" (stage " + d.DeleteRequestOptions.Feedback.ClientBookingStage + ")" : string.Empty);
				} else {
					HashSet<string> ids = new HashSet<string>(d.RecordLocators.Select(l => l.Id));
					List<TravelServiceReservation> gone = t.Items.Where(x => ids.Contains(x.RecordLocator.Id)).ToList();
					if (gone.Count == 0) {
						return Answer(Error("The record locators do not exist."), null);
					}
					gone.ForEach(x => { t.Items.Remove(x); t.Tickets.Remove(x.Id); });
					t.SyncTag = NextId("S");
				}
				last = t.Id;
			}
			return Answer(Ok(), last);
		}

		public TravelServiceSyncEventResponse SynchronizeEvent(TravelServiceSyncEventRequest r) {
			TravelServiceSyncEventResponse rsp = new TravelServiceSyncEventResponse();
			User u = subs.Authenticate(r.Credentials);
			if (u == null) {
				rsp.Status = SignInFailed();
				return rsp;
			}
			List<TravelSyncVersion> list = new List<TravelSyncVersion>();
			foreach (TravelSyncVersion v in (r.RequestData ?? new TravelSyncVersion[0]).Where(v => v != null && v.ConfirmationId != null)) {
				Txn t = Find(u, v.ConfirmationId.Id);
				list.Add(new TravelSyncVersion {
					ConfirmationId = new ConfirmationIdentifier(v.ConfirmationId.Id), Checksum = t != null ? t.SyncTag : null,
					Changed = t == null || t.SyncTag != v.Checksum
				});
			}
			rsp.Status = Status("Success", list.Any(v => v.Changed) ? "Changes" : "No Changes", string.Empty);
			rsp.ResponseData = list.ToArray();
			return rsp;
		}
	}
}
