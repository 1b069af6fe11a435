namespace TravelService {
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.1432")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.velbelio.com/2008/XMLSchema/CarService.xsd")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class CarRentalCorporate {
        
        private Address locationField;
        
        private string hoursField;

        public CarRentalCorporate() {
        }

        public CarRentalCorporate(CarRentalCorporate c) {
            this.Location = (c.Location != null) ? new Address(c.Location) : null;
            this.Hours = c.Hours;
        }

        /// <remarks/>
        public Address Location {
            get {
                return this.locationField;
            }
            set {
                this.locationField = value;
            }
        }
        
        /// <remarks/>
        public string Hours {
            get {
                return this.hoursField;
            }
            set {
                this.hoursField = value;
            }
        }
    }
}
