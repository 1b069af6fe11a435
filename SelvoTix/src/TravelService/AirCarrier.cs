using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace TravelService
{
    [Serializable]
    [GeneratedCode("wsdl", "2.0.50727.1432")]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://schemas.travel.example/2008/XMLSchema/AirlineService.xsd")]
    [DebuggerStepThrough]
    public class AirCarrier : IEquatable<AirCarrier>
    {
        private string nameField;
        private string airlineCodeField;
        private string iATACodeField;
        private string iCAOCodeField;
        private string fAACodeField;

        public AirCarrier()
        {
        }

        public AirCarrier(AirCarrier a)
        {
            Name = a.Name;
            AirlineCode = a.AirlineCode;
            IATACode = a.IATACode;
            ICAOCode = a.ICAOCode;
            FAACode = a.FAACode;
        }

        public AirCarrier(string iata)
        {
            FAACode = iata;
            IATACode = iata;
        }

        public override string ToString()
        {
            return Name ?? IATACode ?? string.Empty;
        }

        public bool Equals(AirCarrier ac)
        {
            if (ac == null)
                return false;

            return IATACode.Equals(ac.IATACode);
        }

        [XmlAttribute]
        public string Name
        {
            get { return nameField; }
            set { nameField = value; }
        }

        [XmlAttribute]
        public string AirlineCode
        {
            get { return airlineCodeField; }
            set { airlineCodeField = value; }
        }

        [XmlAttribute]
        public string IATACode
        {
            get { return iATACodeField; }
            set { iATACodeField = value; }
        }

        [XmlAttribute]
        public string ICAOCode
        {
            get { return iCAOCodeField; }
            set { iCAOCodeField = value; }
        }

        [XmlAttribute]
        public string FAACode
        {
            get { return fAACodeField; }
            set { fAACodeField = value; }
        }
    }
}
