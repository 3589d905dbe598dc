namespace Premium.PRService {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.Runtime.Serialization.DataContractAttribute(Name="NipResultType", Namespace="http://schemas.datacontract.org/2004/07/SyroRixImp")]
    public partial class NipResultType : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool BoolValueField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string StringNipField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string StringResultField;

        /// <remarks/>
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        /// <remarks/>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public bool BoolValue {
            get {
                return this.BoolValueField;
            }
            set {
                if ((this.BoolValueField.Equals(value) != true)) {
                    this.BoolValueField = value;
                    this.RaisePropertyChanged("BoolValue");
                }
            }
        }
        
        /// <remarks/>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string StringNip {
            get {
                return this.StringNipField;
            }
            set {
                if ((object.ReferenceEquals(this.StringNipField, value) != true)) {
                    this.StringNipField = value;
                    this.RaisePropertyChanged("StringNip");
                }
            }
        }
        
        /// <remarks/>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string StringResult {
            get {
                return this.StringResultField;
            }
            set {
                if ((object.ReferenceEquals(this.StringResultField, value) != true)) {
                    this.StringResultField = value;
                    this.RaisePropertyChanged("StringResult");
                }
            }
        }
        
        /// <remarks/>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        /// <remarks/>
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }


    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class CTGusServiceClient : System.ServiceModel.ClientBase<PRService.ICTGusService>, PRService.ICTGusService {
        
        /// <remarks/>
        public CTGusServiceClient() {
        }
        
        /// <remarks/>
        public CTGusServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        /// <remarks/>
        public CTGusServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        /// <remarks/>
        public CTGusServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        /// <remarks/>
        public CTGusServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        /// <remarks/>
        public bool IsCaptchaRequired() {
            return base.Channel.IsCaptchaRequired();
        }
        
        /// <remarks/>
        public System.Threading.Tasks.Task<bool> IsCaptchaRequiredAsync() {
            return base.Channel.IsCaptchaRequiredAsync();
        }
        
        /// <remarks/>
        public string GetCaptchaImageString() {
            return base.Channel.GetCaptchaImageString();
        }
        
        /// <remarks/>
        public System.Threading.Tasks.Task<string> GetCaptchaImageStringAsync() {
            return base.Channel.GetCaptchaImageStringAsync();
        }
        
        /// <remarks/>
        public bool ConfirmCaptcha(string captcha) {
            return base.Channel.ConfirmCaptcha(captcha);
        }
        
        /// <remarks/>
        public System.Threading.Tasks.Task<bool> ConfirmCaptchaAsync(string captcha) {
            return base.Channel.ConfirmCaptchaAsync(captcha);
        }
        
        /// <remarks/>
        public string DaneSzukaj(string id, SyroRix.Data.Enumerators.IdType idtype) {
            return base.Channel.DaneSzukaj(id, idtype);
        }
        
        /// <remarks/>
        public System.Threading.Tasks.Task<string> DaneSzukajAsync(string id, SyroRix.Data.Enumerators.IdType idtype) {
            return base.Channel.DaneSzukajAsync(id, idtype);
        }
        
        /// <remarks/>
        public string GetReport(string id, string raportname) {
            return base.Channel.GetReport(id, raportname);
        }
        
        /// <remarks/>
        public System.Threading.Tasks.Task<string> GetReportAsync(string id, string raportname) {
            return base.Channel.GetReportAsync(id, raportname);
        }
        
        /// <remarks/>
        public string Test() {
            return base.Channel.Test();
        }
        
        /// <remarks/>
        public System.Threading.Tasks.Task<string> TestAsync() {
            return base.Channel.TestAsync();
        }
        
        /// <remarks/>
        public string TestHello() {
            return base.Channel.TestHello();
        }
        
        /// <remarks/>
        public System.Threading.Tasks.Task<string> TestHelloAsync() {
            return base.Channel.TestHelloAsync();
        }
        
        /// <remarks/>
        public string TestHello2() {
            return base.Channel.TestHello2();
        }
        
        /// <remarks/>
        public System.Threading.Tasks.Task<string> TestHello2Async() {
            return base.Channel.TestHello2Async();
        }
        
        /// <remarks/>
        public Premium.PRService.NipResultType GetNipStatus(string nip) {
            return base.Channel.GetNipStatus(nip);
        }
        
        /// <remarks/>
        public System.Threading.Tasks.Task<Premium.PRService.NipResultType> GetNipStatusAsync(string nip) {
            return base.Channel.GetNipStatusAsync(nip);
        }
    }
}
