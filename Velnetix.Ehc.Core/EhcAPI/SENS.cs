using System;

namespace Velnetix.Ehc.Core.EhcAPI
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/Lingo.Service.Response")]
    public partial class SENS {
        
        private string dEFField;
        
        private string pOSField;
        
        private SEN[] sENField;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string DEF {
            get {
                return this.dEFField;
            }
            set {
                this.dEFField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string POS {
            get {
                return this.pOSField;
            }
            set {
                this.pOSField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        public SEN[] SEN {
            get {
                return this.sENField;
            }
            set {
                this.sENField = value;
            }
        }
    }
}
