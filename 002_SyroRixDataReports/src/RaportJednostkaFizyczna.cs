// GUS report of a natural person (PublDaneRaportFizycznaOsoba): root/dane, only the fields the add-on reads.
namespace SyroRix.Data.Reports
{
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34234")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public partial class RaportJednostkaFizyczna {
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public const string name = "RaportJednostkaFizyczna";
        
        private RaportJednostkaFizycznaDane daneField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public RaportJednostkaFizycznaDane dane {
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
    public partial class RaportJednostkaFizycznaDane {
        
        private string fiz_regon9Field;
        
        private string fiz_nipField;
        
        private string fiz_nazwiskoField;
        
        private string fiz_imie1Field;
        
        private string fiz_imie2Field;
        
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
        public string fiz_nip {
            get {
                return this.fiz_nipField;
            }
            set {
                this.fiz_nipField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string fiz_nazwisko {
            get {
                return this.fiz_nazwiskoField;
            }
            set {
                this.fiz_nazwiskoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string fiz_imie1 {
            get {
                return this.fiz_imie1Field;
            }
            set {
                this.fiz_imie1Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string fiz_imie2 {
            get {
                return this.fiz_imie2Field;
            }
            set {
                this.fiz_imie2Field = value;
            }
        }
    }
}
