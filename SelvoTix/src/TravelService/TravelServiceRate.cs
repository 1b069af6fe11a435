using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace TravelService
{
    [Serializable]
    [XmlType(Namespace = "http://schemas.travel.example/2008/XMLSchema/Common.xsd")]
    [GeneratedCode("wsdl", "2.0.50727.1432")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    public class TravelServiceRate
    {
        private string nameField;
        private string merchantField;
        private string currencyField;
        private float amountField;
        private bool amountFieldSpecified;
        private string descriptionField;
        private string unitsField;
        private string rateField;
        private string nativeCurrencyField;
        private float nativeAmountField;
        private bool nativeAmountFieldSpecified;
        private float native2ForeignExchangeField;
        private bool native2ForeignExchangeFieldSpecified;

        public TravelServiceRate()
        {
        }

        public static float Add(TravelServiceRate[] arr1)
        {
            float ret = 0;

            if(arr1 != null)
            {
                Array.ForEach(arr1, delegate (TravelServiceRate r)
                {
                    ret += r.Amount;
                });
            }

            return ret;
        }

        public static float Add(TravelServiceRate[] arr1, TravelServiceRate[] arr2)
        {
            float ret = 0;
            if (arr1 != null)
            {
                Array.ForEach(arr1, delegate (TravelServiceRate r)
                {
                    ret += r.Amount;
                });
            }

            if (arr2 != null)
            {
                Array.ForEach(arr2, delegate(TravelServiceRate r)
                {
                    ret += r.Amount;
                });
            }
            return ret;
        }

        [XmlAttribute]
        public string Name
        {
            get { return nameField; }
            set { nameField = value; }
        }

        [XmlAttribute]
        public string Merchant
        {
            get { return merchantField; }
            set { merchantField = value; }
        }

        [XmlAttribute]
        public string Currency
        {
            get { return currencyField; }
            set { currencyField = value; }
        }

        [XmlAttribute]
        public float Amount
        {
            get { return amountField; }
            set { amountField = value; }
        }

        [XmlIgnore]
        public bool AmountSpecified
        {
            get { return amountFieldSpecified; }
            set { amountFieldSpecified = value; }
        }

        [XmlAttribute]
        public string Description
        {
            get { return descriptionField; }
            set { descriptionField = value; }
        }

        [XmlAttribute]
        public string Units
        {
            get { return unitsField; }
            set { unitsField = value; }
        }

        [XmlAttribute]
        public string Rate
        {
            get { return rateField; }
            set { rateField = value; }
        }

        [XmlAttribute]
        public string NativeCurrency
        {
            get { return nativeCurrencyField; }
            set { nativeCurrencyField = value; }
        }

        [XmlAttribute]
        public float NativeAmount
        {
            get { return nativeAmountField; }
            set { nativeAmountField = value; }
        }

        [XmlIgnore]
        public bool NativeAmountSpecified
        {
            get { return nativeAmountFieldSpecified; }
            set { nativeAmountFieldSpecified = value; }
        }

        [XmlAttribute]
        public float Native2ForeignExchange
        {
            get { return native2ForeignExchangeField; }
            set { native2ForeignExchangeField = value; }
        }

        [XmlIgnore]
        public bool Native2ForeignExchangeSpecified
        {
            get { return native2ForeignExchangeFieldSpecified; }
            set { native2ForeignExchangeFieldSpecified = value; }
        }
    }
}
