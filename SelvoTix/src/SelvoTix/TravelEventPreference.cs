/*
 * Holds one event's travel preferences for air travel, hotel and car rental, along with shared
 * event data such as destination, appointment times, payment and travelers. Attributes on the
 * properties decide how a PropertyGrid shows them: Category groups them, Browsable(false) hides
 * internal ones, and TypeConverters render the choice lists. A new instance starts from Reset with
 * all three sections cleared and disabled. CopyFrom clones one instance into another.
 * FillTravelCreateContextData turns the requested sections into a TravelCreateContextData request
 * and picks the flow type from Alacarte.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace SelvoTix
{
    /// <summary>
    /// Serializable lets the instance's fields be serialized as a whole. The Tag field is kept out
    /// through NonSerialized.
    /// </summary>
    [Serializable]
    public class TravelEventPreference : EldeniaCustomTypeDescriptor
    {
        /// <summary>
        /// These are consts so they can be used as Category attribute arguments. Each one is the
        /// heading that groups one service's properties in the grid.
        /// </summary>
        public const string CategoryAir = "Flight Travel Preference";
        public const string CategoryHotel = "Hotel Preference";
        public const string CategoryAuto = "Car Rental Preference";

        //Not all travel preferences supported singly (ala carte). The entire
        //package of travel services (air, hotel, auto) is purchased and
        //booked simultaneously.
        [System.ComponentModel.Browsable(false)]
        public bool Alacarte { get; set; }

        //Destination fields have been factored out to support new Maps tab on
        //PropertyGrid object.
        [System.ComponentModel.Browsable(false)]
        string Travel_Destination { get; set; }
        [System.ComponentModel.Browsable(false)]
        string Travel_DestLatitude { get; set; }
        [System.ComponentModel.Browsable(false)]
        string Travel_DestLongitude { get; set; }
        [System.ComponentModel.Browsable(false)]
        bool Travel_DestIsAirport { get; set; }
        /// <summary>
        /// When this field is non-null, the Travel_Dest getter returns it as is, ignoring the
        /// separate Travel_Destination/latitude/longitude fields. Only the Travel_Dest setter
        /// writes it.
        /// </summary>
        SelvoTix.Maps.KmlData kmlData = null;       //use this if present
        public SelvoTix.Maps.KmlData Travel_Dest
        {
            get
            {
                if (kmlData != null)
                    return kmlData;
                // This branch builds a new KmlData on every read from the separate destination
                // fields, with IsAirport mapped to the type string "airport". Changes made to an
                // object returned here are therefore not kept.
                if (Travel_Destination != String.Empty)
                    return new SelvoTix.Maps.KmlData(String.Empty,
                        Travel_Destination, String.Empty, Travel_DestLatitude,
                        Travel_DestLongitude,
                        Travel_DestIsAirport ? "airport" : String.Empty);
                // With no KmlData and an empty destination name, there is no destination.
                return null;
            }
            set { kmlData = value; }
        }
        [System.ComponentModel.Browsable(false)]
        DateTime Travel_StartTime { get; set; }
        [System.ComponentModel.Browsable(false)]
        public DateTime Appt_StartTime
        {
            // Appt_StartTime and Travel_StartTime are two names for one stored value. The same
            // pairing holds for Appt_EndTime and Travel_EndTime.
            get { return Travel_StartTime; }
            set { Travel_StartTime = value; }
        }
        [System.ComponentModel.Browsable(false)]
        DateTime Travel_EndTime { get; set; }
        [System.ComponentModel.Browsable(false)]
        public DateTime Appt_EndTime
        {
            get { return Travel_EndTime; }
            set { Travel_EndTime = value; }
        }
        //An array of promo codes and their dif. params.
        public TravelService.TravelServicePromotion[] Travel_PromoCode { get; set; }
        //Preferred booking flag.
        public bool Travel_PreferredBookingEnabled { get; set; }
        [System.ComponentModel.Browsable(false)]
        public string Appt_Subject { get; set; }  //description of event
        [System.ComponentModel.Browsable(false)]
        public TravelService.PaymentOption Travel_Payment { get; set; }  //payment information
        [System.ComponentModel.Browsable(false)]
        public TravelService.TravelServiceTravelerInfo[] Travelers { get; set; }  //traveler info

        //AIR TRAVEL PREFERENCE.
        [System.ComponentModel.ReadOnly(true)]
        [System.ComponentModel.Category(CategoryAir)]
        public TravelService.Airport[] Air_AirportDep { get; set; }
        /// <summary>
        /// The airport arrays are read-only in the grid, so they are filled from code. Reset makes
        /// them empty arrays, not null, and FillTravelCreateContextData passes them to Origin and
        /// Destination as they are.
        /// </summary>
        [System.ComponentModel.ReadOnly(true)]
        [System.ComponentModel.Category(CategoryAir)]
        public TravelService.Airport[] Air_AirportArv { get; set; }
        /// <summary>
        /// Reset sets this to false. FillTravelCreateContextData only marks the request one-way
        /// when it is true.
        /// </summary>
        [System.ComponentModel.Category(CategoryAir)]
        [TypeConverter(typeof(TripTypePrefConverter))]
        public bool Air_OneWay { get; set; }        //round trip flight
        [System.ComponentModel.Category(CategoryAir)]
        [System.ComponentModel.Browsable(false)]
        public DateTime Air_DateTimeIn { get; set; }
        [System.ComponentModel.Category(CategoryAir)]
        [System.ComponentModel.Browsable(false)]
        public string Air_TimeConstraintIn { get; set; }
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.Category(CategoryAir)]
        public bool Air_TimeInIsArrival { get; set; }
        [System.ComponentModel.Category(CategoryAir)]
        [System.ComponentModel.Browsable(false)]
        public DateTime Air_DateTimeOut { get; set; }
        [System.ComponentModel.Category(CategoryAir)]
        [System.ComponentModel.Browsable(false)]
        public string Air_TimeConstraintOut { get; set; }
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.Category(CategoryAir)]
        public bool Air_TimeOutIsArrival { get; set; }
        /// <summary>
        /// The Value of this Preference is read as a whole number of hours by Air_BufArvMins.
        /// Air_BufReturn is read the same way by Air_BufReturnMins.
        /// </summary>
        [System.ComponentModel.Category(CategoryAir)]
        [TypeConverter(typeof(EldeniaPref_AirBufArv_Converter))]
        public TravelService.Preference Air_BufArv { get; set; }
        [TypeConverter(typeof(EldeniaPref_AirBufReturn_Converter))]
        [System.ComponentModel.Category(CategoryAir)]
        public TravelService.Preference Air_BufReturn { get; set; }
        [System.ComponentModel.Category(CategoryAir)]
        [TypeConverter(typeof(EldeniaPref_AirStops_Converter))]
        public TravelService.Preference Air_Stops { get; set; }
        [TypeConverter(typeof(EldeniaPref_AirPricePolicy_Converter))]
        [System.ComponentModel.Category(CategoryAir)]
        public TravelService.Preference Air_PricePolicy { get; set; }
        [System.ComponentModel.Category(CategoryAir)]
        [TypeConverter(typeof(EldeniaPref_AirFareType_Converter))]
        public TravelService.Preference Air_FareType { get; set; }
        /// <summary>
        /// Null and empty mean different things in FillTravelCreateContextData. Null leaves the
        /// request's Airline unset, while an empty array sends a single "NoPreferred" carrier.
        /// Hotel_Chains and Auto_Vendors follow the same rule.
        /// </summary>
        [System.ComponentModel.Category(CategoryAir)]
        [TypeConverter(typeof(AirlinePrefConverter))]
        public TravelService.AirCarrier[] Air_Airlines { get; set; }
        [TypeConverter(typeof(EldeniaPref_AirSeat_Converter))]
        [System.ComponentModel.Category(CategoryAir)]
        public TravelService.Preference Air_SeatPreference { get; set; }
        [TypeConverter(typeof(EldeniaPref_AirClass_Converter))]
        [System.ComponentModel.Category(CategoryAir)]
        public TravelService.Preference Air_Class { get; set; }
        /// <summary>
        /// This is the backing field for the Air flag. Reset clears it to false and CopyFrom copies
        /// it directly. FillTravelCreateContextData does not read it; it uses its own air argument
        /// instead.
        /// </summary>
        bool airEn = false;
        [System.ComponentModel.Browsable(false)]
        public bool Air
        {
            get { return airEn; }
            set { airEn = value; }
        }

        //HOTEL PREFERENCE.
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.Category(CategoryHotel)]
        public DateTime Hotel_DateTimeIn { get; set; }
        [System.ComponentModel.Category(CategoryHotel)]
        [System.ComponentModel.Browsable(false)]
        public DateTime Hotel_DateTimeOut { get; set; }
        [System.ComponentModel.Category(CategoryHotel)]
        [System.ComponentModel.Browsable(false)]
        public bool Hotel_DateTimeDeduce { get; set; }
        /// <summary>
        /// This object is passed by reference into HotelOptions.GeneralLocation, so the request and
        /// this preference share it.
        /// </summary>
        [System.ComponentModel.Category(CategoryHotel)]
        public TravelService.Location Hotel_GeneralLocation { get; set; }
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.Category(CategoryHotel)]
        public bool Hotel_LocationDeduce { get; set; }
        [System.ComponentModel.Category(CategoryHotel)]
        [TypeConverter(typeof(HotelChainPrefConverter))]
        public TravelService.HotelChain[] Hotel_Chains { get; set; }
        [System.ComponentModel.Category(CategoryHotel)]
        public string Hotel_Name { get; set; }
        [TypeConverter(typeof(EldeniaPref_HotelBedType_Converter))]
        [System.ComponentModel.Category(CategoryHotel)]
        public TravelService.Preference Hotel_BedType { get; set; }
        /// <summary>
        /// Reset sets this to 1. FillTravelCreateContextData always sends it with
        /// NumberOfRoomsSpecified set.
        /// </summary>
        [System.ComponentModel.Category(CategoryHotel)]
        public int Hotel_Rooms { get; set; }
        /// <summary>
        /// This is the backing field for the Hotel flag, handled the same way as airEn by Reset and
        /// CopyFrom.
        /// </summary>
        bool hotelEn = false;
        [System.ComponentModel.Browsable(false)]
        public bool Hotel
        {
            get { return hotelEn; }
            set { hotelEn = value; }
        }

        //AUTO PREFERENCE.
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.Category(CategoryAuto)]
        public DateTime Auto_DateTimeIn { get; set; }
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.Category(CategoryAuto)]
        public DateTime Auto_DateTimeOut { get; set; }
        [System.ComponentModel.Category(CategoryAuto)]
        [System.ComponentModel.Browsable(false)]
        public bool Auto_DateTimeDeduce { get; set; }
        [System.ComponentModel.Category(CategoryAuto)]
        [TypeConverter(typeof(CarVendorPrefConverter))]
        public TravelService.CarVendor[] Auto_Vendors { get; set; }
        [System.ComponentModel.Category(CategoryAuto)]
        [System.ComponentModel.Browsable(false)]
        public TravelService.Location Auto_LocationPickup { get; set; }
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.Category(CategoryAuto)]
        public TravelService.Location Auto_LocationDropoff { get; set; }
        [System.ComponentModel.Category(CategoryAuto)]
        [System.ComponentModel.Browsable(false)]
        public bool Auto_LocationDeduce { get; set; }
        /// <summary>
        /// This is the only property here with a DisplayName, so the grid labels it "Car Type"
        /// instead of the property name. Its Value becomes the request's car size.
        /// </summary>
        [System.ComponentModel.Description("Rental Car Type")]
        [TypeConverter(typeof(EldeniaPref_CarType_Converter))]
        [DisplayName("Car Type")]
        [Category(CategoryAuto)]
        public TravelService.Preference Auto_CarType { get; set; }
        /// <summary>
        /// This is the backing field for the Auto flag, cleared by Reset and copied by CopyFrom.
        /// </summary>
        bool autoEn = false;
        [System.ComponentModel.Browsable(false)]
        public bool Auto
        {
            get { return autoEn; }
            set { autoEn = value; }
        }
        //Conversions of Air_BufArv and Air_BufReturn to more usefull form service resquests.
        [System.ComponentModel.Browsable(false)]
        public int Air_BufArvMins
        {
            // The getter parses Air_BufArv.Value as hours and returns minutes, so "3" gives 180. A
            // null Preference, zero, a negative number, or text that int.Parse rejects all give 0.
            // Parse failures are logged and not thrown.
            get
            {
                try
                {
                    if (Air_BufArv != null)
                    {
                        int hrs = int.Parse(Air_BufArv.Value);
                        if (hrs > 0)
                            return hrs * 60;
                    }
                }
                catch (Exception ex)
                {
                    Logger.Default.Error("Exception in Air_BufArvMins: " + ex.Message);
                }
                return 0;
            }
            // Assignments are discarded; the value is always recomputed from Air_BufArv.
            set { }
        }
        [System.ComponentModel.Browsable(false)]
        public int Air_BufReturnMins
        {
            // This follows the same rule as Air_BufArvMins but reads Air_BufReturn, so "2" gives
            // 120 and anything unparsable gives 0 after logging.
            get
            {
                try
                {
                    if (Air_BufReturn != null)
                    {
                        int hrs = int.Parse(Air_BufReturn.Value);
                        if (hrs > 0)
                            return hrs * 60;
                    }
                }
                catch (Exception ex)
                {
                    Logger.Default.Error("Exception in Air_BufReturnMins: " + ex.Message);
                }
                return 0;
            }
            // Assignments are discarded; the value is always recomputed from Air_BufReturn.
            set { }
        }

        //Extra field for form data. Not serialized into/from settings.
        [NonSerialized]     //exclude from serialization
        public object Tag;  //for  association to other obj. (bulletinBoard)

        /// <summary>
        /// The constructor sets the shared event data first: à la carte is on, the times are
        /// MinValue (meaning unset), the subject is empty and there are no travelers. Reset then
        /// clears and disables all three service sections. Travel_PromoCode and Travel_Dest are
        /// left null.
        /// </summary>
        public TravelEventPreference()
        {
            Alacarte = true;
            Appt_StartTime = DateTime.MinValue;
            Appt_EndTime = DateTime.MinValue;
            Appt_Subject = String.Empty;
            Travel_Payment = null;
            // Using an empty array instead of null lets code loop over Travelers without a null
            // check.
            Travelers = new TravelService.TravelServiceTravelerInfo[0];
            Reset(true, true, true);
        }
        /// <summary>
        /// The copy constructor skips the default setup and relies on CopyFrom to assign every
        /// property. A null pref fails on its first member access.
        /// </summary>
        public TravelEventPreference(TravelEventPreference pref)
        {
            CopyFrom(pref);
        }
        //Derive the default travel preference from Traveler[0] DB entry.
        public static TravelEventPreference Default()
        {
            // This reads the preference stored on the first traveler entry in TravelEngine.DB, so
            // that entry has to exist.
            return TravelEngine.DB.Traveler[0].TravelerPreference;
        }
        /// <summary>
        /// Each flag clears one section and disables it, independently of the other two.
        /// Destination, appointment data, payment, travelers, promo codes and Alacarte are not
        /// touched, so Reset(false, true, false) clears only the hotel.
        /// </summary>
        public void Reset(bool air, bool hotel, bool auto)
        {
            if (air)
            {
                airEn = false;
                Air_DateTimeIn = DateTime.MinValue;
                Air_DateTimeOut = DateTime.MinValue;
                Air_TimeConstraintIn = Air_TimeConstraintOut = String.Empty;
                // Arrival defaults to true for the inbound time and false for the outbound one.
                // FillTravelCreateContextData turns these into the "Arrival"/"Departure"
                // constraint types.
                Air_TimeInIsArrival = true;
                Air_TimeOutIsArrival = false;
                // The airports become empty arrays while the preference lists below become null,
                // which matters for the null-versus-empty rules in FillTravelCreateContextData.
                Air_AirportDep = new TravelService.Airport[0];
                Air_AirportArv = new TravelService.Airport[0];
                Air_OneWay = false;
                Air_BufArv = null;
                Air_BufReturn = null;
                Air_Stops = null;
                Air_FareType = null;
                Air_PricePolicy = null;
                Air_Airlines = null;
                Air_SeatPreference = null;
                Air_Class = null;
            }
            if (hotel)
            {
                hotelEn = false;
                Hotel_DateTimeIn = DateTime.MinValue;
                Hotel_DateTimeOut = DateTime.MinValue;
                Hotel_DateTimeDeduce = false;
                Hotel_Chains = null;
                Hotel_GeneralLocation = null;
                Hotel_LocationDeduce = false;
                Hotel_Name = String.Empty;
                Hotel_BedType = null;
                // One room is the starting count rather than zero, because the request always
                // carries this number.
                Hotel_Rooms = 1;
            }
            if (auto)
            {
                autoEn = false;
                Auto_DateTimeIn = DateTime.MinValue;
                Auto_DateTimeOut = DateTime.MinValue;
                Auto_DateTimeDeduce = false;
                Auto_Vendors = null;
                Auto_CarType = null;
                Auto_LocationPickup = null;
                Auto_LocationDropoff = null;
                Auto_LocationDeduce = false;
            }
        }
        /// <summary>
        /// CopyFrom overwrites every copied property of this instance with values taken from pref.
        /// Tag is not copied.
        /// </summary>
        public void CopyFrom(TravelEventPreference pref)
        {
            Alacarte = pref.Alacarte;
            // Reading pref.Travel_Dest goes through its getter. A destination held only in pref's
            // separate destination fields therefore arrives here as a new KmlData stored in
            // kmlData.
            Travel_Dest = pref.Travel_Dest != null ? new Maps.KmlData(pref.Travel_Dest) : null;
            Appt_StartTime = pref.Appt_StartTime;
            Appt_EndTime = pref.Appt_EndTime;
            Appt_Subject = pref.Appt_Subject;
            // Payment, promo codes and Travelers are shared by reference with the source. Every
            // other array and Preference below is cloned element by element, so editing the copy's
            // lists leaves the source untouched.
            Travel_Payment = pref.Travel_Payment;
            Travel_PromoCode = pref.Travel_PromoCode;
            Travelers = pref.Travelers; //unchanging so far
            Travel_PreferredBookingEnabled = pref.Travel_PreferredBookingEnabled;
            //AIR.
            airEn = pref.airEn;
            // Clearing first makes a null source array give null here rather than leave this
            // instance's old array in place.
            Air_AirportDep = null;
            if (pref.Air_AirportDep != null)
            {
                Air_AirportDep = new TravelService.Airport[pref.Air_AirportDep.Length];
                for (int i = 0; i < pref.Air_AirportDep.Length; i++)
                    Air_AirportDep[i] = new TravelService.Airport(pref.Air_AirportDep[i]);
            }
            Air_AirportArv = null;
            if (pref.Air_AirportArv != null)
            {
                Air_AirportArv = new TravelService.Airport[pref.Air_AirportArv.Length];
                for (int i = 0; i < pref.Air_AirportArv.Length; i++)
                    Air_AirportArv[i] = new TravelService.Airport(pref.Air_AirportArv[i]);
            }
            Air_Airlines = null;
            if (pref.Air_Airlines != null)
            {
                Air_Airlines = new TravelService.AirCarrier[pref.Air_Airlines.Length];
                for (int i = 0; i < pref.Air_Airlines.Length; i++)
                    Air_Airlines[i] = new TravelService.AirCarrier(pref.Air_Airlines[i]);
            }
            // Plain values and strings are assigned directly because they need no cloning.
            Air_OneWay = pref.Air_OneWay;
            Air_DateTimeIn = pref.Air_DateTimeIn;
            Air_DateTimeOut = pref.Air_DateTimeOut;
            Air_TimeConstraintIn = pref.Air_TimeConstraintIn;
            Air_TimeConstraintOut = pref.Air_TimeConstraintOut;
            Air_TimeInIsArrival = pref.Air_TimeInIsArrival;
            Air_TimeOutIsArrival = pref.Air_TimeOutIsArrival;
            // Each Preference is cloned with its copy constructor, and null stays null, so edits
            // through the copy do not reach pref.
            Air_BufArv = pref.Air_BufArv != null ? new TravelService.Preference(pref.Air_BufArv) : null;
            Air_BufReturn = pref.Air_BufReturn != null ? new TravelService.Preference(pref.Air_BufReturn) : null;
            Air_Stops = pref.Air_Stops != null ? new TravelService.Preference(pref.Air_Stops) : null;
            Air_FareType = pref.Air_FareType != null ? new TravelService.Preference(pref.Air_FareType) : null;
            Air_SeatPreference = pref.Air_SeatPreference != null ? new TravelService.Preference(pref.Air_SeatPreference) : null;
            Air_Class = pref.Air_Class != null ? new TravelService.Preference(pref.Air_Class) : null;
            Air_PricePolicy = pref.Air_PricePolicy != null ? new TravelService.Preference(pref.Air_PricePolicy) : null;
            //HOTEL.
            hotelEn = pref.hotelEn;
            Hotel_DateTimeIn = pref.Hotel_DateTimeIn;
            Hotel_DateTimeOut = pref.Hotel_DateTimeOut;
            Hotel_DateTimeDeduce = pref.Hotel_DateTimeDeduce;
            Hotel_GeneralLocation = pref.Hotel_GeneralLocation != null ? new TravelService.Location(pref.Hotel_GeneralLocation) : null;
            Hotel_LocationDeduce = pref.Hotel_LocationDeduce;
            Hotel_Chains = null;
            if (pref.Hotel_Chains != null)
            {
                Hotel_Chains = new TravelService.HotelChain[pref.Hotel_Chains.Length];
                for (int i = 0; i < pref.Hotel_Chains.Length; i++)
                    Hotel_Chains[i] = new TravelService.HotelChain(pref.Hotel_Chains[i]);
            }
            Hotel_Name = pref.Hotel_Name;
            Hotel_BedType = pref.Hotel_BedType != null ? new TravelService.Preference(pref.Hotel_BedType) : null;
            Hotel_Rooms = pref.Hotel_Rooms;
            //AUTO.
            autoEn = pref.autoEn;
            Auto_DateTimeIn = pref.Auto_DateTimeIn;
            Auto_DateTimeOut = pref.Auto_DateTimeOut;
            Auto_DateTimeDeduce = pref.Auto_DateTimeDeduce;
            Auto_Vendors = null;
            if (pref.Auto_Vendors != null)
            {
                Auto_Vendors = new TravelService.CarVendor[pref.Auto_Vendors.Length];
                for (int i = 0; i < pref.Auto_Vendors.Length; i++)
                    Auto_Vendors[i] = new TravelService.CarVendor(pref.Auto_Vendors[i]);
            }
            Auto_LocationPickup = pref.Auto_LocationPickup != null ? new TravelService.Location(pref.Auto_LocationPickup) : null;
            Auto_LocationDropoff = pref.Auto_LocationDropoff != null ? new TravelService.Location(pref.Auto_LocationDropoff) : null;
            Auto_LocationDeduce = pref.Auto_LocationDeduce;
            Auto_CarType = pref.Auto_CarType != null ? new TravelService.Preference(pref.Auto_CarType) : null;
        }

        /// <summary>
        /// After the assignment, the Travel_Dest getter returns the new non-null kmlData. Setting
        /// address therefore changes the stored object, replacing any earlier destination with an
        /// address-only one.
        /// </summary>
        public void SetSearchDestination(string dst)
        {
            Travel_Dest = new Maps.KmlData();
            Travel_Dest.address = dst;
        }
        /// <summary>
        /// The air, hotel and auto arguments choose the sections to fill; the Air/Hotel/Auto flags
        /// are not consulted. Results are written onto the caller's crReqData. Option fields of
        /// sections not requested are left as they were, and several arrays are assigned by
        /// reference rather than copied.
        /// </summary>
        public void FillTravelCreateContextData(TravelService.TravelCreateContextData crReqData,
            bool air, bool hotel, bool auto)
        {
            crReqData.EventStart = Appt_StartTime;
            crReqData.EventEnd = Appt_EndTime;

            // The travel option list gets one entry per requested section, in the order Air,
            // Hotel, Car. The name/value list is reused across sections and cleared at the start
            // of each section that uses it.
            List<TravelService.TravelEventOptions> travelEventOptionsList = new List<TravelService.TravelEventOptions>(3);
            List<TravelService.NameValuePair> moreOptionsList = new List<TravelService.NameValuePair>(2);
            if (air)
            {
                TravelService.TravelEventOptions travelEventOption = new TravelService.TravelEventOptions();
                travelEventOption.value = "Air";
                travelEventOptionsList.Add(travelEventOption);
                crReqData.AirlineOptions = new TravelService.AirServicePreferences();
                crReqData.AirlineOptions.Origin = Air_AirportDep;
                crReqData.AirlineOptions.Destination = Air_AirportArv;
                moreOptionsList.Clear();
                // A null airline list leaves Airline unset. An empty list sends one "NoPreferred"
                // carrier, and a non-empty list is sent as is.
                if (Air_Airlines != null)
                {
                    if (Air_Airlines.Length > 0)
                        crReqData.AirlineOptions.Airline = Air_Airlines;
                    else
                    {
                        crReqData.AirlineOptions.Airline = new TravelService.AirCarrier[1];
                        crReqData.AirlineOptions.Airline[0] = new TravelService.AirCarrier("NoPreferred");
                    }
                }
                // MinValue marks an unset time, and such a time produces no constraint. The
                // rebuilt DateTime drops seconds and milliseconds, so 14:37:52.500 becomes
                // 14:37:00, and its Kind is Unspecified.
                if (Air_DateTimeIn != DateTime.MinValue)
                {
                    DateTime time = Air_DateTimeIn;
                    crReqData.AirlineOptions.TimeConstraintOrigin = new TravelService.TimeConstraint();
                    crReqData.AirlineOptions.TimeConstraintOrigin.FixedTime =
                        new DateTime(time.Year, time.Month, time.Day, time.Hour,
                        time.Minute, 0);
                    crReqData.AirlineOptions.TimeConstraintOrigin.TimeWindow = Air_TimeConstraintIn;
                    // Air_TimeInIsArrival chooses whether the fixed time is an arrival or a
                    // departure at the origin side.
                    crReqData.AirlineOptions.TimeConstraintOrigin.Type =
                        Air_TimeInIsArrival ? "Arrival" : "Departure";
                }
                // The return leg follows the same rules, using the Out fields.
                if (Air_DateTimeOut != DateTime.MinValue)
                {
                    DateTime time = Air_DateTimeOut;
                    crReqData.AirlineOptions.TimeConstraintDestination =
                        new TravelService.TimeConstraint();
                    crReqData.AirlineOptions.TimeConstraintDestination.FixedTime =
                        new DateTime(time.Year, time.Month, time.Day, time.Hour,
                        time.Minute, 0);
                    crReqData.AirlineOptions.TimeConstraintDestination.TimeWindow = Air_TimeConstraintOut;
                    crReqData.AirlineOptions.TimeConstraintDestination.Type =
                        Air_TimeOutIsArrival ? "Arrival" : "Departure";
                }
                if (Air_Class != null)
                    crReqData.AirlineOptions.Class = Air_Class.Value;
                // Fare type and price policy have no dedicated request fields, so they go into
                // MoreAirPreferences as name/value pairs.
                if (Air_FareType != null)
                {
                    TravelService.NameValuePair nvp = new TravelService.NameValuePair();
                    nvp.Name = Air_FareType.Name;
                    nvp.Value = Air_FareType.Value;
                    moreOptionsList.Add(nvp);
                }
                if (Air_PricePolicy != null)
                {
                    TravelService.NameValuePair nvp = new TravelService.NameValuePair();
                    nvp.Name = Air_PricePolicy.Name;
                    nvp.Value = Air_PricePolicy.Value;
                    moreOptionsList.Add(nvp);
                }
                // When the trip is not one-way, both fields are left alone. The Specified flag
                // stays unset, so OneWayTrip is left out of the serialized request.
                if (Air_OneWay)
                {
                    crReqData.AirlineOptions.OneWayTrip = true;
                    crReqData.AirlineOptions.OneWayTripSpecified = true;
                }
                if (Air_SeatPreference != null)
                {
                    crReqData.AirlineOptions.SeatingPreference = new TravelService.SeatingPreferences();
                    crReqData.AirlineOptions.SeatingPreference.Seat =
                        Air_SeatPreference.Value;
                }
                if (Air_Stops != null)
                {
                    try
                    {
                        // "nonstop" maps to 0 and "one_stop" maps to 1. Every other value,
                        // including an unrecognized one, maps to 2.
                        int stops = Air_Stops.Value == "nonstop" ? 0 :
                            Air_Stops.Value == "one_stop" ? 1 : 2;
                        crReqData.AirlineOptions.NumberOfStops = stops;
                        crReqData.AirlineOptions.NumberOfStopsSpecified = true;
                    }
                    catch (Exception ex)
                    {
                        Logger.Default.Error("Exception in FillTravelCreateContextData: " + ex.Message);
                    }
                }
                // MoreAirPreferences is only assigned when at least one pair was added; otherwise
                // it keeps its existing value.
                if (moreOptionsList.Count > 0)
                    crReqData.AirlineOptions.MoreAirPreferences = moreOptionsList.ToArray();
            }
            if (hotel)
            {
                TravelService.TravelEventOptions travelEventOption = new TravelService.TravelEventOptions();
                travelEventOption.value = "Hotel";
                travelEventOptionsList.Add(travelEventOption);
                crReqData.HotelOptions = new TravelService.HotelServicePreferences();
                crReqData.HotelOptions.GeneralLocation = Hotel_GeneralLocation;
                //Create default if none specified.
                if (Hotel_Chains != null)
                {
                    if (Hotel_Chains.Length > 0)
                        crReqData.HotelOptions.Chain = Hotel_Chains;
                    else
                    {
                        crReqData.HotelOptions.Chain = new TravelService.HotelChain[1];
                        crReqData.HotelOptions.Chain[0] = new TravelService.HotelChain("NoPreferred");
                    }
                }
                // A Hotel object is only created when Hotel_Name differs from the empty string.
                if (Hotel_Name != String.Empty)
                {
                    crReqData.HotelOptions.Hotel = new TravelService.Hotel();
                    crReqData.HotelOptions.Hotel.Name = Hotel_Name;
                }
                // Check-in and check-out are sent only when they are not MinValue, truncated to
                // the minute, with their Specified flags set.
                if (Hotel_DateTimeIn != DateTime.MinValue)
                {
                    DateTime time = Hotel_DateTimeIn;
                    crReqData.HotelOptions.CheckinDateTime =
                        new DateTime(time.Year, time.Month, time.Day, time.Hour,
                        time.Minute, 0);
                    crReqData.HotelOptions.CheckinDateTimeSpecified = true;
                }
                if (Hotel_DateTimeOut != DateTime.MinValue)
                {
                    DateTime time = Hotel_DateTimeOut;
                    crReqData.HotelOptions.CheckoutDateTime =
                        new DateTime(time.Year, time.Month, time.Day, time.Hour,
                        time.Minute, 0);
                    crReqData.HotelOptions.CheckoutDateTimeSpecified = true;
                }
                // The room count is sent whether or not it was edited, so the default of 1 from
                // Reset reaches the request.
                crReqData.HotelOptions.NumberOfRoomsSpecified = true;
                crReqData.HotelOptions.NumberOfRooms = Hotel_Rooms;
                moreOptionsList.Clear();
                // Bed type is the only extra hotel preference passed as a name/value pair.
                if (Hotel_BedType != null)
                {
                    TravelService.NameValuePair nvp = new TravelService.NameValuePair();
                    nvp.Name = Hotel_BedType.Name;
                    nvp.Value = Hotel_BedType.Value;
                    moreOptionsList.Add(nvp);
                }
                if (moreOptionsList.Count > 0)
                    crReqData.HotelOptions.MoreHotelPreferences = moreOptionsList.ToArray();
            }
            if (auto)
            {
                TravelService.TravelEventOptions travelEventOption = new TravelService.TravelEventOptions();
                travelEventOption.value = "Car";
                travelEventOptionsList.Add(travelEventOption);
                crReqData.CarOptions = new TravelService.CarServicePreferences();
                // Pickup and drop-off locations are assigned by reference and may be null, since
                // Reset leaves them null.
                crReqData.CarOptions.PreferredRentalLocation = Auto_LocationPickup;
                crReqData.CarOptions.PreferredDropOffLocation = Auto_LocationDropoff;
                // Rental vendors use the same null-versus-empty rule, so an empty list becomes a
                // single "NoPreferred" vendor.
                if (Auto_Vendors != null)
                {
                    if (Auto_Vendors.Length > 0)
                        crReqData.CarOptions.RentalPartner = Auto_Vendors;
                    else
                    {
                        crReqData.CarOptions.RentalPartner = new TravelService.CarVendor[1];
                        crReqData.CarOptions.RentalPartner[0] = new TravelService.CarVendor("NoPreferred");
                    }
                }
                // Pickup and drop-off times follow the same MinValue and minute-truncation rules
                // as the hotel times.
                if (Auto_DateTimeIn != DateTime.MinValue)
                {
                    DateTime time = Auto_DateTimeIn;
                    crReqData.CarOptions.PickupDateTime =
                        new DateTime(time.Year, time.Month, time.Day, time.Hour,
                        time.Minute, 0);
                    crReqData.CarOptions.PickupDateTimeSpecified = true;
                }
                if (Auto_DateTimeOut != DateTime.MinValue)
                {
                    DateTime time = Auto_DateTimeOut;
                    crReqData.CarOptions.DropOffDateTime =
                        new DateTime(time.Year, time.Month, time.Day, time.Hour,
                        time.Minute, 0);
                    crReqData.CarOptions.DropOffDateTimeSpecified = true;
                }
                moreOptionsList.Clear();
                // Only the car type's Value is sent, inside a new CarSize. Its Name is not used.
                if (Auto_CarType != null)
                {
                    crReqData.CarOptions.Size = new TravelService.CarSize();
                    crReqData.CarOptions.Size.CarSize1 = Auto_CarType.Value;
                }
            }
            // TravelOptions is always assigned; it is an empty array when no section was
            // requested.
            crReqData.TravelOptions = travelEventOptionsList.ToArray();
            // Alacarte true gives the "Interactive" flow and false gives "Default"; the
            // constructor starts with true.
            crReqData.flowType = Alacarte ? "Interactive" : "Default";
        }
    }
}
