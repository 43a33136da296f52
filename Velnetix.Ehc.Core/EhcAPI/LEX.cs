using System;

namespace Velnetix.Ehc.Core.EhcAPI
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/Lingo.Service.Response")]
    public partial class LEX {
        
        private SENS[] c_DEFField;
        
        private SENS[] h_DEFField;
        
        private HW hWField;
        
        private INF[] iNFField;
        
        private COLLS[] lCSField;
        
        private PRON[] pRONField;
        
        private THES[] tHESField;
        
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        public SENS[] C_DEF {
            get {
                return this.c_DEFField;
            }
            set {
                this.c_DEFField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        public SENS[] H_DEF {
            get {
                return this.h_DEFField;
            }
            set {
                this.h_DEFField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public HW HW {
            get {
                return this.hWField;
            }
            set {
                this.hWField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        public INF[] INF {
            get {
                return this.iNFField;
            }
            set {
                this.iNFField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        public COLLS[] LCS {
            get {
                return this.lCSField;
            }
            set {
                this.lCSField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        public PRON[] PRON {
            get {
                return this.pRONField;
            }
            set {
                this.pRONField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        public THES[] THES {
            get {
                return this.tHESField;
            }
            set {
                this.tHESField = value;
            }
        }
    }
}
