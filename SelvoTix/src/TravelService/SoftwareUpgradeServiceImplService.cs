namespace SelvoTix.SoftwareUpgradeService {
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Threading;
    using System.Web.Services;
    using System.Web.Services.Description;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;

    /// <remarks/>
    [GeneratedCode("wsdl", "2.0.50727.1432")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [WebServiceBinding(Name = "SoftwareUpgradeServiceImplServiceSoapBinding", Namespace = "http://schemas.travel.example/2008/XMLSchema/TravelService.xsd")]
    public partial class SoftwareUpgradeServiceImplService : SoapHttpClientProtocol {

        private SendOrPostCallback getSoftwareUpdateOperationCompleted;

        /// <remarks/>
        public SoftwareUpgradeServiceImplService() {
            this.Url = global::SelvoTix.Properties.Settings.Default.SelvoTix_SoftwareUpgradeService_SoftwareUpgradeServiceImplService;
        }

        /// <remarks/>
        public event getSoftwareUpdateCompletedEventHandler getSoftwareUpdateCompleted;

        /// <remarks/>
        [SoapDocumentMethod("", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("getSoftwareUpdateResponse", Namespace = "http://schemas.travel.example/2008/XMLSchema/TravelService.xsd")]
        public getSoftwareUpdateResponse getSoftwareUpdate([XmlElement("getSoftwareUpdate", Namespace = "http://schemas.travel.example/2008/XMLSchema/TravelService.xsd")] getSoftwareUpdate getSoftwareUpdate1) {
            object[] results = this.Invoke("getSoftwareUpdate", new object[] {
                        getSoftwareUpdate1});
            return ((getSoftwareUpdateResponse)(results[0]));
        }

        /// <remarks/>
        public void getSoftwareUpdateAsync(getSoftwareUpdate getSoftwareUpdate1) {
            if ((this.getSoftwareUpdateOperationCompleted == null)) {
                this.getSoftwareUpdateOperationCompleted = new SendOrPostCallback(this.OngetSoftwareUpdateOperationCompleted);
            }
            this.InvokeAsync("getSoftwareUpdate", new object[] {
                        getSoftwareUpdate1}, this.getSoftwareUpdateOperationCompleted, null);
        }

        private void OngetSoftwareUpdateOperationCompleted(object arg) {
            if ((this.getSoftwareUpdateCompleted != null)) {
                InvokeCompletedEventArgs invokeArgs = ((InvokeCompletedEventArgs)(arg));
                this.getSoftwareUpdateCompleted(this, new getSoftwareUpdateCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
    }

    /// <remarks/>
    [GeneratedCode("wsdl", "2.0.50727.1432")]
    public delegate void getSoftwareUpdateCompletedEventHandler(object sender, getSoftwareUpdateCompletedEventArgs e);

    /// <remarks/>
    [GeneratedCode("wsdl", "2.0.50727.1432")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    public partial class getSoftwareUpdateCompletedEventArgs : AsyncCompletedEventArgs {

        private object[] results;

        internal getSoftwareUpdateCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        /// <remarks/>
        public getSoftwareUpdateResponse Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((getSoftwareUpdateResponse)(this.results[0]));
            }
        }
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = "http://schemas.travel.example/2008/XMLSchema/TravelService.xsd")]
    public class Version {
        public int MajorVersion;
        [XmlIgnore]
        public bool MajorVersionSpecified;
        public int MinorVersion;
        [XmlIgnore]
        public bool MinorVersionSpecified;
        public int PatchVersion;
        [XmlIgnore]
        public bool PatchVersionSpecified;
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = "http://schemas.travel.example/2008/XMLSchema/TravelService.xsd")]
    public class getSoftwareUpdate {
        public string name;
        public Version version;
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = "http://schemas.travel.example/2008/XMLSchema/TravelService.xsd")]
    public class SoftwareUpdate {
        public Version Version;
        public string UpdateUrl;
        public string Severity;
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = "http://schemas.travel.example/2008/XMLSchema/TravelService.xsd")]
    public class getSoftwareUpdateResponse {
        [XmlElement("out")]
        public SoftwareUpdate @out;
    }
}
