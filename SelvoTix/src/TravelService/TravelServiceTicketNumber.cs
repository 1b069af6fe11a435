using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace TravelService
{
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://schemas.travel.example/2008/XMLSchema/Common.xsd")]
    [GeneratedCode("wsdl", "2.0.50727.1432")]
    public class TravelServiceTicketNumber
    {
        private string idField;
        private string typeField;
        private string travelerIdField;

        public TravelServiceTicketNumber()
        {
        }

        public static string GetTravelerTicketId(TravelServiceTicketNumber[] arry, string tId)
        {
            TravelServiceTicketNumber ticket = Array.Find(arry, t => !string.IsNullOrEmpty(t.TravelerId) && t.TravelerId.Equals(tId));
            if (ticket == null)
                return string.Empty;

            return ticket.Id;
        }

        public string Id
        {
            get { return idField; }
            set { idField = value; }
        }

        [XmlAttribute]
        public string Type
        {
            get { return typeField; }
            set { typeField = value; }
        }

        [XmlAttribute]
        public string TravelerId
        {
            get { return travelerIdField; }
            set { travelerIdField = value; }
        }
    }
}
