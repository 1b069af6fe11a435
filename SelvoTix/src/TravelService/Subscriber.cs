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
    [XmlType(Namespace = "http://schemas.travel.example/2008/XMLSchema/Common.xsd")]
    [DebuggerStepThrough]
    public class Subscriber
    {
        private string idField;
        private string titleField;
        private string firstnameField;
        private string middlenameField;
        private string lastnameField;
        private string suffixField;
        private string phoneField;
        private string emailField;
        private string mobileCarrierField;
        private DateTime dateOfBirthField;
        private bool dateOfBirthFieldSpecified;
        private string genderField;

        public Subscriber()
        {

        }

        public Subscriber(Subscriber s)
        {
            this.Id = s.Id;
            this.Title = s.Title;
            this.Firstname = s.Firstname;
            this.Middlename = s.Middlename;
            this.Lastname = s.Lastname;
            this.Suffix = s.Suffix;
            this.Phone = s.Phone;
            this.Email = s.Email;
            this.MobileCarrier = s.MobileCarrier;
            this.DateOfBirth = s.DateOfBirth;
            this.DateOfBirthSpecified = s.DateOfBirthSpecified;
            this.Gender = s.Gender;
        }

        public string FullName
        {
            get
            {
                return this.Firstname + " " + Middlename + (string.IsNullOrEmpty(Middlename) ? string.Empty : " ") + Lastname;
            }
        }

        public string Id
        {
            get { return idField; }
            set { idField = value; }
        }

        public string Title
        {
            get { return titleField; }
            set { titleField = value; }
        }

        public string Firstname
        {
            get { return firstnameField; }
            set { firstnameField = value; }
        }

        public string Middlename
        {
            get { return middlenameField; }
            set { middlenameField = value; }
        }

        public string Lastname
        {
            get { return lastnameField; }
            set { lastnameField = value; }
        }

        public string Suffix
        {
            get { return suffixField; }
            set { suffixField = value; }
        }

        public string Phone
        {
            get { return phoneField; }
            set { phoneField = value; }
        }

        public string Email
        {
            get { return emailField; }
            set { emailField = value; }
        }

        public string MobileCarrier
        {
            get { return mobileCarrierField; }
            set { mobileCarrierField = value; }
        }

        [XmlElement(DataType = "date")]
        public DateTime DateOfBirth
        {
            get { return dateOfBirthField; }
            set { dateOfBirthField = value; }
        }

        [XmlIgnore]
        public bool DateOfBirthSpecified
        {
            get { return dateOfBirthFieldSpecified; }
            set { dateOfBirthFieldSpecified = value; }
        }

        public string Gender
        {
            get { return genderField; }
            set { genderField = value; }
        }
    }
}
