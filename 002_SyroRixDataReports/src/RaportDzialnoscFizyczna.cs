// GUS reports of a natural person's business (CEIDG root; farming data): root/dane, only the fields the add-on reads.
namespace SyroRix.Data.Reports
{
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34234")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public partial class RaportDzialnoscFizycznaCeidg {
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public const string name = "RaportDzialnoscFizycznaCeidg";
        
        private RaportDzialnoscFizycznaCeidgDane daneField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public RaportDzialnoscFizycznaCeidgDane dane {
            get {
                return this.daneField;
            }
            set {
                this.daneField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34234")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public partial class RaportDzialanoscFizycznaRolniczaDane {
        
        private string fiz_regon9Field;
        
        private string fiz_nazwaField;
        
        private string fiz_adSiedzKodPocztowyField;
        
        private string fiz_adSiedzKraj_NazwaField;
        
        private string fiz_adSiedzWojewodztwo_NazwaField;
        
        private string fiz_adSiedzPowiat_NazwaField;
        
        private string fiz_adSiedzGmina_NazwaField;
        
        private string fiz_adSiedzMiejscowoscPoczty_NazwaField;
        
        private string fiz_adSiedzMiejscowosc_NazwaField;
        
        private string fiz_adSiedzUlica_NazwaField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string fiz_regon9 {
            get {
                return this.fiz_regon9Field;
            }
            set {
                this.fiz_regon9Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string fiz_nazwa {
            get {
                return this.fiz_nazwaField;
            }
            set {
                this.fiz_nazwaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string fiz_adSiedzKodPocztowy {
            get {
                return this.fiz_adSiedzKodPocztowyField;
            }
            set {
                this.fiz_adSiedzKodPocztowyField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string fiz_adSiedzKraj_Nazwa {
            get {
                return this.fiz_adSiedzKraj_NazwaField;
            }
            set {
                this.fiz_adSiedzKraj_NazwaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string fiz_adSiedzWojewodztwo_Nazwa {
            get {
                return this.fiz_adSiedzWojewodztwo_NazwaField;
            }
            set {
                this.fiz_adSiedzWojewodztwo_NazwaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string fiz_adSiedzPowiat_Nazwa {
            get {
                return this.fiz_adSiedzPowiat_NazwaField;
            }
            set {
                this.fiz_adSiedzPowiat_NazwaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string fiz_adSiedzGmina_Nazwa {
            get {
                return this.fiz_adSiedzGmina_NazwaField;
            }
            set {
                this.fiz_adSiedzGmina_NazwaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string fiz_adSiedzMiejscowoscPoczty_Nazwa {
            get {
                return this.fiz_adSiedzMiejscowoscPoczty_NazwaField;
            }
            set {
                this.fiz_adSiedzMiejscowoscPoczty_NazwaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string fiz_adSiedzMiejscowosc_Nazwa {
            get {
                return this.fiz_adSiedzMiejscowosc_NazwaField;
            }
            set {
                this.fiz_adSiedzMiejscowosc_NazwaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string fiz_adSiedzUlica_Nazwa {
            get {
                return this.fiz_adSiedzUlica_NazwaField;
            }
            set {
                this.fiz_adSiedzUlica_NazwaField = value;
            }
        }
    }
}
