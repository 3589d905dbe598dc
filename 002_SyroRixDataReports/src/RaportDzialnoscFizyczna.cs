// GUS reports of a natural person's business: the CEIDG root, and the farming data, which reads as the CEIDG data.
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

    /// <remarks>The farming report's dane carries the same seat fields as the CEIDG one.</remarks>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public partial class RaportDzialanoscFizycznaRolniczaDane : RaportDzialnoscFizycznaCeidgDane {
    }
}
