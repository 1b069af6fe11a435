/*
 * Plain data classes that XmlSerializer maps to and from the travel service's response and
 * reservation XML; they hold no logic of their own. A response carries a status, and a query
 * response adds itineraries, each pairing a passenger name record with a reservation. The record
 * lists travelers and air, car and hotel reservations. These share the base reservation fields and
 * add their own segments, which go down to schedules, locations, rates and hotel details. Every
 * type names the same XmlType namespace, and each field maps to a child element in declaration
 * order, so renaming or reordering a field changes the XML that is read or written.
 */
namespace TravelService {
    using System;
    using System.Xml.Serialization;

    // Response and reservation types of the travel service (TravelService.xsd).

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = "http://schemas.travel.example/2008/XMLSchema/TravelService.xsd")]
    public class TravelServiceStatus {
        /// <summary>
        /// The status fields stay as raw text; nothing here checks them against a fixed set of
        /// values.
        /// </summary>
        public string StatusType;
        public string StatusName;
        public string StatusDescription;
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = "http://schemas.travel.example/2008/XMLSchema/TravelService.xsd")]
    [XmlInclude(typeof(TravelServiceQueryEventResponse))]
    public class TravelServiceResponse {
        /// <summary>
        /// These fields belong to every response type that derives from this class, and they are
        /// written before the derived class's own fields. The XmlInclude above lets a member typed
        /// as TravelServiceResponse hold a query response, which is then written with an xsi:type
        /// attribute.
        /// </summary>
        public TravelServiceStatus Status;
        public TravelServiceTransactionIdentifier TransactionToken;
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = "http://schemas.travel.example/2008/XMLSchema/TravelService.xsd")]
    public class TravelServiceQueryEventResponse : TravelServiceResponse {
        /// <summary>
        /// XmlElement on an array writes each item as a sibling Itinerary element directly inside
        /// the response, with no wrapping element; a null array writes no elements.
        /// </summary>
        [XmlElement("Itinerary")]
        public TravelServiceItinerary[] Itinerary;
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = "http://schemas.travel.example/2008/XMLSchema/TravelService.xsd")]
    public class TravelServiceSyncEventResponse {
        /// <summary>
        /// This type does not derive from TravelServiceResponse, so it has a status but no
        /// TransactionToken, and the base class's XmlInclude does not cover it.
        /// </summary>
        public TravelServiceStatus Status;
        [XmlElement("ResponseData")]
        public TravelSyncVersion[] ResponseData;
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = "http://schemas.travel.example/2008/XMLSchema/TravelService.xsd")]
    public class TravelServiceItinerary {
        public PassengerNameRecord PNR;
        public ItineraryReservation Reservation;
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = "http://schemas.travel.example/2008/XMLSchema/TravelService.xsd")]
    public class PassengerNameRecord {
        /// <summary>
        /// All four arrays are flat lists of repeated elements. They appear in field order:
        /// travelers first, then air, car and hotel reservations. Each field is typed as the
        /// derived reservation class, so the element name alone selects the type and no xsi:type is
        /// needed.
        /// </summary>
        [XmlElement("Traveler")]
        public TravelServiceTravelerInfo[] Traveler;
        [XmlElement("AirReservation")]
        public AirServiceReservation[] AirReservation;
        [XmlElement("CarReservation")]
        public CarServiceReservation[] CarReservation;
        [XmlElement("HotelReservation")]
        public HotelServiceReservation[] HotelReservation;
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = "http://schemas.travel.example/2008/XMLSchema/TravelService.xsd")]
    public class TravelServiceReservationStatus {
        /// <summary>
        /// The reservation status is kept as plain text, with no parsing or validation.
        /// </summary>
        public string Status;
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = "http://schemas.travel.example/2008/XMLSchema/TravelService.xsd")]
    public class TravelServiceCostInformation {
        /// <summary>
        /// The total and base cost are single rates, while taxes and surcharges repeat as flat
        /// elements, one per entry.
        /// </summary>
        public TravelServiceRate TotalEstimatedCost;
        public TravelServiceRate TotalEstimatedBaseCost;
        [XmlElement("TotalEstimatedTaxes")]
        public TravelServiceRate[] TotalEstimatedTaxes;
        [XmlElement("TotalEstimatedSurcharge")]
        public TravelServiceRate[] TotalEstimatedSurcharge;
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = "http://schemas.travel.example/2008/XMLSchema/TravelService.xsd")]
    public class TravelServiceScoreInformation {
        /// <summary>
        /// This is a float value type, so it is always written; an absent element leaves 0 on read,
        /// which cannot be told apart from a real zero score.
        /// </summary>
        public float TotalScore;
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = "http://schemas.travel.example/2008/XMLSchema/TravelService.xsd")]
    public class TravelServiceDisplayGroupType {
        public string Type;
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = "http://schemas.travel.example/2008/XMLSchema/TravelService.xsd")]
    public class TravelServiceReservationSpecialRequest {
        public string RequestDescription;
        public string RequestDetails;
        public string TravelerId;
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = "http://schemas.travel.example/2008/XMLSchema/TravelService.xsd")]
    public class TravelServiceSpecialRequestInfo {
        [XmlElement("SpecialRequests")]
        public TravelServiceReservationSpecialRequest[] SpecialRequests;
        /// <summary>
        /// The field name is lower-case, so its element is named href exactly.
        /// </summary>
        public Url href;
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = "http://schemas.travel.example/2008/XMLSchema/TravelService.xsd")]
    [XmlInclude(typeof(AirServiceReservation))]
    [XmlInclude(typeof(CarServiceReservation))]
    [XmlInclude(typeof(HotelServiceReservation))]
    public class TravelServiceReservation {
        /// <summary>
        /// These base fields are serialized before those of AirServiceReservation,
        /// CarServiceReservation or HotelServiceReservation. The XmlInclude attributes let a member
        /// typed as this base class carry any of the three, marked with xsi:type.
        /// </summary>
        public string Id;
        public TravelServiceRecordLocator RecordLocator;
        public TravelServiceReservationStatus Status;
        public TravelServiceCostInformation CostInformation;
        public TravelServiceDisplayGroupType Group;
        public TravelServiceScoreInformation Score;
        public TravelServiceSpecialRequestInfo SpecialRequestInformation;
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = "http://schemas.travel.example/2008/XMLSchema/TravelService.xsd")]
    public class AirServiceGateInfo {
        public string TerminalInfo;
        public string GateInfo;
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = "http://schemas.travel.example/2008/XMLSchema/TravelService.xsd")]
    public class AirServiceSchedule {
        public Airport Airport;
        /// <summary>
        /// A DateTime is written as xs:dateTime. Because it is a value type it is always written,
        /// and an absent element leaves DateTime.MinValue on read.
        /// </summary>
        public System.DateTime DateTime;
        public AirServiceGateInfo TerminalGate;
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = "http://schemas.travel.example/2008/XMLSchema/TravelService.xsd")]
    public class Airplane {
        public string Id;
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = "http://schemas.travel.example/2008/XMLSchema/TravelService.xsd")]
    public class AircraftType {
        public string Manufacturer;
        public string Model;
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = "http://schemas.travel.example/2008/XMLSchema/TravelService.xsd")]
    public class AirServiceClass {
        public string Name;
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = "http://schemas.travel.example/2008/XMLSchema/TravelService.xsd")]
    public class SeatInformation {
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = "http://schemas.travel.example/2008/XMLSchema/TravelService.xsd")]
    public class MealPreference {
        public string Meal;
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = "http://schemas.travel.example/2008/XMLSchema/TravelService.xsd")]
    public class AirFareInfo {
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = "http://schemas.travel.example/2008/XMLSchema/TravelService.xsd")]
    public class AirFareRules {
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = "http://schemas.travel.example/2008/XMLSchema/TravelService.xsd")]
    public class AirServiceSegment {
        public string Id;
        public AirServiceSchedule Departure;
        public AirServiceSchedule Arrival;
        public AirCarrier Airline;
        public AirCarrier OperatingAirline;
        public Airplane Airplane;
        public AircraftType AircraftType;
        public AirServiceClass Class;
        /// <summary>
        /// Duration stays as text and is not parsed into a TimeSpan.
        /// </summary>
        public string Duration;
        /// <summary>
        /// SeatInformation and FareInfo use classes with no fields. They serialize as empty
        /// elements, and any child content in incoming XML is skipped on read.
        /// </summary>
        public SeatInformation SeatInformation;
        public MealPreference MealPreference;
        public AirFareInfo FareInfo;
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = "http://schemas.travel.example/2008/XMLSchema/TravelService.xsd")]
    public class AirServiceReservation : TravelServiceReservation {
        [XmlElement("AirSegments")]
        public AirServiceSegment[] AirSegments;
        [XmlElement("RequestedDepartureAirport")]
        public Airport[] RequestedDepartureAirport;
        /// <summary>
        /// The stop count is text, so comparisons on it are string comparisons; for example, "10"
        /// sorts before "9".
        /// </summary>
        public string NumberOfStops;
        public string ReservationFareGroupId;
        public AirFareRules FareRules;
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = "http://schemas.travel.example/2008/XMLSchema/TravelService.xsd")]
    public class CarRentalLocation {
        public Location Location;
        public string Hours;
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = "http://schemas.travel.example/2008/XMLSchema/TravelService.xsd")]
    public class CarRentalSchedule {
        /// <summary>
        /// As with the air schedule, this DateTime is always written and defaults to
        /// DateTime.MinValue when the element is missing.
        /// </summary>
        public System.DateTime DateTime;
        public CarRentalLocation Location;
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = "http://schemas.travel.example/2008/XMLSchema/TravelService.xsd")]
    public class RentalCar {
        public CarSize Type;
        public string Make;
        public string Description;
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = "http://schemas.travel.example/2008/XMLSchema/TravelService.xsd")]
    public class CarRateRules {
        public TravelServiceRate DepositAmount;
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = "http://schemas.travel.example/2008/XMLSchema/TravelService.xsd")]
    public class CarFareInfo {
        public TravelServiceRate MileageLimit;
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = "http://schemas.travel.example/2008/XMLSchema/TravelService.xsd")]
    public class CarSegment {
        public CarVendor RentalCompany;
        public CarRentalSchedule Pickup;
        public CarRentalSchedule DropOff;
        public RentalCar Car;
        public TravelServiceRate Rate;
        public CarRateRules RateRule;
        public CarFareInfo FareInfo;
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = "http://schemas.travel.example/2008/XMLSchema/TravelService.xsd")]
    public class CarServiceReservation : TravelServiceReservation {
        [XmlElement("CarSegments")]
        public CarSegment[] CarSegments;
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = "http://schemas.travel.example/2008/XMLSchema/TravelService.xsd")]
    public class HotelRating {
        public string RatingValue;
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = "http://schemas.travel.example/2008/XMLSchema/TravelService.xsd")]
    public class HotelProximity {
        public Location Location;
        public string Information;
        /// <summary>
        /// Distance is a float and is always written, so a missing element on read gives 0.
        /// </summary>
        public float Distance;
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = "http://schemas.travel.example/2008/XMLSchema/TravelService.xsd")]
    public class HotelAmenities {
        [XmlElement("Other")]
        public NameValuePair[] Other;
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = "http://schemas.travel.example/2008/XMLSchema/TravelService.xsd")]
    public class HotelRoomAmeneties {
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = "http://schemas.travel.example/2008/XMLSchema/TravelService.xsd")]
    public class HotelRoomOptions {
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = "http://schemas.travel.example/2008/XMLSchema/TravelService.xsd")]
    public class HotelRateInformation {
        public TravelServiceRate RateAmount;
        public string RateCategory;
        public string RateCodeDescription;
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = "http://schemas.travel.example/2008/XMLSchema/TravelService.xsd")]
    public class HotelRateRules {
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = "http://schemas.travel.example/2008/XMLSchema/TravelService.xsd")]
    public class HotelSegment {
        public Hotel Property;
        /// <summary>
        /// The check-in and check-out times are non-nullable DateTime values, so both are always
        /// written, and a missing element reads as DateTime.MinValue.
        /// </summary>
        public DateTime CheckIn;
        public DateTime CheckOut;
        [XmlElement("Rating")]
        public HotelRating[] Rating;
        [XmlElement("Rooms")]
        public HotelRoomInfo[] Rooms;
        [XmlElement("Proximity")]
        public HotelProximity[] Proximity;
        public HotelAmenities Amenities;
        public HotelRateRules RateRule;
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = "http://schemas.travel.example/2008/XMLSchema/TravelService.xsd")]
    public class HotelServiceReservation : TravelServiceReservation {
        [XmlElement("HotelSegments")]
        public HotelSegment[] HotelSegments;
    }
}
