/*
 * Declares the message bodies that SubscriberDataServiceImplService sends and receives.
 * XmlSerializer turns each public field into a child element of the same name in the
 * TravelService.xsd namespace, so renaming a field changes the wire format. Request classes extend
 * ServiceRequest and add only their own fields. Arrays marked XmlElement are written as repeated
 * sibling elements with no wrapper, and they read back as null when none are present.
 */
namespace TravelService {
    using System;
    using System.Xml.Serialization;

    // Request and response types of the subscriber data service (TravelService.xsd).

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = "http://schemas.travel.example/2008/XMLSchema/TravelService.xsd")]
    public class ClientCharacteristic {
        public string ApplicationType;
        public string OS;
        public string Architecture;
        public string ClientVersion;
        public string OutlookVersion;
        /// <summary>
        /// A bool is a value type, so it is always written, as false when never set. The string
        /// fields above are left out when null.
        /// </summary>
        public bool OutlookCapability;
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = "http://schemas.travel.example/2008/XMLSchema/TravelService.xsd")]
    public class RegisterClientRequest : ServiceRequest {
        /// <summary>
        /// Serialized as a clientDetails element, lowercase as the field is named.
        /// </summary>
        public ClientCharacteristic clientDetails;
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = "http://schemas.travel.example/2008/XMLSchema/TravelService.xsd")]
    public class RegisterClientResponse {
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = "http://schemas.travel.example/2008/XMLSchema/TravelService.xsd")]
    public class DataServiceApplicationIdentifier {
        public string AppVersion;
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = "http://schemas.travel.example/2008/XMLSchema/TravelService.xsd")]
    public class DataServiceRitaPluginPreferencesRequest : ServiceRequest {
        public DataServiceApplicationIdentifier ApplicationIdentifier;
        /// <summary>
        /// SubscriberId is sent as a plain string element, and a null value leaves the element out.
        /// </summary>
        public string SubscriberId;
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = "http://schemas.travel.example/2008/XMLSchema/TravelService.xsd")]
    public class DataServiceRitaPluginPreferencesResponse {
        public TravelServiceStatus Status;
        public Subscriber Subscriber;
        /// <summary>
        /// Each Preference becomes its own Preferences element directly under the response, so
        /// three preferences give three Preferences siblings.
        /// </summary>
        [XmlElement("Preferences")]
        public Preference[] Preferences;
        [XmlElement("Memberships")]
        public TravelServiceMembershipInfo[] Memberships;
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = "http://schemas.travel.example/2008/XMLSchema/TravelService.xsd")]
    public class DataServiceRitaPluginPreferenceEnumsRequest : ServiceRequest {
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = "http://schemas.travel.example/2008/XMLSchema/TravelService.xsd")]
    public class PreferenceEnum : PreferenceNameValuePair {
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = "http://schemas.travel.example/2008/XMLSchema/TravelService.xsd")]
    public class PreferenceEnumItem {
        public string PreferenceId;
        /// <summary>
        /// Lists the allowed values for the preference named by PreferenceId, again as repeated
        /// Values elements.
        /// </summary>
        [XmlElement("Values")]
        public PreferenceEnum[] Values;
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = "http://schemas.travel.example/2008/XMLSchema/TravelService.xsd")]
    public class DataServiceRitaPluginPreferenceEnumsResponse {
        [XmlElement("EnumValues")]
        public PreferenceEnumItem[] EnumValues;
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = "http://schemas.travel.example/2008/XMLSchema/TravelService.xsd")]
    public class AvailableCreditsRequest : ServiceRequest {
        /// <summary>
        /// One Travelers element is written per subscriber whose credits are asked for.
        /// </summary>
        [XmlElement("Travelers")]
        public Subscriber[] Travelers;
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = "http://schemas.travel.example/2008/XMLSchema/TravelService.xsd")]
    public class AvailableCreditsResponse {
        public TravelServiceStatus Status;
        [XmlElement("Credits")]
        public TravelCredit[] Credits;
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = "http://schemas.travel.example/2008/XMLSchema/TravelService.xsd")]
    public class ManagedTravelersRequest : ServiceRequest {
        /// <summary>
        /// Two arranger ids are sent as two TravelArrangerId elements, not as one list element.
        /// </summary>
        [XmlElement("TravelArrangerId")]
        public string[] TravelArrangerId;
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = "http://schemas.travel.example/2008/XMLSchema/TravelService.xsd")]
    public class ManagedTravelers {
        [XmlElement("Subscribers")]
        public Subscriber[] Subscribers;
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = "http://schemas.travel.example/2008/XMLSchema/TravelService.xsd")]
    public class ManagedTravelersResponse {
        public TravelServiceStatus Status;
        /// <summary>
        /// Nests two levels deep: each ManagedTravelers element carries its own repeated
        /// Subscribers elements, so travelers stay grouped per entry.
        /// </summary>
        [XmlElement("ManagedTravelers")]
        public ManagedTravelers[] ManagedTravelers;
    }
}
