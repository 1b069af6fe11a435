/*
 * Defines the request messages a client sends to the travel service (create, query, price,
 * confirm, delete, modify and sync) as plain field-only classes shaped for XmlSerializer, with
 * every type placed in the same XML namespace. Each top-level request derives from ServiceRequest,
 * so it carries Version and Credentials, and then holds per-item request data built from shared
 * pieces: confirmation identifiers, record locators, itinerary groups, and the create context with
 * its air, hotel and car preferences. The classes hold no logic beyond a few constructors.
 * Attributes alone control the XML: arrays become runs of repeated elements, ignored Specified
 * flags decide whether optional value-type fields are written, and one field becomes text content.
 * Callers fill the fields directly and hand the object to the serializer.
 */
namespace TravelService {
    using System;
    using System.Xml.Serialization;

    // Request types of the travel and subscriber services (TravelService.xsd).

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = "http://schemas.travel.example/2008/XMLSchema/TravelService.xsd")]
    public class AuthenticationCredentials {
        /// <summary>
        /// Both are plain strings written as child elements of the Credentials element; a field
        /// left null produces no element.
        /// </summary>
        public string Username;
        public string Password;
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = "http://schemas.travel.example/2008/XMLSchema/TravelService.xsd")]
    public class ServiceRequest {
        /// <summary>
        /// Every top-level request inherits these two fields, and XmlSerializer writes base-class
        /// members before derived ones, so Version and Credentials always lead each request
        /// element.
        /// </summary>
        public string Version;
        public AuthenticationCredentials Credentials;
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = "http://schemas.travel.example/2008/XMLSchema/TravelService.xsd")]
    public class ConfirmationIdentifier {
        public string Id;

        /// <summary>
        /// XmlSerializer needs a public parameterless constructor to build the object while
        /// reading, and declaring the string overload removes the implicit one, so this empty one
        /// must stay.
        /// </summary>
        public ConfirmationIdentifier() {
        }

        /// <summary>
        /// Convenience overload that fills only Id, leaving the object ready to drop into a
        /// request.
        /// </summary>
        public ConfirmationIdentifier(string id) {
            this.Id = id;
        }
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = "http://schemas.travel.example/2008/XMLSchema/TravelService.xsd")]
    public class TravelServiceConfirmationIdentifier {
        /// <summary>
        /// Same shape as ConfirmationIdentifier but a separate XML type; only the query request
        /// uses it, while price, confirm, delete, modify and sync use ConfirmationIdentifier.
        /// </summary>
        public string Id;
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = "http://schemas.travel.example/2008/XMLSchema/TravelService.xsd")]
    public class TravelServiceTransactionIdentifier {
        /// <summary>
        /// Carried only by the price request, next to its RequestedData.
        /// </summary>
        public string Id;
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = "http://schemas.travel.example/2008/XMLSchema/TravelService.xsd")]
    public class TravelServiceRecordLocator {
        public string Id;
        /// <summary>
        /// Neither constructor sets RelatedSubId, so it stays null and is omitted unless assigned
        /// directly.
        /// </summary>
        public string RelatedSubId;

        /// <summary>
        /// Kept for XmlSerializer, which cannot use the string overload.
        /// </summary>
        public TravelServiceRecordLocator() {
        }

        public TravelServiceRecordLocator(string id) {
            this.Id = id;
        }
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = "http://schemas.travel.example/2008/XMLSchema/TravelService.xsd")]
    public class ItineraryGroup {
        /// <summary>
        /// XmlElement on an array writes each locator as a repeated ReservationRecordLocator
        /// sibling directly inside the group, with no wrapper element; a null or empty array writes
        /// none.
        /// </summary>
        [XmlElement("ReservationRecordLocator")]
        public TravelServiceRecordLocator[] ReservationRecordLocator;
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = "http://schemas.travel.example/2008/XMLSchema/TravelService.xsd")]
    public class ItineraryReservation {
        public TravelServiceRecordLocator RecordLocator;
        public string UpdateSyncTag;
        /// <summary>
        /// Repeated TicketNumber elements follow RecordLocator and UpdateSyncTag inside the
        /// reservation, in field order.
        /// </summary>
        [XmlElement("TicketNumber")]
        public TravelServiceTicketNumber[] TicketNumber;
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = "http://schemas.travel.example/2008/XMLSchema/TravelService.xsd")]
    public class ExternalCalendarContextData {
        public string Id;
        public string Subject;
        public string Location;
        /// <summary>
        /// EventStart and EventEnd are DateTime values with no Specified flag, so they are always
        /// written, as DateTime.MinValue when never set.
        /// </summary>
        public DateTime EventStart;
        public DateTime EventEnd;
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = "http://schemas.travel.example/2008/XMLSchema/TravelService.xsd")]
    public class TravelEventOptions {
        /// <summary>
        /// XmlText makes this string the text content of the element itself, so each TravelOptions
        /// entry serializes as one element holding just the string rather than a nested value
        /// element.
        /// </summary>
        [XmlText]
        public string value;
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = "http://schemas.travel.example/2008/XMLSchema/TravelService.xsd")]
    public class NameValuePair {
        /// <summary>
        /// Generic pairs that MoreAirPreferences and MoreHotelPreferences use to carry settings
        /// that have no field of their own.
        /// </summary>
        public string Name;
        public string Value;
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = "http://schemas.travel.example/2008/XMLSchema/TravelService.xsd")]
    public class TimeConstraint {
        /// <summary>
        /// FixedTime is always written because it has no Specified flag; TimeWindow and Type are
        /// omitted when null.
        /// </summary>
        public DateTime FixedTime;
        public string TimeWindow;
        public string Type;
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = "http://schemas.travel.example/2008/XMLSchema/TravelService.xsd")]
    public class SeatingPreferences {
        public string Seat;
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = "http://schemas.travel.example/2008/XMLSchema/TravelService.xsd")]
    public class AirServicePreferences {
        /// <summary>
        /// Origin, Destination and Airline each serialize as repeated sibling elements with those
        /// names and no wrapper.
        /// </summary>
        [XmlElement("Origin")]
        public Airport[] Origin;
        [XmlElement("Destination")]
        public Airport[] Destination;
        [XmlElement("Airline")]
        public AirCarrier[] Airline;
        public TimeConstraint TimeConstraintOrigin;
        public TimeConstraint TimeConstraintDestination;
        public string Class;
        [XmlElement("MoreAirPreferences")]
        public NameValuePair[] MoreAirPreferences;
        public bool OneWayTrip;
        /// <summary>
        /// XmlSerializer writes OneWayTrip only when this flag is true, and sets it to true when
        /// reading finds the element; leaving it false omits the element, so false and unstated
        /// stay distinguishable.
        /// </summary>
        [XmlIgnore]
        public bool OneWayTripSpecified;
        public SeatingPreferences SeatingPreference;
        public int NumberOfStops;
        /// <summary>
        /// Example: NumberOfStops = 0 with this flag false sends no NumberOfStops element at all;
        /// set the flag to true to send an explicit 0.
        /// </summary>
        [XmlIgnore]
        public bool NumberOfStopsSpecified;
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = "http://schemas.travel.example/2008/XMLSchema/TravelService.xsd")]
    public class HotelChain {
        public string Id;
        public string Name;

        /// <summary>
        /// Required by XmlSerializer once the other constructors exist.
        /// </summary>
        public HotelChain() {
        }

        public HotelChain(string id) {
            this.Id = id;
        }

        /// <summary>
        /// Copies Id and Name from c; a null c throws NullReferenceException on the first field
        /// read.
        /// </summary>
        public HotelChain(HotelChain c) {
            this.Id = c.Id;
            this.Name = c.Name;
        }

        /// <summary>
        /// Builds a chain from a HotelChainsRow, taking the row's Code as Id and its Name as Name.
        /// </summary>
        public HotelChain(SelvoTix.TravelCollections.HotelChainsRow row) {
            this.Id = row.Code;
            this.Name = row.Name;
        }
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = "http://schemas.travel.example/2008/XMLSchema/TravelService.xsd")]
    public class Hotel {
        public string Id;
        public string Name;
        public HotelChain Chain;
        public Address Address;
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = "http://schemas.travel.example/2008/XMLSchema/TravelService.xsd")]
    public class HotelServicePreferences {
        public Location GeneralLocation;
        [XmlElement("Chain")]
        public HotelChain[] Chain;
        public Hotel Hotel;
        public DateTime CheckinDateTime;
        /// <summary>
        /// The Checkin, Checkout and NumberOfRooms values are sent only when their matching
        /// Specified flag is true; otherwise the element is left out.
        /// </summary>
        [XmlIgnore]
        public bool CheckinDateTimeSpecified;
        public DateTime CheckoutDateTime;
        [XmlIgnore]
        public bool CheckoutDateTimeSpecified;
        public int NumberOfRooms;
        [XmlIgnore]
        public bool NumberOfRoomsSpecified;
        [XmlElement("MoreHotelPreferences")]
        public NameValuePair[] MoreHotelPreferences;
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = "http://schemas.travel.example/2008/XMLSchema/TravelService.xsd")]
    public class CarVendor {
        public string Id;
        public string Name;

        /// <summary>
        /// Required by XmlSerializer, as for HotelChain.
        /// </summary>
        public CarVendor() {
        }

        public CarVendor(string id) {
            this.Id = id;
        }

        /// <summary>
        /// Copies Id and Name from v; a null v throws NullReferenceException.
        /// </summary>
        public CarVendor(CarVendor v) {
            this.Id = v.Id;
            this.Name = v.Name;
        }
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = "http://schemas.travel.example/2008/XMLSchema/TravelService.xsd")]
    public class CarSize {
        /// <summary>
        /// C# forbids a member named like its enclosing type, so the field is CarSize1 while
        /// XmlElement keeps the element name CarSize; under CarServicePreferences this gives Size
        /// wrapping CarSize.
        /// </summary>
        [XmlElement("CarSize")]
        public string CarSize1;
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = "http://schemas.travel.example/2008/XMLSchema/TravelService.xsd")]
    public class CarServicePreferences {
        public Location PreferredRentalLocation;
        public Location PreferredDropOffLocation;
        [XmlElement("RentalPartner")]
        public CarVendor[] RentalPartner;
        public DateTime PickupDateTime;
        /// <summary>
        /// PickupDateTime and DropOffDateTime are written only when their Specified flags are true.
        /// </summary>
        [XmlIgnore]
        public bool PickupDateTimeSpecified;
        public DateTime DropOffDateTime;
        [XmlIgnore]
        public bool DropOffDateTimeSpecified;
        public CarSize Size;
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = "http://schemas.travel.example/2008/XMLSchema/TravelService.xsd")]
    public class TravelCreateContextData {
        /// <summary>
        /// Shared by create (through the derived TravelServiceCreateRequestData) and modify
        /// (through TravelModifyParameter), so a field added here appears in both requests.
        /// </summary>
        public DateTime EventStart;
        public DateTime EventEnd;
        [XmlElement("Travelers")]
        public TravelServiceTravelerInfo[] Travelers;
        public ExternalCalendarContextData ExternalEventContextData;
        public AirServicePreferences AirlineOptions;
        public HotelServicePreferences HotelOptions;
        public CarServicePreferences CarOptions;
        [XmlElement("TravelOptions")]
        public TravelEventOptions[] TravelOptions;
        /// <summary>
        /// The element name follows the field name exactly, so it is written as lower-case
        /// flowType.
        /// </summary>
        public string flowType;
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = "http://schemas.travel.example/2008/XMLSchema/TravelService.xsd")]
    public class TravelServiceCreateRequestData : TravelCreateContextData {
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = "http://schemas.travel.example/2008/XMLSchema/TravelService.xsd")]
    public class TravelServiceCreateEventRequest : ServiceRequest {
        /// <summary>
        /// Create, confirm, delete and modify carry ProxiedSubscriber; query, price and sync do
        /// not.
        /// </summary>
        public string ProxiedSubscriber;
        /// <summary>
        /// Each array item becomes its own RequestData element, so one request can carry several
        /// create items.
        /// </summary>
        [XmlElement("RequestData")]
        public TravelServiceCreateRequestData[] RequestData;
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = "http://schemas.travel.example/2008/XMLSchema/TravelService.xsd")]
    public class QueryRequestedOption {
        public string ResultsType;
        /// <summary>
        /// MaxPerPage and PageIndex are sent only when their Specified flags are true, so paging
        /// can be left entirely unstated.
        /// </summary>
        public int MaxPerPage;
        [XmlIgnore]
        public bool MaxPerPageSpecified;
        public int PageIndex;
        [XmlIgnore]
        public bool PageIndexSpecified;
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = "http://schemas.travel.example/2008/XMLSchema/TravelService.xsd")]
    public class TravelServiceQueryRequestData {
        /// <summary>
        /// Uses TravelServiceConfirmationIdentifier, unlike the other requests.
        /// </summary>
        public TravelServiceConfirmationIdentifier ConfirmationId;
        public QueryRequestedOption QueryRequestOptions;
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = "http://schemas.travel.example/2008/XMLSchema/TravelService.xsd")]
    public class TravelServiceQueryEventRequest : ServiceRequest {
        [XmlElement("RequestData")]
        public TravelServiceQueryRequestData[] RequestData;
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = "http://schemas.travel.example/2008/XMLSchema/TravelService.xsd")]
    public class TravelServicePriceRequestedData {
        /// <summary>
        /// Itinerary groups are repeated Itinerary elements ahead of the single ConfirmationId.
        /// </summary>
        [XmlElement("Itinerary")]
        public ItineraryGroup[] Itinerary;
        public ConfirmationIdentifier ConfirmationId;
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = "http://schemas.travel.example/2008/XMLSchema/TravelService.xsd")]
    public class TravelServicePriceEventRequest : ServiceRequest {
        /// <summary>
        /// Unlike the other requests, pricing holds one RequestedData object rather than an array
        /// of RequestData items.
        /// </summary>
        public TravelServicePriceRequestedData RequestedData;
        public TravelServiceTransactionIdentifier TransactionId;
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = "http://schemas.travel.example/2008/XMLSchema/TravelService.xsd")]
    public class TravelServicePromotion {
        public string PromotionCode;
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = "http://schemas.travel.example/2008/XMLSchema/TravelService.xsd")]
    public class TravelCreditProviderInfo {
        public string VendorCode;
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = "http://schemas.travel.example/2008/XMLSchema/TravelService.xsd")]
    public class PaymentOption {
        /// <summary>
        /// Credits repeat as ApplyCredits elements; Card is a single element, omitted when null.
        /// </summary>
        [XmlElement("ApplyCredits")]
        public TravelCredit[] ApplyCredits;
        public CreditCard Card;
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = "http://schemas.travel.example/2008/XMLSchema/TravelService.xsd")]
    public class PaymentList {
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = "http://schemas.travel.example/2008/XMLSchema/TravelService.xsd")]
    public class ConfirmRequestedOptions {
        public PaymentOption PaymentOption;
        public TravelServicePromotion PaymentPromotion;
        /// <summary>
        /// Repeated Travelers elements, the same shape the create context uses for its travelers.
        /// </summary>
        [XmlElement("Travelers")]
        public TravelServiceTravelerInfo[] Travelers;
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = "http://schemas.travel.example/2008/XMLSchema/TravelService.xsd")]
    public class TravelServiceConfirmRequestData {
        public ConfirmationIdentifier ConfirmationId;
        /// <summary>
        /// Each ItineraryReservation is written as an element named ItineraryId, repeated once per
        /// item.
        /// </summary>
        [XmlElement("ItineraryId")]
        public ItineraryReservation[] ItineraryId;
        public ConfirmRequestedOptions ConfirmRequestOptions;
        [XmlElement("Replaces")]
        public ItineraryGroup[] Replaces;
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = "http://schemas.travel.example/2008/XMLSchema/TravelService.xsd")]
    public class TravelServiceConfirmEventRequest : ServiceRequest {
        public string ProxiedSubscriber;
        [XmlElement("RequestData")]
        public TravelServiceConfirmRequestData[] RequestData;
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = "http://schemas.travel.example/2008/XMLSchema/TravelService.xsd")]
    public class TravelServiceFeedback {
        public string ClientBookingStage;
        public string Reason;
        public string Comments;
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = "http://schemas.travel.example/2008/XMLSchema/TravelService.xsd")]
    public class DeleteRequestedOptions {
        /// <summary>
        /// Optional feedback, omitted when null.
        /// </summary>
        public TravelServiceFeedback Feedback;
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = "http://schemas.travel.example/2008/XMLSchema/TravelService.xsd")]
    public class TravelServiceDeleteRequestData {
        public ConfirmationIdentifier ConfirmationId;
        public DeleteRequestedOptions DeleteRequestOptions;
        /// <summary>
        /// Repeated RecordLocators elements, one per locator, with no wrapper.
        /// </summary>
        [XmlElement("RecordLocators")]
        public TravelServiceRecordLocator[] RecordLocators;
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = "http://schemas.travel.example/2008/XMLSchema/TravelService.xsd")]
    public class TravelServiceDeleteEventRequest : ServiceRequest {
        public string ProxiedSubscriber;
        [XmlElement("RequestData")]
        public TravelServiceDeleteRequestData[] RequestData;
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = "http://schemas.travel.example/2008/XMLSchema/TravelService.xsd")]
    public class TravelModifyParameter {
        /// <summary>
        /// ModifyOperation is a free string; its allowed values are not enforced here.
        /// </summary>
        public string ModifyOperation;
        /// <summary>
        /// Reuses the base TravelCreateContextData, so each modify item has the same fields as a
        /// create item.
        /// </summary>
        [XmlElement("ModifyRequestData")]
        public TravelCreateContextData[] ModifyRequestData;
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = "http://schemas.travel.example/2008/XMLSchema/TravelService.xsd")]
    public class TravelServiceModifyRequestData {
        public ConfirmationIdentifier ConfirmationId;
        [XmlElement("ModifyReqParameters")]
        public TravelModifyParameter[] ModifyReqParameters;
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = "http://schemas.travel.example/2008/XMLSchema/TravelService.xsd")]
    public class TravelServiceModifyEventRequest : ServiceRequest {
        public string ProxiedSubscriber;
        [XmlElement("RequestData")]
        public TravelServiceModifyRequestData[] RequestData;
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = "http://schemas.travel.example/2008/XMLSchema/TravelService.xsd")]
    public class TravelSyncVersion {
        public ConfirmationIdentifier ConfirmationId;
        public string Checksum;
        /// <summary>
        /// Changed is a bool with no Specified flag, so it is always written, as false when unset;
        /// Checksum is omitted when null.
        /// </summary>
        public bool Changed;
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = "http://schemas.travel.example/2008/XMLSchema/TravelService.xsd")]
    public class TravelServiceSyncEventRequest : ServiceRequest {
        /// <summary>
        /// Sync carries ApplicationId in place of ProxiedSubscriber, with one TravelSyncVersion per
        /// RequestData element.
        /// </summary>
        public string ApplicationId;
        [XmlElement("RequestData")]
        public TravelSyncVersion[] RequestData;
    }
}
