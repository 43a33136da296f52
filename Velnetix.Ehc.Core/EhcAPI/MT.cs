using System;

namespace Velnetix.Ehc.Core.EhcAPI
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/Lingo.Service.Response")]
    public partial class MT {
        
        private string sField;
        
        private string tField;
        
        private int wAField;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string S {
            get {
                return this.sField;
            }
            set {
                this.sField = value;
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
        
        public int WA {
            get {
                return this.wAField;
            }
            set {
                this.wAField = value;
            }
        }
    }
}
