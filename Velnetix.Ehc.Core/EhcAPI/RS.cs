using System;

namespace Velnetix.Ehc.Core.EhcAPI
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/Lingo.Service.Response")]
    public partial class RS {
        
        private LEX lEXField;
        
        private MT mTField;
        
        private string qField;
        
        private SENTS sENTField;
        
        private SUGG sUGGField;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public LEX LEX {
            get {
                return this.lEXField;
            }
            set {
                this.lEXField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public MT MT {
            get {
                return this.mTField;
            }
            set {
                this.mTField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Q {
            get {
                return this.qField;
            }
            set {
                this.qField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public SENTS SENT {
            get {
                return this.sENTField;
            }
            set {
                this.sENTField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public SUGG SUGG {
            get {
                return this.sUGGField;
            }
            set {
                this.sUGGField = value;
            }
        }

        /// <summary>
        /// Set by the client, not sent by the service: true for a result of the local dictionary.
        /// </summary>
        public bool IsLocal { get; set; }

        /// <summary>
        /// Set by the client, not sent by the service: the query as the user typed it.
        /// </summary>
        public string OriginalQ { get; set; }
    }
}
