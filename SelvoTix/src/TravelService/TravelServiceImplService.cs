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
    [WebServiceBinding(Name = "TravelServiceImplServiceSoapBinding", Namespace = "http://schemas.travel.example/2008/XMLSchema/TravelService.xsd")]
    public partial class TravelServiceImplService : SoapHttpClientProtocol {

        private SendOrPostCallback CreateEventOperationCompleted;

        private SendOrPostCallback PriceEventOperationCompleted;

        private SendOrPostCallback ModifyEventOperationCompleted;

        private SendOrPostCallback QueryEventOperationCompleted;

        private SendOrPostCallback SynchronizeEventOperationCompleted;

        private SendOrPostCallback DeleteEventOperationCompleted;

        /// <remarks/>
        public TravelServiceImplService() {
            this.Url = global::SelvoTix.Properties.Settings.Default.SelvoTix_TravelService_TravelServiceImplService;
        }

        /// <remarks/>
        public event CreateEventCompletedEventHandler CreateEventCompleted;

        /// <remarks/>
        public event PriceEventCompletedEventHandler PriceEventCompleted;

        /// <remarks/>
        public event ModifyEventCompletedEventHandler ModifyEventCompleted;

        /// <remarks/>
        public event QueryEventCompletedEventHandler QueryEventCompleted;

        /// <remarks/>
        public event SynchronizeEventCompletedEventHandler SynchronizeEventCompleted;

        /// <remarks/>
        public event DeleteEventCompletedEventHandler DeleteEventCompleted;

        /// <remarks/>
        [SoapDocumentMethod("", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("CreateEventResponse", Namespace = "http://schemas.travel.example/2008/XMLSchema/TravelService.xsd")]
        public TravelServiceResponse CreateEvent([XmlElement("CreateEventRequest", Namespace = "http://schemas.travel.example/2008/XMLSchema/TravelService.xsd")] TravelServiceCreateEventRequest CreateEventRequest) {
            object[] results = this.Invoke("CreateEvent", new object[] {
                        CreateEventRequest});
            return ((TravelServiceResponse)(results[0]));
        }

        /// <remarks/>
        public void CreateEventAsync(TravelServiceCreateEventRequest CreateEventRequest, object userState) {
            if ((this.CreateEventOperationCompleted == null)) {
                this.CreateEventOperationCompleted = new SendOrPostCallback(this.OnCreateEventOperationCompleted);
            }
            this.InvokeAsync("CreateEvent", new object[] {
                        CreateEventRequest}, this.CreateEventOperationCompleted, userState);
        }

        private void OnCreateEventOperationCompleted(object arg) {
            if ((this.CreateEventCompleted != null)) {
                InvokeCompletedEventArgs invokeArgs = ((InvokeCompletedEventArgs)(arg));
                this.CreateEventCompleted(this, new CreateEventCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [SoapDocumentMethod("", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("PriceEventResponse", Namespace = "http://schemas.travel.example/2008/XMLSchema/TravelService.xsd")]
        public TravelServiceResponse PriceEvent([XmlElement("PriceEventRequest", Namespace = "http://schemas.travel.example/2008/XMLSchema/TravelService.xsd")] TravelServicePriceEventRequest PriceEventRequest) {
            object[] results = this.Invoke("PriceEvent", new object[] {
                        PriceEventRequest});
            return ((TravelServiceResponse)(results[0]));
        }

        /// <remarks/>
        public void PriceEventAsync(TravelServicePriceEventRequest PriceEventRequest, object userState) {
            if ((this.PriceEventOperationCompleted == null)) {
                this.PriceEventOperationCompleted = new SendOrPostCallback(this.OnPriceEventOperationCompleted);
            }
            this.InvokeAsync("PriceEvent", new object[] {
                        PriceEventRequest}, this.PriceEventOperationCompleted, userState);
        }

        private void OnPriceEventOperationCompleted(object arg) {
            if ((this.PriceEventCompleted != null)) {
                InvokeCompletedEventArgs invokeArgs = ((InvokeCompletedEventArgs)(arg));
                this.PriceEventCompleted(this, new PriceEventCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [SoapDocumentMethod("", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("ModifyEventResponse", Namespace = "http://schemas.travel.example/2008/XMLSchema/TravelService.xsd")]
        public TravelServiceResponse ModifyEvent([XmlElement("ModifyEventRequest", Namespace = "http://schemas.travel.example/2008/XMLSchema/TravelService.xsd")] TravelServiceModifyEventRequest ModifyEventRequest) {
            object[] results = this.Invoke("ModifyEvent", new object[] {
                        ModifyEventRequest});
            return ((TravelServiceResponse)(results[0]));
        }

        /// <remarks/>
        public void ModifyEventAsync(TravelServiceModifyEventRequest ModifyEventRequest, object userState) {
            if ((this.ModifyEventOperationCompleted == null)) {
                this.ModifyEventOperationCompleted = new SendOrPostCallback(this.OnModifyEventOperationCompleted);
            }
            this.InvokeAsync("ModifyEvent", new object[] {
                        ModifyEventRequest}, this.ModifyEventOperationCompleted, userState);
        }

        private void OnModifyEventOperationCompleted(object arg) {
            if ((this.ModifyEventCompleted != null)) {
                InvokeCompletedEventArgs invokeArgs = ((InvokeCompletedEventArgs)(arg));
                this.ModifyEventCompleted(this, new ModifyEventCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [SoapDocumentMethod("", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("QueryEventResponse", Namespace = "http://schemas.travel.example/2008/XMLSchema/TravelService.xsd")]
        public TravelServiceQueryEventResponse QueryEvent([XmlElement("QueryEventRequest", Namespace = "http://schemas.travel.example/2008/XMLSchema/TravelService.xsd")] TravelServiceQueryEventRequest QueryEventRequest) {
            object[] results = this.Invoke("QueryEvent", new object[] {
                        QueryEventRequest});
            return ((TravelServiceQueryEventResponse)(results[0]));
        }

        /// <remarks/>
        public void QueryEventAsync(TravelServiceQueryEventRequest QueryEventRequest, object userState) {
            if ((this.QueryEventOperationCompleted == null)) {
                this.QueryEventOperationCompleted = new SendOrPostCallback(this.OnQueryEventOperationCompleted);
            }
            this.InvokeAsync("QueryEvent", new object[] {
                        QueryEventRequest}, this.QueryEventOperationCompleted, userState);
        }

        private void OnQueryEventOperationCompleted(object arg) {
            if ((this.QueryEventCompleted != null)) {
                InvokeCompletedEventArgs invokeArgs = ((InvokeCompletedEventArgs)(arg));
                this.QueryEventCompleted(this, new QueryEventCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [SoapDocumentMethod("", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("SynchronizeEventResponse", Namespace = "http://schemas.travel.example/2008/XMLSchema/TravelService.xsd")]
        public TravelServiceSyncEventResponse SynchronizeEvent([XmlElement("SynchronizeEventRequest", Namespace = "http://schemas.travel.example/2008/XMLSchema/TravelService.xsd")] TravelServiceSyncEventRequest SynchronizeEventRequest) {
            object[] results = this.Invoke("SynchronizeEvent", new object[] {
                        SynchronizeEventRequest});
            return ((TravelServiceSyncEventResponse)(results[0]));
        }

        /// <remarks/>
        public void SynchronizeEventAsync(TravelServiceSyncEventRequest SynchronizeEventRequest, object userState) {
            if ((this.SynchronizeEventOperationCompleted == null)) {
                this.SynchronizeEventOperationCompleted = new SendOrPostCallback(this.OnSynchronizeEventOperationCompleted);
            }
            this.InvokeAsync("SynchronizeEvent", new object[] {
                        SynchronizeEventRequest}, this.SynchronizeEventOperationCompleted, userState);
        }

        private void OnSynchronizeEventOperationCompleted(object arg) {
            if ((this.SynchronizeEventCompleted != null)) {
                InvokeCompletedEventArgs invokeArgs = ((InvokeCompletedEventArgs)(arg));
                this.SynchronizeEventCompleted(this, new SynchronizeEventCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [SoapDocumentMethod("", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("ConfirmEventResponse", Namespace = "http://schemas.travel.example/2008/XMLSchema/TravelService.xsd")]
        public TravelServiceQueryEventResponse ConfirmEvent([XmlElement("ConfirmEventRequest", Namespace = "http://schemas.travel.example/2008/XMLSchema/TravelService.xsd")] TravelServiceConfirmEventRequest ConfirmEventRequest) {
            object[] results = this.Invoke("ConfirmEvent", new object[] {
                        ConfirmEventRequest});
            return ((TravelServiceQueryEventResponse)(results[0]));
        }

        /// <remarks/>
        [SoapDocumentMethod("", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("DeleteEventResponse", Namespace = "http://schemas.travel.example/2008/XMLSchema/TravelService.xsd")]
        public TravelServiceResponse DeleteEvent([XmlElement("DeleteEventRequest", Namespace = "http://schemas.travel.example/2008/XMLSchema/TravelService.xsd")] TravelServiceDeleteEventRequest DeleteEventRequest) {
            object[] results = this.Invoke("DeleteEvent", new object[] {
                        DeleteEventRequest});
            return ((TravelServiceResponse)(results[0]));
        }

        /// <remarks/>
        public void DeleteEventAsync(TravelServiceDeleteEventRequest DeleteEventRequest) {
            if ((this.DeleteEventOperationCompleted == null)) {
                this.DeleteEventOperationCompleted = new SendOrPostCallback(this.OnDeleteEventOperationCompleted);
            }
            this.InvokeAsync("DeleteEvent", new object[] {
                        DeleteEventRequest}, this.DeleteEventOperationCompleted, null);
        }

        private void OnDeleteEventOperationCompleted(object arg) {
            if ((this.DeleteEventCompleted != null)) {
                InvokeCompletedEventArgs invokeArgs = ((InvokeCompletedEventArgs)(arg));
                this.DeleteEventCompleted(this, new DeleteEventCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        public new void CancelAsync(object userState) {
            base.CancelAsync(userState);
        }
    }

    /// <remarks/>
    [GeneratedCode("wsdl", "2.0.50727.1432")]
    public delegate void CreateEventCompletedEventHandler(object sender, CreateEventCompletedEventArgs e);

    /// <remarks/>
    [GeneratedCode("wsdl", "2.0.50727.1432")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    public partial class CreateEventCompletedEventArgs : AsyncCompletedEventArgs {

        private object[] results;

        internal CreateEventCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        /// <remarks/>
        public TravelServiceResponse Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((TravelServiceResponse)(this.results[0]));
            }
        }
    }

    /// <remarks/>
    [GeneratedCode("wsdl", "2.0.50727.1432")]
    public delegate void PriceEventCompletedEventHandler(object sender, PriceEventCompletedEventArgs e);

    /// <remarks/>
    [GeneratedCode("wsdl", "2.0.50727.1432")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    public partial class PriceEventCompletedEventArgs : AsyncCompletedEventArgs {

        private object[] results;

        internal PriceEventCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        /// <remarks/>
        public TravelServiceResponse Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((TravelServiceResponse)(this.results[0]));
            }
        }
    }

    /// <remarks/>
    [GeneratedCode("wsdl", "2.0.50727.1432")]
    public delegate void ModifyEventCompletedEventHandler(object sender, ModifyEventCompletedEventArgs e);

    /// <remarks/>
    [GeneratedCode("wsdl", "2.0.50727.1432")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    public partial class ModifyEventCompletedEventArgs : AsyncCompletedEventArgs {

        private object[] results;

        internal ModifyEventCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        /// <remarks/>
        public TravelServiceResponse Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((TravelServiceResponse)(this.results[0]));
            }
        }
    }

    /// <remarks/>
    [GeneratedCode("wsdl", "2.0.50727.1432")]
    public delegate void QueryEventCompletedEventHandler(object sender, QueryEventCompletedEventArgs e);

    /// <remarks/>
    [GeneratedCode("wsdl", "2.0.50727.1432")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    public partial class QueryEventCompletedEventArgs : AsyncCompletedEventArgs {

        private object[] results;

        internal QueryEventCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        /// <remarks/>
        public TravelServiceQueryEventResponse Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((TravelServiceQueryEventResponse)(this.results[0]));
            }
        }
    }

    /// <remarks/>
    [GeneratedCode("wsdl", "2.0.50727.1432")]
    public delegate void SynchronizeEventCompletedEventHandler(object sender, SynchronizeEventCompletedEventArgs e);

    /// <remarks/>
    [GeneratedCode("wsdl", "2.0.50727.1432")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    public partial class SynchronizeEventCompletedEventArgs : AsyncCompletedEventArgs {

        private object[] results;

        internal SynchronizeEventCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        /// <remarks/>
        public TravelServiceSyncEventResponse Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((TravelServiceSyncEventResponse)(this.results[0]));
            }
        }
    }

    /// <remarks/>
    [GeneratedCode("wsdl", "2.0.50727.1432")]
    public delegate void DeleteEventCompletedEventHandler(object sender, DeleteEventCompletedEventArgs e);

    /// <remarks/>
    [GeneratedCode("wsdl", "2.0.50727.1432")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    public partial class DeleteEventCompletedEventArgs : AsyncCompletedEventArgs {

        private object[] results;

        internal DeleteEventCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        /// <remarks/>
        public TravelServiceResponse Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((TravelServiceResponse)(this.results[0]));
            }
        }
    }
}
