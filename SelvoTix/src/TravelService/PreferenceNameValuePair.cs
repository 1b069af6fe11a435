using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace TravelService
{
    [Serializable]
    [XmlInclude(typeof(PreferenceEnum))]
    [DebuggerStepThrough]
    [XmlType(Namespace = "http://schemas.travel.example/2008/XMLSchema/SubscriberPreferences.xsd")]
    [XmlInclude(typeof(Preference))]
    [GeneratedCode("wsdl", "2.0.50727.1432")]
    [DesignerCategory("code")]
    public class PreferenceNameValuePair
    {
        private string idField;
        private string nameField;
        private string valueField;
        private string displayNameField;
        private string descriptionField;
        private string dataTypeField;

        public PreferenceNameValuePair()
        {
        }

        public string Id
        {
            get { return idField; }
            set { idField = value; }
        }

        public string Name
        {
            get { return nameField; }
            set { nameField = value; }
        }

        public string Value
        {
            get { return valueField; }
            set { valueField = value; }
        }

        public string DisplayName
        {
            get { return displayNameField; }
            set { displayNameField = value; }
        }

        public string Description
        {
            get { return descriptionField; }
            set { descriptionField = value; }
        }

        public string DataType
        {
            get { return dataTypeField; }
            set { dataTypeField = value; }
        }
    }
}
