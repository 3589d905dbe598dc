namespace SyroRix.Data.Reports
{
    using System.Xml.Serialization;
    
    
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34234")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class RaportDzialanoscFizycznaPozostalaDane
    {
        private string fiz_regon9Field;

        private string fiz_nazwaField;

        private string fiz_nazwaSkroconaField;

        private string fiz_adSiedzKraj_SymbolField;

        private string fiz_adSiedzWojewodztwo_SymbolField;

        private string fiz_adSiedzPowiat_SymbolField;

        private string fiz_adSiedzGmina_SymbolField;

        private string fiz_adSiedzKodPocztowyField;

        private string fiz_adSiedzMiejscowoscPoczty_SymbolField;

        private string fiz_adSiedzMiejscowosc_SymbolField;

        private string fiz_adSiedzUlica_SymbolField;

        private string fiz_adSiedzNumerNieruchomosciField;

        private string fiz_adSiedzNumerLokaluField;

        private string fiz_adSiedzNietypoweMiejsceLokalizacjiField;

        private string fiz_adSiedzKraj_NazwaField;

        private string fiz_adSiedzWojewodztwo_NazwaField;

        private string fiz_adSiedzPowiat_NazwaField;

        private string fiz_adSiedzGmina_NazwaField;

        private string fiz_adSiedzMiejscowoscPoczty_NazwaField;

        private string fiz_adSiedzMiejscowosc_NazwaField;

        private string fiz_adSiedzUlica_NazwaField;

        private string fiz_numerTelefonuField;

        private string fiz_numerWewnetrznyTelefonuField;

        private string fiz_numerFaksuField;

        private string fiz_adresEmailField;

        private string fiz_adresStronyinternetowejField;

        private string fiz_adresEmail2Field;

        private string fiz_dataPowstaniaField;

        private string fiz_dataRozpoczeciaDzialalnosciField;

        private string fiz_dataWpisuDoREGONDzialalnosciField;

        private string fiz_dataZawieszeniaDzialalnosciField;

        private string fiz_dataWznowieniaDzialalnosciField;

        private string fiz_dataZaistnieniaZmianyDzialalnosciField;

        private string fiz_dataZakonczeniaDzialalnosciField;

        private string fiz_dataSkresleniazRegonDzialalnosciField;

        private string fizP_dataWpisuDoRejestruEwidencjiField;

        private string fizP_numerwRejestrzeEwidencjiField;

        private string fizP_OrganRejestrowy_SymbolField;

        private string fizP_OrganRejestrowy_NazwaField;

        private string fizP_RodzajRejestru_SymbolField;

        private string fizP_RodzajRejestru_NazwaField;

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string fiz_regon9
        {
            get
            {
                return this.fiz_regon9Field;
            }
            set
            {
                this.fiz_regon9Field = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string fiz_nazwa
        {
            get
            {
                return this.fiz_nazwaField;
            }
            set
            {
                this.fiz_nazwaField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string fiz_nazwaSkrocona
        {
            get
            {
                return this.fiz_nazwaSkroconaField;
            }
            set
            {
                this.fiz_nazwaSkroconaField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string fiz_adSiedzKraj_Symbol
        {
            get
            {
                return this.fiz_adSiedzKraj_SymbolField;
            }
            set
            {
                this.fiz_adSiedzKraj_SymbolField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string fiz_adSiedzWojewodztwo_Symbol
        {
            get
            {
                return this.fiz_adSiedzWojewodztwo_SymbolField;
            }
            set
            {
                this.fiz_adSiedzWojewodztwo_SymbolField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string fiz_adSiedzPowiat_Symbol
        {
            get
            {
                return this.fiz_adSiedzPowiat_SymbolField;
            }
            set
            {
                this.fiz_adSiedzPowiat_SymbolField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string fiz_adSiedzGmina_Symbol
        {
            get
            {
                return this.fiz_adSiedzGmina_SymbolField;
            }
            set
            {
                this.fiz_adSiedzGmina_SymbolField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string fiz_adSiedzKodPocztowy
        {
            get
            {
                return this.fiz_adSiedzKodPocztowyField;
            }
            set
            {
                this.fiz_adSiedzKodPocztowyField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string fiz_adSiedzMiejscowoscPoczty_Symbol
        {
            get
            {
                return this.fiz_adSiedzMiejscowoscPoczty_SymbolField;
            }
            set
            {
                this.fiz_adSiedzMiejscowoscPoczty_SymbolField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string fiz_adSiedzMiejscowosc_Symbol
        {
            get
            {
                return this.fiz_adSiedzMiejscowosc_SymbolField;
            }
            set
            {
                this.fiz_adSiedzMiejscowosc_SymbolField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string fiz_adSiedzUlica_Symbol
        {
            get
            {
                return this.fiz_adSiedzUlica_SymbolField;
            }
            set
            {
                this.fiz_adSiedzUlica_SymbolField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string fiz_adSiedzNumerNieruchomosci
        {
            get
            {
                return this.fiz_adSiedzNumerNieruchomosciField;
            }
            set
            {
                this.fiz_adSiedzNumerNieruchomosciField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string fiz_adSiedzNumerLokalu
        {
            get
            {
                return this.fiz_adSiedzNumerLokaluField;
            }
            set
            {
                this.fiz_adSiedzNumerLokaluField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string fiz_adSiedzNietypoweMiejsceLokalizacji
        {
            get
            {
                return this.fiz_adSiedzNietypoweMiejsceLokalizacjiField;
            }
            set
            {
                this.fiz_adSiedzNietypoweMiejsceLokalizacjiField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string fiz_adSiedzKraj_Nazwa
        {
            get
            {
                return this.fiz_adSiedzKraj_NazwaField;
            }
            set
            {
                this.fiz_adSiedzKraj_NazwaField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string fiz_adSiedzWojewodztwo_Nazwa
        {
            get
            {
                return this.fiz_adSiedzWojewodztwo_NazwaField;
            }
            set
            {
                this.fiz_adSiedzWojewodztwo_NazwaField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string fiz_adSiedzPowiat_Nazwa
        {
            get
            {
                return this.fiz_adSiedzPowiat_NazwaField;
            }
            set
            {
                this.fiz_adSiedzPowiat_NazwaField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string fiz_adSiedzGmina_Nazwa
        {
            get
            {
                return this.fiz_adSiedzGmina_NazwaField;
            }
            set
            {
                this.fiz_adSiedzGmina_NazwaField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string fiz_adSiedzMiejscowoscPoczty_Nazwa
        {
            get
            {
                return this.fiz_adSiedzMiejscowoscPoczty_NazwaField;
            }
            set
            {
                this.fiz_adSiedzMiejscowoscPoczty_NazwaField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string fiz_adSiedzMiejscowosc_Nazwa
        {
            get
            {
                return this.fiz_adSiedzMiejscowosc_NazwaField;
            }
            set
            {
                this.fiz_adSiedzMiejscowosc_NazwaField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string fiz_adSiedzUlica_Nazwa
        {
            get
            {
                return this.fiz_adSiedzUlica_NazwaField;
            }
            set
            {
                this.fiz_adSiedzUlica_NazwaField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string fiz_numerTelefonu
        {
            get
            {
                return this.fiz_numerTelefonuField;
            }
            set
            {
                this.fiz_numerTelefonuField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string fiz_numerWewnetrznyTelefonu
        {
            get
            {
                return this.fiz_numerWewnetrznyTelefonuField;
            }
            set
            {
                this.fiz_numerWewnetrznyTelefonuField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string fiz_numerFaksu
        {
            get
            {
                return this.fiz_numerFaksuField;
            }
            set
            {
                this.fiz_numerFaksuField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string fiz_adresEmail
        {
            get
            {
                return this.fiz_adresEmailField;
            }
            set
            {
                this.fiz_adresEmailField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string fiz_adresStronyinternetowej
        {
            get
            {
                return this.fiz_adresStronyinternetowejField;
            }
            set
            {
                this.fiz_adresStronyinternetowejField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string fiz_adresEmail2
        {
            get
            {
                return this.fiz_adresEmail2Field;
            }
            set
            {
                this.fiz_adresEmail2Field = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string fiz_dataPowstania
        {
            get
            {
                return this.fiz_dataPowstaniaField;
            }
            set
            {
                this.fiz_dataPowstaniaField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string fiz_dataRozpoczeciaDzialalnosci
        {
            get
            {
                return this.fiz_dataRozpoczeciaDzialalnosciField;
            }
            set
            {
                this.fiz_dataRozpoczeciaDzialalnosciField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string fiz_dataWpisuDoREGONDzialalnosci
        {
            get
            {
                return this.fiz_dataWpisuDoREGONDzialalnosciField;
            }
            set
            {
                this.fiz_dataWpisuDoREGONDzialalnosciField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string fiz_dataZawieszeniaDzialalnosci
        {
            get
            {
                return this.fiz_dataZawieszeniaDzialalnosciField;
            }
            set
            {
                this.fiz_dataZawieszeniaDzialalnosciField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string fiz_dataWznowieniaDzialalnosci
        {
            get
            {
                return this.fiz_dataWznowieniaDzialalnosciField;
            }
            set
            {
                this.fiz_dataWznowieniaDzialalnosciField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string fiz_dataZaistnieniaZmianyDzialalnosci
        {
            get
            {
                return this.fiz_dataZaistnieniaZmianyDzialalnosciField;
            }
            set
            {
                this.fiz_dataZaistnieniaZmianyDzialalnosciField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string fiz_dataZakonczeniaDzialalnosci
        {
            get
            {
                return this.fiz_dataZakonczeniaDzialalnosciField;
            }
            set
            {
                this.fiz_dataZakonczeniaDzialalnosciField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string fiz_dataSkresleniazRegonDzialalnosci
        {
            get
            {
                return this.fiz_dataSkresleniazRegonDzialalnosciField;
            }
            set
            {
                this.fiz_dataSkresleniazRegonDzialalnosciField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string fizP_dataWpisuDoRejestruEwidencji
        {
            get
            {
                return this.fizP_dataWpisuDoRejestruEwidencjiField;
            }
            set
            {
                this.fizP_dataWpisuDoRejestruEwidencjiField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string fizP_numerwRejestrzeEwidencji
        {
            get
            {
                return this.fizP_numerwRejestrzeEwidencjiField;
            }
            set
            {
                this.fizP_numerwRejestrzeEwidencjiField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string fizP_OrganRejestrowy_Symbol
        {
            get
            {
                return this.fizP_OrganRejestrowy_SymbolField;
            }
            set
            {
                this.fizP_OrganRejestrowy_SymbolField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string fizP_OrganRejestrowy_Nazwa
        {
            get
            {
                return this.fizP_OrganRejestrowy_NazwaField;
            }
            set
            {
                this.fizP_OrganRejestrowy_NazwaField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string fizP_RodzajRejestru_Symbol
        {
            get
            {
                return this.fizP_RodzajRejestru_SymbolField;
            }
            set
            {
                this.fizP_RodzajRejestru_SymbolField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string fizP_RodzajRejestru_Nazwa
        {
            get
            {
                return this.fizP_RodzajRejestru_NazwaField;
            }
            set
            {
                this.fizP_RodzajRejestru_NazwaField = value;
            }
        }
    }


    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34234")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public class RaportJednostkaPrawna {
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public const string name = "RaportJednostkaPrawna";
        
        private RaportJednostkaPrawnaDane daneField;

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public RaportJednostkaPrawnaDane dane {
            get {
                return this.daneField;
            }
            set {
                this.daneField = value;
            }
        }
    }
}
