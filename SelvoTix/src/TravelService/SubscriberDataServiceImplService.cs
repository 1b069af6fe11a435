namespace TravelService {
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
    [WebServiceBinding(Name = "SubscriberDataServiceImplServiceSoapBinding", Namespace = "http://schemas.travel.example/2008/XMLSchema/TravelService.xsd")]
    public partial class SubscriberDataServiceImplService : SoapHttpClientProtocol {

        private SendOrPostCallback RegisterClientOperationCompleted;

        private SendOrPostCallback GetRitaPluginPreferencesOperationCompleted;

        private SendOrPostCallback GetRitaPluginPreferenceEnumsOperationCompleted;

        private SendOrPostCallback GetAvailableCreditsOperationCompleted;

        /// <remarks/>
        public SubscriberDataServiceImplService() {
            this.Url = global::SelvoTix.Properties.Settings.Default.SelvoTix_TravelService_SubscriberDataServiceImplService;
        }

        /// <remarks/>
        public event RegisterClientCompletedEventHandler RegisterClientCompleted;

        /// <remarks/>
        public event GetRitaPluginPreferencesCompletedEventHandler GetRitaPluginPreferencesCompleted;

        /// <remarks/>
        public event GetRitaPluginPreferenceEnumsCompletedEventHandler GetRitaPluginPreferenceEnumsCompleted;

        /// <remarks/>
        public event GetAvailableCreditsCompletedEventHandler GetAvailableCreditsCompleted;

        /// <remarks/>
        [SoapDocumentMethod("", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("RegisterClientResponse", Namespace = "http://schemas.travel.example/2008/XMLSchema/TravelService.xsd")]
        public RegisterClientResponse RegisterClient([XmlElement("RegisterClientRequest", Namespace = "http://schemas.travel.example/2008/XMLSchema/TravelService.xsd")] RegisterClientRequest RegisterClientRequest) {
            object[] results = this.Invoke("RegisterClient", new object[] {
                        RegisterClientRequest});
            return ((RegisterClientResponse)(results[0]));
        }

        /// <remarks/>
        public void RegisterClientAsync(RegisterClientRequest RegisterClientRequest) {
            if ((this.RegisterClientOperationCompleted == null)) {
                this.RegisterClientOperationCompleted = new SendOrPostCallback(this.OnRegisterClientOperationCompleted);
            }
            this.InvokeAsync("RegisterClient", new object[] {
                        RegisterClientRequest}, this.RegisterClientOperationCompleted, null);
        }

        private void OnRegisterClientOperationCompleted(object arg) {
            if ((this.RegisterClientCompleted != null)) {
                InvokeCompletedEventArgs invokeArgs = ((InvokeCompletedEventArgs)(arg));
                this.RegisterClientCompleted(this, new RegisterClientCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [SoapDocumentMethod("", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("GetRitaPluginPreferencesResponse", Namespace = "http://schemas.travel.example/2008/XMLSchema/TravelService.xsd")]
        public DataServiceRitaPluginPreferencesResponse GetRitaPluginPreferences([XmlElement("GetRitaPluginPreferencesRequest", Namespace = "http://schemas.travel.example/2008/XMLSchema/TravelService.xsd")] DataServiceRitaPluginPreferencesRequest GetRitaPluginPreferencesRequest) {
            object[] results = this.Invoke("GetRitaPluginPreferences", new object[] {
                        GetRitaPluginPreferencesRequest});
            return ((DataServiceRitaPluginPreferencesResponse)(results[0]));
        }

        /// <remarks/>
        public void GetRitaPluginPreferencesAsync(DataServiceRitaPluginPreferencesRequest GetRitaPluginPreferencesRequest, object userState) {
            if ((this.GetRitaPluginPreferencesOperationCompleted == null)) {
                this.GetRitaPluginPreferencesOperationCompleted = new SendOrPostCallback(this.OnGetRitaPluginPreferencesOperationCompleted);
            }
            this.InvokeAsync("GetRitaPluginPreferences", new object[] {
                        GetRitaPluginPreferencesRequest}, this.GetRitaPluginPreferencesOperationCompleted, userState);
        }

        private void OnGetRitaPluginPreferencesOperationCompleted(object arg) {
            if ((this.GetRitaPluginPreferencesCompleted != null)) {
                InvokeCompletedEventArgs invokeArgs = ((InvokeCompletedEventArgs)(arg));
                this.GetRitaPluginPreferencesCompleted(this, new GetRitaPluginPreferencesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [SoapDocumentMethod("", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("GetRitaPluginPreferenceEnumsResponse", Namespace = "http://schemas.travel.example/2008/XMLSchema/TravelService.xsd")]
        public DataServiceRitaPluginPreferenceEnumsResponse GetRitaPluginPreferenceEnums([XmlElement("GetRitaPluginPreferenceEnumsRequest", Namespace = "http://schemas.travel.example/2008/XMLSchema/TravelService.xsd")] DataServiceRitaPluginPreferenceEnumsRequest GetRitaPluginPreferenceEnumsRequest) {
            object[] results = this.Invoke("GetRitaPluginPreferenceEnums", new object[] {
                        GetRitaPluginPreferenceEnumsRequest});
            return ((DataServiceRitaPluginPreferenceEnumsResponse)(results[0]));
        }

        /// <remarks/>
        public void GetRitaPluginPreferenceEnumsAsync(DataServiceRitaPluginPreferenceEnumsRequest GetRitaPluginPreferenceEnumsRequest) {
            if ((this.GetRitaPluginPreferenceEnumsOperationCompleted == null)) {
                this.GetRitaPluginPreferenceEnumsOperationCompleted = new SendOrPostCallback(this.OnGetRitaPluginPreferenceEnumsOperationCompleted);
            }
            this.InvokeAsync("GetRitaPluginPreferenceEnums", new object[] {
                        GetRitaPluginPreferenceEnumsRequest}, this.GetRitaPluginPreferenceEnumsOperationCompleted, null);
        }

        private void OnGetRitaPluginPreferenceEnumsOperationCompleted(object arg) {
            if ((this.GetRitaPluginPreferenceEnumsCompleted != null)) {
                InvokeCompletedEventArgs invokeArgs = ((InvokeCompletedEventArgs)(arg));
                this.GetRitaPluginPreferenceEnumsCompleted(this, new GetRitaPluginPreferenceEnumsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [SoapDocumentMethod("", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("GetAvailableCreditsResponse", Namespace = "http://schemas.travel.example/2008/XMLSchema/TravelService.xsd")]
        public AvailableCreditsResponse GetAvailableCredits([XmlElement("GetAvailableCreditsRequest", Namespace = "http://schemas.travel.example/2008/XMLSchema/TravelService.xsd")] AvailableCreditsRequest GetAvailableCreditsRequest) {
            object[] results = this.Invoke("GetAvailableCredits", new object[] {
                        GetAvailableCreditsRequest});
            return ((AvailableCreditsResponse)(results[0]));
        }

        /// <remarks/>
        public void GetAvailableCreditsAsync(AvailableCreditsRequest GetAvailableCreditsRequest, object userState) {
            if ((this.GetAvailableCreditsOperationCompleted == null)) {
                this.GetAvailableCreditsOperationCompleted = new SendOrPostCallback(this.OnGetAvailableCreditsOperationCompleted);
            }
            this.InvokeAsync("GetAvailableCredits", new object[] {
                        GetAvailableCreditsRequest}, this.GetAvailableCreditsOperationCompleted, userState);
        }

        private void OnGetAvailableCreditsOperationCompleted(object arg) {
            if ((this.GetAvailableCreditsCompleted != null)) {
                InvokeCompletedEventArgs invokeArgs = ((InvokeCompletedEventArgs)(arg));
                this.GetAvailableCreditsCompleted(this, new GetAvailableCreditsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [SoapDocumentMethod("", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("GetManagedTravelersResponse", Namespace = "http://schemas.travel.example/2008/XMLSchema/TravelService.xsd")]
        public ManagedTravelersResponse GetManagedTravelers([XmlElement("GetManagedTravelersRequest", Namespace = "http://schemas.travel.example/2008/XMLSchema/TravelService.xsd")] ManagedTravelersRequest GetManagedTravelersRequest) {
            object[] results = this.Invoke("GetManagedTravelers", new object[] {
                        GetManagedTravelersRequest});
            return ((ManagedTravelersResponse)(results[0]));
        }
    }

    /// <remarks/>
    [GeneratedCode("wsdl", "2.0.50727.1432")]
    public delegate void RegisterClientCompletedEventHandler(object sender, RegisterClientCompletedEventArgs e);

    /// <remarks/>
    [GeneratedCode("wsdl", "2.0.50727.1432")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    public partial class RegisterClientCompletedEventArgs : AsyncCompletedEventArgs {

        private object[] results;

        internal RegisterClientCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        /// <remarks/>
        public RegisterClientResponse Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((RegisterClientResponse)(this.results[0]));
            }
        }
    }

    /// <remarks/>
    [GeneratedCode("wsdl", "2.0.50727.1432")]
    public delegate void GetRitaPluginPreferencesCompletedEventHandler(object sender, GetRitaPluginPreferencesCompletedEventArgs e);

    /// <remarks/>
    [GeneratedCode("wsdl", "2.0.50727.1432")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    public partial class GetRitaPluginPreferencesCompletedEventArgs : AsyncCompletedEventArgs {

        private object[] results;

        internal GetRitaPluginPreferencesCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        /// <remarks/>
        public DataServiceRitaPluginPreferencesResponse Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((DataServiceRitaPluginPreferencesResponse)(this.results[0]));
            }
        }
    }

    /// <remarks/>
    [GeneratedCode("wsdl", "2.0.50727.1432")]
    public delegate void GetRitaPluginPreferenceEnumsCompletedEventHandler(object sender, GetRitaPluginPreferenceEnumsCompletedEventArgs e);

    /// <remarks/>
    [GeneratedCode("wsdl", "2.0.50727.1432")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    public partial class GetRitaPluginPreferenceEnumsCompletedEventArgs : AsyncCompletedEventArgs {

        private object[] results;

        internal GetRitaPluginPreferenceEnumsCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        /// <remarks/>
        public DataServiceRitaPluginPreferenceEnumsResponse Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((DataServiceRitaPluginPreferenceEnumsResponse)(this.results[0]));
            }
        }
    }

    /// <remarks/>
    [GeneratedCode("wsdl", "2.0.50727.1432")]
    public delegate void GetAvailableCreditsCompletedEventHandler(object sender, GetAvailableCreditsCompletedEventArgs e);

    /// <remarks/>
    [GeneratedCode("wsdl", "2.0.50727.1432")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    public partial class GetAvailableCreditsCompletedEventArgs : AsyncCompletedEventArgs {

        private object[] results;

        internal GetAvailableCreditsCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        /// <remarks/>
        public AvailableCreditsResponse Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((AvailableCreditsResponse)(this.results[0]));
            }
        }
    }
}
