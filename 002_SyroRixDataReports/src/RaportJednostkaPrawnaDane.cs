namespace SyroRix.Data.Reports
{
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34234")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public partial class RaportJednostkaPrawnaDane {
        
        private string praw_regon14Field;
        
        private string praw_nipField;
        
        private string praw_numerWrejestrzeEwidencjiField;
        
        private string praw_nazwaField;
        
        private string praw_nazwaSkroconaField;
        
        private string praw_adSiedzKraj_SymbolField;
        
        private string praw_adSiedzWojewodztwo_SymbolField;
        
        private string praw_adSiedzPowiat_SymbolField;
        
        private string praw_adSiedzGmina_SymbolField;
        
        private string praw_adSiedzKodPocztowyField;
        
        private string praw_adSiedzMiejscowoscPoczty_SymbolField;
        
        private string praw_adSiedzMiejscowosc_SymbolField;
        
        private string praw_adSiedzUlica_SymbolField;
        
        private string praw_adSiedzNumerNieruchomosciField;
        
        private string praw_adSiedzNumerLokaluField;
        
        private string praw_adSiedzNietypoweMiejsceLokalizacjiField;
        
        private string praw_adSiedzKraj_NazwaField;
        
        private string praw_adSiedzWojewodztwo_NazwaField;
        
        private string praw_adSiedzPowiat_NazwaField;
        
        private string praw_adSiedzGmina_NazwaField;
        
        private string praw_adSiedzMiejscowoscPoczty_NazwaField;
        
        private string praw_adSiedzMiejscowosc_NazwaField;
        
        private string praw_adSiedzUlica_NazwaField;
        
        private string praw_numerTelefonuField;
        
        private string praw_numerWewnetrznyTelefonuField;
        
        private string praw_numerFaksuField;
        
        private string praw_adresEmailField;
        
        private string praw_adresStronyinternetowejField;
        
        private string praw_adresEmail2Field;
        
        private string praw_dataPowstaniaField;
        
        private string praw_dataRozpoczeciaDzialalnosciField;
        
        private string praw_dataWpisuDoREGONField;
        
        private string praw_dataZawieszeniaDzialalnosciField;
        
        private string praw_dataWznowieniaDzialalnosciField;
        
        private string praw_dataZaistnieniaZmianyField;
        
        private string praw_dataZakonczeniaDzialalnosciField;
        
        private string praw_dataSkresleniazRegonField;
        
        private string praw_podstawowaFormaPrawna_SymbolField;
        
        private string praw_szczegolnaFormaPrawna_SymbolField;
        
        private string praw_formaFinansowania_SymbolField;
        
        private string praw_formaWlasnosci_SymbolField;
        
        private string praw_organZalozycielski_SymbolField;
        
        private string praw_organRejestrowy_SymbolField;
        
        private string praw_rodzajRejestruEwidencji_SymbolField;
        
        private string praw_podstawowaFormaPrawna_NazwaField;
        
        private string praw_szczegolnaFormaPrawna_NazwaField;
        
        private string praw_formaFinansowania_NazwaField;
        
        private string praw_formaWlasnosci_NazwaField;
        
        private string praw_organZalozycielski_NazwaField;
        
        private string praw_organRejestrowy_NazwaField;
        
        private string praw_rodzajRejestruEwidencji_NazwaField;
        
        private string praw_jednostekLokalnychField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string praw_regon14 {
            get {
                return this.praw_regon14Field;
            }
            set {
                this.praw_regon14Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string praw_nip {
            get {
                return this.praw_nipField;
            }
            set {
                this.praw_nipField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string praw_numerWrejestrzeEwidencji {
            get {
                return this.praw_numerWrejestrzeEwidencjiField;
            }
            set {
                this.praw_numerWrejestrzeEwidencjiField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string praw_nazwa {
            get {
                return this.praw_nazwaField;
            }
            set {
                this.praw_nazwaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string praw_nazwaSkrocona {
            get {
                return this.praw_nazwaSkroconaField;
            }
            set {
                this.praw_nazwaSkroconaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string praw_adSiedzKraj_Symbol {
            get {
                return this.praw_adSiedzKraj_SymbolField;
            }
            set {
                this.praw_adSiedzKraj_SymbolField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string praw_adSiedzWojewodztwo_Symbol {
            get {
                return this.praw_adSiedzWojewodztwo_SymbolField;
            }
            set {
                this.praw_adSiedzWojewodztwo_SymbolField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string praw_adSiedzPowiat_Symbol {
            get {
                return this.praw_adSiedzPowiat_SymbolField;
            }
            set {
                this.praw_adSiedzPowiat_SymbolField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string praw_adSiedzGmina_Symbol {
            get {
                return this.praw_adSiedzGmina_SymbolField;
            }
            set {
                this.praw_adSiedzGmina_SymbolField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string praw_adSiedzKodPocztowy {
            get {
                return this.praw_adSiedzKodPocztowyField;
            }
            set {
                this.praw_adSiedzKodPocztowyField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string praw_adSiedzMiejscowoscPoczty_Symbol {
            get {
                return this.praw_adSiedzMiejscowoscPoczty_SymbolField;
            }
            set {
                this.praw_adSiedzMiejscowoscPoczty_SymbolField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string praw_adSiedzMiejscowosc_Symbol {
            get {
                return this.praw_adSiedzMiejscowosc_SymbolField;
            }
            set {
                this.praw_adSiedzMiejscowosc_SymbolField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string praw_adSiedzUlica_Symbol {
            get {
                return this.praw_adSiedzUlica_SymbolField;
            }
            set {
                this.praw_adSiedzUlica_SymbolField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string praw_adSiedzNumerNieruchomosci {
            get {
                return this.praw_adSiedzNumerNieruchomosciField;
            }
            set {
                this.praw_adSiedzNumerNieruchomosciField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string praw_adSiedzNumerLokalu {
            get {
                return this.praw_adSiedzNumerLokaluField;
            }
            set {
                this.praw_adSiedzNumerLokaluField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string praw_adSiedzNietypoweMiejsceLokalizacji {
            get {
                return this.praw_adSiedzNietypoweMiejsceLokalizacjiField;
            }
            set {
                this.praw_adSiedzNietypoweMiejsceLokalizacjiField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string praw_adSiedzKraj_Nazwa {
            get {
                return this.praw_adSiedzKraj_NazwaField;
            }
            set {
                this.praw_adSiedzKraj_NazwaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string praw_adSiedzWojewodztwo_Nazwa {
            get {
                return this.praw_adSiedzWojewodztwo_NazwaField;
            }
            set {
                this.praw_adSiedzWojewodztwo_NazwaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string praw_adSiedzPowiat_Nazwa {
            get {
                return this.praw_adSiedzPowiat_NazwaField;
            }
            set {
                this.praw_adSiedzPowiat_NazwaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string praw_adSiedzGmina_Nazwa {
            get {
                return this.praw_adSiedzGmina_NazwaField;
            }
            set {
                this.praw_adSiedzGmina_NazwaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string praw_adSiedzMiejscowoscPoczty_Nazwa {
            get {
                return this.praw_adSiedzMiejscowoscPoczty_NazwaField;
            }
            set {
                this.praw_adSiedzMiejscowoscPoczty_NazwaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string praw_adSiedzMiejscowosc_Nazwa {
            get {
                return this.praw_adSiedzMiejscowosc_NazwaField;
            }
            set {
                this.praw_adSiedzMiejscowosc_NazwaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string praw_adSiedzUlica_Nazwa {
            get {
                return this.praw_adSiedzUlica_NazwaField;
            }
            set {
                this.praw_adSiedzUlica_NazwaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string praw_numerTelefonu {
            get {
                return this.praw_numerTelefonuField;
            }
            set {
                this.praw_numerTelefonuField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string praw_numerWewnetrznyTelefonu {
            get {
                return this.praw_numerWewnetrznyTelefonuField;
            }
            set {
                this.praw_numerWewnetrznyTelefonuField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string praw_numerFaksu {
            get {
                return this.praw_numerFaksuField;
            }
            set {
                this.praw_numerFaksuField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string praw_adresEmail {
            get {
                return this.praw_adresEmailField;
            }
            set {
                this.praw_adresEmailField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string praw_adresStronyinternetowej {
            get {
                return this.praw_adresStronyinternetowejField;
            }
            set {
                this.praw_adresStronyinternetowejField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string praw_adresEmail2 {
            get {
                return this.praw_adresEmail2Field;
            }
            set {
                this.praw_adresEmail2Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string praw_dataPowstania {
            get {
                return this.praw_dataPowstaniaField;
            }
            set {
                this.praw_dataPowstaniaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string praw_dataRozpoczeciaDzialalnosci {
            get {
                return this.praw_dataRozpoczeciaDzialalnosciField;
            }
            set {
                this.praw_dataRozpoczeciaDzialalnosciField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string praw_dataWpisuDoREGON {
            get {
                return this.praw_dataWpisuDoREGONField;
            }
            set {
                this.praw_dataWpisuDoREGONField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string praw_dataZawieszeniaDzialalnosci {
            get {
                return this.praw_dataZawieszeniaDzialalnosciField;
            }
            set {
                this.praw_dataZawieszeniaDzialalnosciField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string praw_dataWznowieniaDzialalnosci {
            get {
                return this.praw_dataWznowieniaDzialalnosciField;
            }
            set {
                this.praw_dataWznowieniaDzialalnosciField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string praw_dataZaistnieniaZmiany {
            get {
                return this.praw_dataZaistnieniaZmianyField;
            }
            set {
                this.praw_dataZaistnieniaZmianyField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string praw_dataZakonczeniaDzialalnosci {
            get {
                return this.praw_dataZakonczeniaDzialalnosciField;
            }
            set {
                this.praw_dataZakonczeniaDzialalnosciField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string praw_dataSkresleniazRegon {
            get {
                return this.praw_dataSkresleniazRegonField;
            }
            set {
                this.praw_dataSkresleniazRegonField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string praw_podstawowaFormaPrawna_Symbol {
            get {
                return this.praw_podstawowaFormaPrawna_SymbolField;
            }
            set {
                this.praw_podstawowaFormaPrawna_SymbolField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string praw_szczegolnaFormaPrawna_Symbol {
            get {
                return this.praw_szczegolnaFormaPrawna_SymbolField;
            }
            set {
                this.praw_szczegolnaFormaPrawna_SymbolField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string praw_formaFinansowania_Symbol {
            get {
                return this.praw_formaFinansowania_SymbolField;
            }
            set {
                this.praw_formaFinansowania_SymbolField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string praw_formaWlasnosci_Symbol {
            get {
                return this.praw_formaWlasnosci_SymbolField;
            }
            set {
                this.praw_formaWlasnosci_SymbolField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string praw_organZalozycielski_Symbol {
            get {
                return this.praw_organZalozycielski_SymbolField;
            }
            set {
                this.praw_organZalozycielski_SymbolField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string praw_organRejestrowy_Symbol {
            get {
                return this.praw_organRejestrowy_SymbolField;
            }
            set {
                this.praw_organRejestrowy_SymbolField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string praw_rodzajRejestruEwidencji_Symbol {
            get {
                return this.praw_rodzajRejestruEwidencji_SymbolField;
            }
            set {
                this.praw_rodzajRejestruEwidencji_SymbolField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string praw_podstawowaFormaPrawna_Nazwa {
            get {
                return this.praw_podstawowaFormaPrawna_NazwaField;
            }
            set {
                this.praw_podstawowaFormaPrawna_NazwaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string praw_szczegolnaFormaPrawna_Nazwa {
            get {
                return this.praw_szczegolnaFormaPrawna_NazwaField;
            }
            set {
                this.praw_szczegolnaFormaPrawna_NazwaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string praw_formaFinansowania_Nazwa {
            get {
                return this.praw_formaFinansowania_NazwaField;
            }
            set {
                this.praw_formaFinansowania_NazwaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string praw_formaWlasnosci_Nazwa {
            get {
                return this.praw_formaWlasnosci_NazwaField;
            }
            set {
                this.praw_formaWlasnosci_NazwaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string praw_organZalozycielski_Nazwa {
            get {
                return this.praw_organZalozycielski_NazwaField;
            }
            set {
                this.praw_organZalozycielski_NazwaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string praw_organRejestrowy_Nazwa {
            get {
                return this.praw_organRejestrowy_NazwaField;
            }
            set {
                this.praw_organRejestrowy_NazwaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string praw_rodzajRejestruEwidencji_Nazwa {
            get {
                return this.praw_rodzajRejestruEwidencji_NazwaField;
            }
            set {
                this.praw_rodzajRejestruEwidencji_NazwaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="integer")]
        public string praw_jednostekLokalnych {
            get {
                return this.praw_jednostekLokalnychField;
            }
            set {
                this.praw_jednostekLokalnychField = value;
            }
        }
    }
}
