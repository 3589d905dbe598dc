namespace SyroRix.Data.Reports
{
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34234")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public partial class RaportDzialanoscFizycznaRolnicza {
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public const string name = "RaportDzialanoscFizycznaRolnicza";
        
        private RaportDzialanoscFizycznaRolniczaDane daneField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public RaportDzialanoscFizycznaRolniczaDane dane {
            get {
                return this.daneField;
            }
            set {
                this.daneField = value;
            }
        }
    }
}
