using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Schema;
using System.Xml.Serialization;
using SelvoTix;
using static SelvoTix.TravelCollections;

namespace TravelService
{
    [Serializable]
    [XmlType(Namespace = "http://schemas.travel.example/service/DataService.wsdl")]
    [GeneratedCode("wsdl", "2.0.50727.1432")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    public class Preference : PreferenceNameValuePair
    {
        private string enumDisplayNameField;

        public Preference()
        {

        }

        public Preference(Preference p)
        {
            this.Id = p.Id;
            this.Name = p.Name;
            this.Value = p.Value;
            this.DisplayName = p.DisplayName;
            this.Description = p.Description;
            this.DataType = p.DataType;
            this.EnumDisplayName = p.EnumDisplayName;
        }

        public override string ToString()
        {
            PreferencesRow pr = TravelEngine.TC.Preferences.FindByPreference(this.Name);
            if (pr != null)
            {
                PreferenceEnum[] pEnums = pr.Values;
                if(pEnums != null)
                { 
                    foreach (PreferenceEnum pe in pEnums)
                    {
                        if (pe.Name == this.Value)
                        {
                            String s = pe.Value;
                            return s;
                        }
                    }
                }
            }
            return string.Empty;
        }

        public bool Equals(Preference obj)
        {
            if(obj == null) 
                return false;

            return this.Name.Equals(obj.Name) && this.Value.Equals(obj.Value);
        }

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string EnumDisplayName
        {
            get { return enumDisplayNameField; }
            set { enumDisplayNameField = value; }
        }
    }
}
