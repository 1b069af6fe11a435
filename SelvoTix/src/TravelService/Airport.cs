using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;
using static SelvoTix.TravelCollections;

namespace TravelService
{
    [Serializable]
    [GeneratedCode("wsdl", "2.0.50727.1432")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://schemas.travel.example/2008/XMLSchema/AirlineService.xsd")]
    public class Airport
    {
        private string nameField;
        private string airportCodeField;
        private string fAACodeField;
        private string iATACodeField;
        private string iCAOCodeField;
        private string addressField;

        public Airport()
        {
        }

        public Airport(Airport a)
        {
            Name = a.Name;
            AirportCode = a.AirportCode;
            FAACode = a.FAACode;
            IATACode = a.IATACode;
            ICAOCode = a.ICAOCode;
            Address = a.Address;
        }

        public Airport(AirportsRow airport)
        {
            AirportCode = airport.Code;
            FAACode = airport.Code;
        }

        public Airport(string airportCode)
        {
            AirportCode = airportCode;
            FAACode = airportCode;
        }

        public override bool Equals(object obj)
        {
            Airport a = obj as Airport;
            if (a == null)
                return false;

            return this.AirportCode.Equals(a.AirportCode, StringComparison.CurrentCultureIgnoreCase);
        }	

        public static bool ArrayEquals(Airport[] a1, Airport[] a2)
        {
            if (a1 == null && a2 == null)
                return true;
            if (a1 == null || a2 == null)
                return false;

            if (a1.Length != a2.Length)
                return false;

            for (int i = 0; i < a1.Length; i++)
            {
                string code = a1[i].AirportCode;
                int j = 0;
                for (; j < a2.Length; j++)
                {
                    if (code == a2[j].AirportCode)
                        break;
                }

                if (j == a2.Length)
                    return false;
            }
            return true;
    
        }

        [XmlAttribute]
        public string Name
        {
            get { return nameField; }
            set { nameField = value; }
        }

        [XmlAttribute]
        public string AirportCode
        {
            get { return airportCodeField; }
            set { airportCodeField = value; }
        }

        [XmlAttribute]
        public string FAACode
        {
            get { return fAACodeField; }
            set { fAACodeField = value; }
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
        public string Address
        {
            get { return addressField; }
            set { addressField = value; }
        }
    }
}
