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
    public class TravelServiceMembershipInfo
    {
        private string providerCodeField;
        private string membershipIdField;
        private string typeField;

        public TravelServiceMembershipInfo()
        {
        }

        public TravelServiceMembershipInfo(TravelServiceMembershipInfo t)
        {
            ProviderCode = t.ProviderCode;
            MembershipId = t.MembershipId;
            Type = t.Type;
        }

        public override bool Equals(object obj)
        {
            TravelServiceMembershipInfo m = obj as TravelServiceMembershipInfo;
            if (m == null)
                return false;

            return Type == m.Type && ProviderCode == m.ProviderCode && MembershipId == m.MembershipId;
        }

        public static TravelServiceMembershipInfo[] FindByType(TravelServiceMembershipInfo[] arry, string type)
        {
            if (arry == null)
                return new TravelServiceMembershipInfo[0];

            return Array.FindAll(arry, m => m.Type.Equals(type));
        }

        public static TravelServiceMembershipInfo[] FindByProviderCode(TravelServiceMembershipInfo[] arry, string providerCode)
        {
            if (arry == null)
                return new TravelServiceMembershipInfo[0];

            return Array.FindAll(arry, m => m.ProviderCode.Equals(providerCode));
        }

        public static TravelServiceMembershipInfo Find(TravelServiceMembershipInfo[] arry, string type, string vendor)
        {
            if (arry == null)
                return null;

            return Array.Find(arry, m => m.Type.Equals(type) && m.ProviderCode.Equals(vendor));
        }

        public string ProviderCode
        {
            get { return providerCodeField; }
            set { providerCodeField = value; }
        }

        public string MembershipId
        {
            get { return membershipIdField; }
            set { membershipIdField = value; }
        }

        [XmlAttribute]
        public string Type
        {
            get { return typeField; }
            set { typeField = value; }
        }
    }
}
