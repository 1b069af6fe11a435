using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;
using static SelvoTix.TravelDB;

namespace TravelService
{
    [Serializable]
    [DebuggerStepThrough]
    [GeneratedCode("wsdl", "2.0.50727.1432")]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://schemas.travel.example/2008/XMLSchema/Common.xsd")]
    public class TravelServiceTravelerInfo
    {
        public const string Adult = "Adult";
        public const string Child = "Child";
        public const string Infant = "Infant";
        public const string Senior = "Senior";

        private Subscriber travelerField;
        private string travelerTypeField;
        private TravelServiceMembershipInfo[] frequentMembershipField;
        private string travelerIdField;

        public TravelServiceTravelerInfo()
        {
        }

        public TravelServiceTravelerInfo(TravelServiceTravelerInfo t)
        {
            TravelerId = t.TravelerId;
            TravelerType = t.TravelerType;
            Traveler = t.Traveler != null ? new Subscriber(t.Traveler) : null;
            if (t.FrequentMembership != null)
            {
                FrequentMembership = new TravelServiceMembershipInfo[t.FrequentMembership.Length];
                for (int i = 0; i < t.FrequentMembership.Length; i++)
                {
                    FrequentMembership[i] = new TravelServiceMembershipInfo(t.FrequentMembership[i]);
                }
            }
        }

        public TravelServiceTravelerInfo(string type)
        {
            TravelerType = type;
        }

        public TravelServiceTravelerInfo(string id, string type)
        {
            TravelerId = id;
            TravelerType = type;
        }

        public TravelServiceTravelerInfo(TravelerRow traveler)
        {
            Traveler = new Subscriber();
            DateTime dob = DateTime.MinValue;
            DateTime.TryParse(traveler.DOB, out dob);
            Traveler.DateOfBirth = dob;
            Traveler.Id = traveler.UserName;
            Traveler.Email = traveler.UserName;
            Traveler.Firstname = traveler.FirstName;
            Traveler.Middlename = traveler.MiddleName;
            Traveler.Lastname = traveler.LastName;
            Traveler.Title = traveler.Title;
            Traveler.Suffix = traveler.Suffix;
        }

        public Subscriber Traveler
        {
            get { return travelerField; }
            set { travelerField = value; }
        }

        public string TravelerType
        {
            get { return travelerTypeField; }
            set { travelerTypeField = value; }
        }

        [XmlElement("FrequentMembership")]
        public TravelServiceMembershipInfo[] FrequentMembership
        {
            get { return frequentMembershipField; }
            set { frequentMembershipField = value; }
        }

        [XmlAttribute]
        public string TravelerId
        {
            get { return travelerIdField; }
            set { travelerIdField = value; }
        }
    }
}
