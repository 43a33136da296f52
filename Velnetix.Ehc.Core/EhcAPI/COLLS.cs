using System;

namespace Velnetix.Ehc.Core.EhcAPI
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/Lingo.Service.Response")]
    public partial class COLLS {
        
        private LC[] lCField;
        
        private string rELAField;
        
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        public LC[] LC {
            get {
                return this.lCField;
            }
            set {
                this.lCField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string RELA {
            get {
                return this.rELAField;
            }
            set {
                this.rELAField = value;
            }
        }
    }
}
