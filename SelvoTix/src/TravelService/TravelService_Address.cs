namespace TravelService {
    using System.Xml.Serialization;
    using SelvoTix.Maps;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.1432")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.velbelio.com/2008/XMLSchema/Common.xsd")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class Location {

        private string majorCrossStreetsField;

        private Coordinates geologicalCoordinatesField;

        private Address addressField;

        private string majorAttractionField;

        private string airportField;

        public Location() {
        }

        public Location(Location l) {
            this.MajorCrossStreets = l.MajorCrossStreets;
            this.GeologicalCoordinates = (l.GeologicalCoordinates != null) ? new Coordinates(l.GeologicalCoordinates) : null;
            this.Address = (l.Address != null) ? new Address(l.Address) : null;
            this.MajorAttraction = l.MajorAttraction;
            this.Airport = l.Airport;
        }

        public Location(KmlData kml) {
            this.Address = new Address();
            Coordinates coords = new Coordinates();
            coords.Latitude = kml.latitude;
            coords.Longitude = kml.longitude;
            this.Address.GeologicalCoordinates = coords;
            this.GeologicalCoordinates = coords;
            this.Address.City = kml.locality;
            this.Address.ZipCode = kml.zip;
            this.Address.Street_1 = kml.address;
            this.MajorCrossStreets = kml.rsiDetails;
        }

        /// <remarks/>
        public string MajorCrossStreets {
            get {
                return this.majorCrossStreetsField;
            }
            set {
                this.majorCrossStreetsField = value;
            }
        }
        
        /// <remarks/>
        public Coordinates GeologicalCoordinates {
            get {
                return this.geologicalCoordinatesField;
            }
            set {
                this.geologicalCoordinatesField = value;
            }
        }
        
        /// <remarks/>
        public Address Address {
            get {
                return this.addressField;
            }
            set {
                this.addressField = value;
            }
        }
        
        /// <remarks/>
        public string MajorAttraction {
            get {
                return this.majorAttractionField;
            }
            set {
                this.majorAttractionField = value;
            }
        }
        
        /// <remarks/>
        public string Airport {
            get {
                return this.airportField;
            }
            set {
                this.airportField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.1432")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.velbelio.com/2008/XMLSchema/Common.xsd")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class Coordinates {
        
        private string longitudeField;
        
        private string latitudeField;

        public Coordinates() {
        }

        public Coordinates(Coordinates c) {
            this.Latitude = c.Latitude;
            this.Longitude = c.Longitude;
        }

        /// <remarks/>
        public string Longitude {
            get {
                return this.longitudeField;
            }
            set {
                this.longitudeField = value;
            }
        }
        
        /// <remarks/>
        public string Latitude {
            get {
                return this.latitudeField;
            }
            set {
                this.latitudeField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.1432")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.velbelio.com/2008/XMLSchema/Common.xsd")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class Address {
        
        private Coordinates geologicalCoordinatesField;
        
        private string street_1Field;
        
        private string street_2Field;
        
        private string cityField;
        
        private string stateField;
        
        private string countryField;
        
        private string zipCodeField;
        
        private string phoneNumberField;
        
        private string emailAddressField;
        
        private string faxNumberField;
        
        private string addressTextField;

        public Address() {
        }

        public Address(Address a) {
            this.GeologicalCoordinates = (a.GeologicalCoordinates != null) ? new Coordinates(a.GeologicalCoordinates) : null;
            this.Street_1 = a.Street_1;
            this.Street_2 = a.Street_2;
            this.City = a.City;
            this.State = a.State;
            this.Country = a.Country;
            this.ZipCode = a.ZipCode;
            this.PhoneNumber = a.PhoneNumber;
            this.EmailAddress = a.EmailAddress;
            this.FaxNumber = a.FaxNumber;
            this.AddressText = a.AddressText;
        }

        /// <remarks/>
        public Coordinates GeologicalCoordinates {
            get {
                return this.geologicalCoordinatesField;
            }
            set {
                this.geologicalCoordinatesField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Street_1 {
            get {
                return this.street_1Field;
            }
            set {
                this.street_1Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Street_2 {
            get {
                return this.street_2Field;
            }
            set {
                this.street_2Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string City {
            get {
                return this.cityField;
            }
            set {
                this.cityField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string State {
            get {
                return this.stateField;
            }
            set {
                this.stateField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Country {
            get {
                return this.countryField;
            }
            set {
                this.countryField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ZipCode {
            get {
                return this.zipCodeField;
            }
            set {
                this.zipCodeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string PhoneNumber {
            get {
                return this.phoneNumberField;
            }
            set {
                this.phoneNumberField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string EmailAddress {
            get {
                return this.emailAddressField;
            }
            set {
                this.emailAddressField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string FaxNumber {
            get {
                return this.faxNumberField;
            }
            set {
                this.faxNumberField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string AddressText {
            get {
                return this.addressTextField;
            }
            set {
                this.addressTextField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.1432")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.velbelio.com/2008/XMLSchema/Common.xsd")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class Url {
        
        private string hrefField;
        
        private string urlTitleNameField;
        
        private string urlAdditionalNameField;

        public Url() {
        }

        public Url(Url u) {
            this.href = u.href;
            this.urlTitleName = u.urlTitleName;
            this.urlAdditionalName = u.urlAdditionalName;
        }

        /// <remarks/>
        public string href {
            get {
                return this.hrefField;
            }
            set {
                this.hrefField = value;
            }
        }
        
        /// <remarks/>
        public string urlTitleName {
            get {
                return this.urlTitleNameField;
            }
            set {
                this.urlTitleNameField = value;
            }
        }
        
        /// <remarks/>
        public string urlAdditionalName {
            get {
                return this.urlAdditionalNameField;
            }
            set {
                this.urlAdditionalNameField = value;
            }
        }
    }
}
