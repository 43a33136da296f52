using System;

namespace Velnetix.Ehc.Core.EhcAPI
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/Lingo.Service.Response")]
    public partial class LC {
        
        private string t1Field;
        
        private string t2Field;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string T1 {
            get {
                return this.t1Field;
            }
            set {
                this.t1Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string T2 {
            get {
                return this.t2Field;
            }
            set {
                this.t2Field = value;
            }
        }
    }
}
