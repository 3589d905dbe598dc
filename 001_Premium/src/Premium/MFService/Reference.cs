namespace Premium.MFService {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3056.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.mf.gov.pl/uslugiBiznesowe/uslugiDomenowe/AP/WeryfikacjaVAT/2018/03/01")]
    public partial class TWynikWeryfikacjiVAT : object, System.ComponentModel.INotifyPropertyChanged {
        private TKodWeryfikacjiVAT kodField;

        private string komunikatField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public TKodWeryfikacjiVAT Kod {
            get {
                return this.kodField;
            }
            set {
                this.kodField = value;
                this.RaisePropertyChanged(nameof(Kod));
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string Komunikat {
            get {
                return this.komunikatField;
            }
            set {
                this.komunikatField = value;
                this.RaisePropertyChanged(nameof(Komunikat));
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
    public partial class WeryfikacjaVATClient : System.ServiceModel.ClientBase<WeryfikacjaVAT>, WeryfikacjaVAT {
        
        /// <remarks/>
        public WeryfikacjaVATClient() {
        }
        
        /// <remarks/>
        public WeryfikacjaVATClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        /// <remarks/>
        public WeryfikacjaVATClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        /// <remarks/>
        public WeryfikacjaVATClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        /// <remarks/>
        public WeryfikacjaVATClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        SprawdzNIPOdpowiedz WeryfikacjaVAT.SprawdzNIP(SprawdzNIPZapytanie request) {
            return base.Channel.SprawdzNIP(request);
        }
        
        public TWynikWeryfikacjiVAT SprawdzNIP(string NIP) {
            SprawdzNIPZapytanie inValue = new SprawdzNIPZapytanie();
            inValue.NIP = NIP;
            SprawdzNIPOdpowiedz retVal = ((WeryfikacjaVAT)(this)).SprawdzNIP(inValue);
            return retVal.WynikOperacji;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<SprawdzNIPOdpowiedz> WeryfikacjaVAT.SprawdzNIPAsync(SprawdzNIPZapytanie request) {
            return base.Channel.SprawdzNIPAsync(request);
        }
        
        public System.Threading.Tasks.Task<SprawdzNIPOdpowiedz> SprawdzNIPAsync(string NIP) {
            SprawdzNIPZapytanie inValue = new SprawdzNIPZapytanie();
            inValue.NIP = NIP;
            return ((WeryfikacjaVAT)(this)).SprawdzNIPAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        SprawdzNIPNaDzienOdpowiedz WeryfikacjaVAT.SprawdzNIPNaDzien(SprawdzNIPNaDzienZapytanie request) {
            return base.Channel.SprawdzNIPNaDzien(request);
        }
        
        public TWynikWeryfikacjiVAT SprawdzNIPNaDzien(string NIP, System.DateTime Data) {
            SprawdzNIPNaDzienZapytanie inValue = new SprawdzNIPNaDzienZapytanie();
            inValue.NIP = NIP;
            inValue.Data = Data;
            SprawdzNIPNaDzienOdpowiedz retVal = ((WeryfikacjaVAT)(this)).SprawdzNIPNaDzien(inValue);
            return retVal.WynikOperacji;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<SprawdzNIPNaDzienOdpowiedz> WeryfikacjaVAT.SprawdzNIPNaDzienAsync(SprawdzNIPNaDzienZapytanie request) {
            return base.Channel.SprawdzNIPNaDzienAsync(request);
        }
        
        public System.Threading.Tasks.Task<SprawdzNIPNaDzienOdpowiedz> SprawdzNIPNaDzienAsync(string NIP, System.DateTime Data) {
            SprawdzNIPNaDzienZapytanie inValue = new SprawdzNIPNaDzienZapytanie();
            inValue.NIP = NIP;
            inValue.Data = Data;
            return ((WeryfikacjaVAT)(this)).SprawdzNIPNaDzienAsync(inValue);
        }
    }
}
