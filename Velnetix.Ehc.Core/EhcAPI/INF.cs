using System;

namespace Velnetix.Ehc.Core.EhcAPI
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/Lingo.Service.Response")]
    public partial class INF {
        
        private string iEField;
        
        private string tField;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string IE {
            get {
                return this.iEField;
            }
            set {
                this.iEField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string T {
            get {
                return this.tField;
            }
            set {
                this.tField = value;
            }
        }
    }
}
