namespace TravelService {
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.1432")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.velbelio.com/2008/XMLSchema/Common.xsd")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class CreditCard {
        
        private string idField;
        
        private string cardTypeField;
        
        private string cardNumberField;
        
        private string cvv2Field;
        
        private CreditCardExpiration expirationField;
        
        private string cardDescriptionField;
        
        private CreditCardBillingName billingNameField;
        
        private Address billingAddressField;

        public CreditCard() {
        }

        public CreditCard(CreditCard c) {
            this.Id = c.Id;
            this.CardType = c.CardType;
            this.CardNumber = c.CardNumber;
            this.Cvv2 = c.Cvv2;
            this.Expiration = (c.Expiration != null) ? new CreditCardExpiration(c.Expiration) : null;
            this.CardDescription = c.CardDescription;
            this.BillingName = (c.BillingName != null) ? new CreditCardBillingName(c.BillingName) : null;
            this.BillingAddress = (c.BillingAddress != null) ? new Address(c.BillingAddress) : null;
        }

        /// <remarks/>
        public string Id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        /// <remarks/>
        public string CardType {
            get {
                return this.cardTypeField;
            }
            set {
                this.cardTypeField = value;
            }
        }
        
        /// <remarks/>
        public string CardNumber {
            get {
                return this.cardNumberField;
            }
            set {
                this.cardNumberField = value;
            }
        }
        
        /// <remarks/>
        public string Cvv2 {
            get {
                return this.cvv2Field;
            }
            set {
                this.cvv2Field = value;
            }
        }
        
        /// <remarks/>
        public CreditCardExpiration Expiration {
            get {
                return this.expirationField;
            }
            set {
                this.expirationField = value;
            }
        }
        
        /// <remarks/>
        public string CardDescription {
            get {
                return this.cardDescriptionField;
            }
            set {
                this.cardDescriptionField = value;
            }
        }
        
        /// <remarks/>
        public CreditCardBillingName BillingName {
            get {
                return this.billingNameField;
            }
            set {
                this.billingNameField = value;
            }
        }
        
        /// <remarks/>
        public Address BillingAddress {
            get {
                return this.billingAddressField;
            }
            set {
                this.billingAddressField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.1432")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.velbelio.com/2008/XMLSchema/Common.xsd")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class CreditCardExpiration {
        
        private string monthField;
        
        private string yearField;

        public CreditCardExpiration() {
        }

        public CreditCardExpiration(CreditCardExpiration c) {
            this.Month = c.Month;
            this.Year = c.Year;
        }

        /// <remarks/>
        public string Month {
            get {
                return this.monthField;
            }
            set {
                this.monthField = value;
            }
        }
        
        /// <remarks/>
        public string Year {
            get {
                return this.yearField;
            }
            set {
                this.yearField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.1432")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.velbelio.com/2008/XMLSchema/Common.xsd")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class CreditCardBillingName {
        
        private string fullNameField;

        public CreditCardBillingName() {
        }

        public CreditCardBillingName(CreditCardBillingName c) {
            this.FullName = c.FullName;
        }

        /// <remarks/>
        public string FullName {
            get {
                return this.fullNameField;
            }
            set {
                this.fullNameField = value;
            }
        }
    }
}
