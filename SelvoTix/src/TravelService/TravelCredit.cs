namespace TravelService {
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.1432")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.velbelio.com/2008/XMLSchema/Common.xsd")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class TravelCredit {
        
        private Subscriber subscriberField;
        
        private TravelCreditProviderInfo creditProviderField;
        
        private TravelServiceTicketNumber ticketNumberField;
        
        private TravelServiceRate availableField;
        
        private TravelServiceRate[] feesField;

        private bool useAllOrNothingField;
        
        private bool useAllOrNothingFieldSpecified;

        private bool feesApplyPerUseField;
        
        private bool feesApplyPerUseFieldSpecified;

        public string GetSummary() {
            string summary = string.Empty;

            if (this.CreditProvider != null) {
                summary += this.CreditProvider.VendorCode;
            }
            if (this.TicketNumber != null) {
                summary += " (" + this.TicketNumber.Id + ") ";
            }
            if (this.Available != null) {
                summary += " " + this.Available.Amount.ToString("C", SelvoTix.EldeniaCultureInfo.GetCurrencyCultureInfo(this.Available.Currency));
            }
            return (summary);
        }

        public string GetDescription() {
            string desc = string.Empty;

            return (desc);
        }


        /// <remarks/>
        public Subscriber Subscriber {
            get {
                return this.subscriberField;
            }
            set {
                this.subscriberField = value;
            }
        }
        
        /// <remarks/>
        public TravelCreditProviderInfo CreditProvider {
            get {
                return this.creditProviderField;
            }
            set {
                this.creditProviderField = value;
            }
        }
        
        /// <remarks/>
        public TravelServiceTicketNumber TicketNumber {
            get {
                return this.ticketNumberField;
            }
            set {
                this.ticketNumberField = value;
            }
        }
        
        /// <remarks/>
        public TravelServiceRate Available {
            get {
                return this.availableField;
            }
            set {
                this.availableField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Fees")]
        public TravelServiceRate[] Fees {
            get {
                return this.feesField;
            }
            set {
                this.feesField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool UseAllOrNothing {
            get {
                return this.useAllOrNothingField;
            }
            set {
                this.useAllOrNothingField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool UseAllOrNothingSpecified {
            get {
                return this.useAllOrNothingFieldSpecified;
            }
            set {
                this.useAllOrNothingFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool FeesApplyPerUse {
            get {
                return this.feesApplyPerUseField;
            }
            set {
                this.feesApplyPerUseField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool FeesApplyPerUseSpecified {
            get {
                return this.feesApplyPerUseFieldSpecified;
            }
            set {
                this.feesApplyPerUseFieldSpecified = value;
            }
        }
    }
}
