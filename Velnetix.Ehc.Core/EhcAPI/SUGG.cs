using System;

namespace Velnetix.Ehc.Core.EhcAPI
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/Lingo.Service.Response")]
    public partial class SUGG {
        
        private HW[] acField;
        
        private HW[] phField;
        
        private HW[] pyField;
        
        private HW[] spField;
        
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        public HW[] AC {
            get {
                return this.acField;
            }
            set {
                this.acField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        public HW[] PH {
            get {
                return this.phField;
            }
            set {
                this.phField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        public HW[] PY {
            get {
                return this.pyField;
            }
            set {
                this.pyField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        public HW[] SP {
            get {
                return this.spField;
            }
            set {
                this.spField = value;
            }
        }
    }
}
