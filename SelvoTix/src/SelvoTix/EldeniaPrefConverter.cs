/*
 * Supplies TypeConverter classes that let a component-model editor show travel preferences as text
 * with drop-down choices, and turn the chosen text back into travel-service objects.
 * EldeniaPrefConverter is bound to one preference key and reads the allowed choices from the
 * shared preferences table, so its drop-down list and the text it accepts come from the same row.
 * The small subclasses at the end each fix that key. EldeniaStrConverter and TripTypePrefConverter
 * work from a fixed string list instead. The airline, hotel-chain and car-vendor converters map a
 * comma- or space-separated code list to and from arrays, keeping only codes found in the matching
 * shared table.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;


namespace SelvoTix
{
    /// <summary>
    /// Preference names used as lookup keys in the preferences table and, by EldeniaPrefConverter,
    /// as the Name of the Preference object it builds.
    /// </summary>
    public class TravelPrefKeys
    {
        public const string KeyAirHomeAirport = "home_airport";
        public const string KeyAirNonStop = "non_stop";
        public const string KeyAirClass = "class_preference";
        public const string KeyAirDepBuffer = "departure_window_buffer";
        public const string KeyAirArvBuffer = "arrival_window_buffer";
        public const string KeyAirSeat = "seat_preference";
        public const string KeyAirTicketPolicy = "air_ticket_price_policy";
        public const string KeyAirPricePolicy = "preferred_airline_handling";
        public const string KeyAirRedEye = "red_eye";
        public const string KeyCarType = "car_type";
        public const string KeyHotelBedType = "bed_type";
        public const string KeyNonSmoking = "non_smoking";
        public const string KeySeniorCitizen = "senior_citizen";
        public const string KeyAuthenticatorSubscriberRole = "authenticator_subscriber_role";
        public const string KeyAutomatedBookingModeEnabled = "automated_booking_mode_enabled";
    }

    public class TravelPrefValues
    {
        public const string ValueRoleSubscriber = "SUBSCRIBER";
        public const string ValueRoleTravelArranger = "TravelArranger";
    }

    public class EldeniaPrefConverter : StringConverter
    {
        /// <summary>
        /// The preference key this instance looks up; the constructor sets it once, and both
        /// ConvertFrom and GetStandardValues use it.
        /// </summary>
        private string prefKey = string.Empty;

        public EldeniaPrefConverter(string key)
        {
            prefKey = key;
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is string)
            {
                // An empty selection means no preference and converts to null instead of raising
                // an error.
                if (((string)value) == string.Empty)
                    return null;
                try 
                {
                    TravelCollections.PreferencesRow row = TravelEngine.TC.Preferences.FindByPreference(prefKey);
                    if (row != null)
                    {
                        // The entered text is compared exactly and case-sensitively with each
                        // choice's Value, the same strings GetStandardValues offers. On the first
                        // match, a Preference is built that stores the choice's Name as its Value
                        // and keeps the typed text as DisplayName, so the display text and the
                        // stored code stay separate. Text that matches no choice, or a key with no
                        // row, gives null.
                        TravelService.PreferenceEnum[] values = row.Values;
                        if (values != null)
                        {
                            foreach (TravelService.PreferenceEnum pe in values)
                            {
                                if (pe.Value == ((string)value))
                                {
                                    return new TravelService.Preference() 
                                    { 
                                        Name = prefKey, 
                                        Value = pe.Name, 
                                        DisplayName = (string)value
                                    };  
                                }
                            }
                        }
                    }
                    return null;
                }
                catch 
                {
                    // Any exception raised during the lookup is replaced by an ArgumentException
                    // naming the input text, and the original exception is not attached as inner.
                    throw new ArgumentException("Can not convert '" + (string)value + "' to type SpellingOptions");
                }
            }
            return base.ConvertFrom(context, culture, value);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            // Only Preference values are rendered here, through the object's own ToString; every
            // other value or target type goes to StringConverter.
            if (destinationType == typeof(string) && value is TravelService.Preference)
            {
                if (value != null)
                    return (value).ToString();
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        /// <summary>
        /// Exclusive standard values tell the editor to accept only the listed choices rather than
        /// free text.
        /// </summary>
        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            return true;
        }

        public override System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            TravelCollections.PreferencesRow row = TravelEngine.TC.Preferences.FindByPreference(prefKey);
            if (row != null)
            {
                TravelService.PreferenceEnum[] values = row.Values;
                if (values != null)
                {
                    // The list holds each choice's Value in table order. With no row or no values,
                    // it falls back to the base converter's result.
                    string[] enums = new string[values.Length];
                    for (int i = 0; i < values.Length; i++)
                        enums[i] = values[i].Value;
                    return new StandardValuesCollection(enums);
                }
            }
            return base.GetStandardValues(context);
        }
    }

    public class EldeniaStrConverter : StringConverter
    {
        /// <summary>
        /// Fixed choice list given at construction; null means there is no fixed list.
        /// </summary>
        private string[] defaultVals = null;

        public EldeniaStrConverter(string[] defaultVals)
        {
            this.defaultVals = defaultVals;
        }

        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            // Free text is allowed only when no fixed list was given.
            return this.defaultVals != null;
        }

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            if (this.defaultVals != null)
                return new StandardValuesCollection(this.defaultVals);
            return base.GetStandardValues(context);
        }
    }

    public class TripTypePrefConverter : EldeniaStrConverter
    {
        public TripTypePrefConverter() : base(new string[] { "Roundtrip", "One way", "Multi-city" })
        {
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            // Text maps to a bool: "One way" and "Multi-city" give true, while "Roundtrip" or any
            // other text gives false.
            if (value is string)
                return ((string)value) == "One way" || ((string)value) == "Multi-city";
            return base.ConvertFrom(context, culture, value);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value is bool)
            {
                // The reverse cannot tell the two true cases apart: false shows as "Roundtrip" and
                // true always shows as "One way", so a "Multi-city" choice is displayed back as
                // "One way".
                if (!((bool)value))
                    return "Roundtrip";
                return "One way";
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }

    public class AirlinePrefConverter : StringConverter
    {
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string))
            {
                string result = string.Empty;
                // The value is cast directly, so a null array gives an empty string and a value of
                // any other type throws InvalidCastException. Codes are joined with ", ", e.g.
                // carriers AA and UA give "AA, UA".
                TravelService.AirCarrier[] apts = (TravelService.AirCarrier[])value;
                if (apts != null)
                {
                    for (int i = 0; i < apts.Length; i++)
                        result += ((i > 0 ? ", " : string.Empty) + apts[i].IATACode);
                }
                return result;
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is string)
            {
                List<TravelService.AirCarrier> apts = new List<TravelService.AirCarrier>();
                // Comma and space each act as separators and empty pieces are dropped, so "AA,
                // UA", "AA,UA" and "AA UA" all yield AA and UA. Each code must be found by IATA in
                // the airline table. Unknown codes are skipped without error, and the stored code
                // is copied from the table row. Empty input gives an empty array.
                string[] vv = ((string)value).Split(", ".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                for (int i = 0; i < vv.Length; i++)
                {
                    TravelCollections.AirlinesRow ar = TravelEngine.TC.Airlines.FindByIATA(vv[i]);
                    if (ar != null)
                    {
                        TravelService.AirCarrier ap = new TravelService.AirCarrier();
                        ap.IATACode = ar.IATA;
                        apts.Add(ap);
                    }
                }
                return apts.ToArray();
            }
            return base.ConvertFrom(context, culture, value);
        }
    }

    public class HotelChainPrefConverter : StringConverter
    {
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string))
            {
                string result = string.Empty;
                // Same join as the airline converter, using each chain's Id.
                TravelService.HotelChain[] apts = (TravelService.HotelChain[])value;
                if (apts != null)
                {
                    for (int i = 0; i < apts.Length; i++)
                        result += ((i > 0 ? ", " : string.Empty) + apts[i].Id);
                }
                return result;
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is string)
            {
                List<TravelService.HotelChain> apts = new List<TravelService.HotelChain>();
                // Parsed like the airline list, but codes are matched against the hotel-chain
                // table by chain code; unmatched codes are dropped.
                string[] vv = ((string)value).Split(", ".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                for (int i = 0; i < vv.Length; i++)
                {
                    TravelCollections.HotelChainsRow ar = TravelEngine.TC.HotelChains.FindByChainCode(vv[i]);
                    if (ar != null)
                    {
                        TravelService.HotelChain ap = new TravelService.HotelChain();
                        ap.Id = ar.Code;
                        apts.Add(ap);
                    }
                }
                return apts.ToArray();
            }
            return base.ConvertFrom(context, culture, value);
        }
    }

    public class CarVendorPrefConverter : StringConverter
    {
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string))
            {
                string result = string.Empty;
                // Same join as the airline converter, using each vendor's Id.
                TravelService.CarVendor[] apts = (TravelService.CarVendor[])value;
                if (apts != null)
                {
                    for (int i = 0; i < apts.Length; i++)
                        result += ((i > 0 ? ", " : string.Empty) + apts[i].Id);
                }
                return result;
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is string)
            {
                List<TravelService.CarVendor> apts = new List<TravelService.CarVendor>();
                // Codes are checked against the car-chain table, and each vendor Id is taken from
                // the matching row's code.
                string[] vv = ((string)value).Split(", ".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                for (int i = 0; i < vv.Length; i++)
                {
                    TravelCollections.CarChainsRow ar = TravelEngine.TC.CarChains.FindByChainCode(vv[i]);
                    if (ar != null)
                    {
                        TravelService.CarVendor ap = new TravelService.CarVendor();
                        ap.Id = ar.Code;
                        apts.Add(ap);
                    }
                }
                return apts.ToArray();
            }
            return base.ConvertFrom(context, culture, value);
        }
    }

    #region travel pref converters

    /// <summary>
    /// Each converter in this region only fixes its base's preference key and has a private
    /// constructor. This one uses the arrival-window buffer key.
    /// </summary>
    public class EldeniaPref_AirBufArv_Converter : EldeniaPrefConverter
    {
        private EldeniaPref_AirBufArv_Converter() : base(TravelPrefKeys.KeyAirArvBuffer)
        { }
    }

    public class EldeniaPref_AirBufReturn_Converter : EldeniaPrefConverter
    {
        /// <summary>
        /// Uses the departure-window buffer key.
        /// </summary>
        private EldeniaPref_AirBufReturn_Converter() : base(TravelPrefKeys.KeyAirDepBuffer)
        {}
    }

    public class EldeniaPref_AirStops_Converter : EldeniaPrefConverter
    {
        /// <summary>
        /// Uses the non-stop preference key.
        /// </summary>
        private EldeniaPref_AirStops_Converter() : base(TravelPrefKeys.KeyAirNonStop)
        { }
    }

    public class EldeniaPref_AirFareType_Converter : EldeniaPrefConverter
    {
        /// <summary>
        /// Uses the air ticket price policy key.
        /// </summary>
        private EldeniaPref_AirFareType_Converter() : base(TravelPrefKeys.KeyAirTicketPolicy)
        { }
    }

    public class EldeniaPref_AirPricePolicy_Converter : EldeniaPrefConverter
    {
        /// <summary>
        /// Uses the preferred-airline handling key.
        /// </summary>
        private EldeniaPref_AirPricePolicy_Converter() : base(TravelPrefKeys.KeyAirPricePolicy)
        { }
    }

    public class EldeniaPref_AirSeat_Converter : EldeniaPrefConverter
    {
        private EldeniaPref_AirSeat_Converter() : base(TravelPrefKeys.KeyAirSeat)
        { }
    }

    public class EldeniaPref_AirClass_Converter : EldeniaPrefConverter
    {
        private EldeniaPref_AirClass_Converter() : base(TravelPrefKeys.KeyAirClass)
        { }
    }

    public class EldeniaPref_HotelBedType_Converter : EldeniaPrefConverter
    {
        private EldeniaPref_HotelBedType_Converter() : base(TravelPrefKeys.KeyHotelBedType)
        { }
    }

    public class EldeniaPref_CarType_Converter : EldeniaPrefConverter
    {
        private EldeniaPref_CarType_Converter() : base(TravelPrefKeys.KeyCarType)
        { }
    }

    #endregion
}
