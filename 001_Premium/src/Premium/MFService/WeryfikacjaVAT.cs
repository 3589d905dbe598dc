namespace Premium.MFService {
    // Service contract and message contracts of the MF "WeryfikacjaVAT" service reference
    // (the half that Reference.cs and TKodWeryfikacjiVAT.cs lack).
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://www.mf.gov.pl/uslugiBiznesowe/uslugiDomenowe/AP/WeryfikacjaVAT/2018/03/01", ConfigurationName="MFService.WeryfikacjaVAT")]
    public interface WeryfikacjaVAT {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.mf.gov.pl/uslugiBiznesowe/uslugiDomenowe/AP/WeryfikacjaVAT/2018/03/01/WeryfikacjaVAT/SprawdzNIP", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        SprawdzNIPOdpowiedz SprawdzNIP(SprawdzNIPZapytanie request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.mf.gov.pl/uslugiBiznesowe/uslugiDomenowe/AP/WeryfikacjaVAT/2018/03/01/WeryfikacjaVAT/SprawdzNIP", ReplyAction="*")]
        System.Threading.Tasks.Task<SprawdzNIPOdpowiedz> SprawdzNIPAsync(SprawdzNIPZapytanie request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.mf.gov.pl/uslugiBiznesowe/uslugiDomenowe/AP/WeryfikacjaVAT/2018/03/01/WeryfikacjaVAT/SprawdzNIPNaDzien", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        SprawdzNIPNaDzienOdpowiedz SprawdzNIPNaDzien(SprawdzNIPNaDzienZapytanie request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.mf.gov.pl/uslugiBiznesowe/uslugiDomenowe/AP/WeryfikacjaVAT/2018/03/01/WeryfikacjaVAT/SprawdzNIPNaDzien", ReplyAction="*")]
        System.Threading.Tasks.Task<SprawdzNIPNaDzienOdpowiedz> SprawdzNIPNaDzienAsync(SprawdzNIPNaDzienZapytanie request);
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class SprawdzNIPZapytanie {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.mf.gov.pl/uslugiBiznesowe/uslugiDomenowe/AP/WeryfikacjaVAT/2018/03/01", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.mf.gov.pl/uslugiBiznesowe/uslugiDomenowe/AP/WeryfikacjaVAT/2018/03/01")]
        public string NIP;
        
        public SprawdzNIPZapytanie() {
        }
        
        public SprawdzNIPZapytanie(string NIP) {
            this.NIP = NIP;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class SprawdzNIPOdpowiedz {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.mf.gov.pl/uslugiBiznesowe/uslugiDomenowe/AP/WeryfikacjaVAT/2018/03/01", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.mf.gov.pl/uslugiBiznesowe/uslugiDomenowe/AP/WeryfikacjaVAT/2018/03/01")]
        public TWynikWeryfikacjiVAT WynikOperacji;
        
        public SprawdzNIPOdpowiedz() {
        }
        
        public SprawdzNIPOdpowiedz(TWynikWeryfikacjiVAT WynikOperacji) {
            this.WynikOperacji = WynikOperacji;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="SprawdzNIPNaDzienZapytanie", WrapperNamespace="http://www.mf.gov.pl/uslugiBiznesowe/uslugiDomenowe/AP/WeryfikacjaVAT/2018/03/01", IsWrapped=true)]
    public partial class SprawdzNIPNaDzienZapytanie {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.mf.gov.pl/uslugiBiznesowe/uslugiDomenowe/AP/WeryfikacjaVAT/2018/03/01", Order=0)]
        public string NIP;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.mf.gov.pl/uslugiBiznesowe/uslugiDomenowe/AP/WeryfikacjaVAT/2018/03/01", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime Data;
        
        public SprawdzNIPNaDzienZapytanie() {
        }
        
        public SprawdzNIPNaDzienZapytanie(string NIP, System.DateTime Data) {
            this.NIP = NIP;
            this.Data = Data;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class SprawdzNIPNaDzienOdpowiedz {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.mf.gov.pl/uslugiBiznesowe/uslugiDomenowe/AP/WeryfikacjaVAT/2018/03/01", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.mf.gov.pl/uslugiBiznesowe/uslugiDomenowe/AP/WeryfikacjaVAT/2018/03/01")]
        public TWynikWeryfikacjiVAT WynikOperacji;
        
        public SprawdzNIPNaDzienOdpowiedz() {
        }
        
        public SprawdzNIPNaDzienOdpowiedz(TWynikWeryfikacjiVAT WynikOperacji) {
            this.WynikOperacji = WynikOperacji;
        }
    }
}
