#pragma warning disable 1591

namespace Welletec.Plm.AppServer.ConfigServer {
    using System;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class КлассБизнесОбъектаСвязьКласса {
        
        private КлассБизнесОбъектаСвязьКлассаАтрибутСвязи[] _АтрибутыСвязиField;
        
        private string типСвязиField;
        
        private string входитField;
        
        private string кодСвязиField;
        
        private string количествоField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("АтрибутСвязи", IsNullable=false)]
        public КлассБизнесОбъектаСвязьКлассаАтрибутСвязи[] _АтрибутыСвязи {
            get {
                return this._АтрибутыСвязиField;
            }
            set {
                this._АтрибутыСвязиField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ТипСвязи {
            get {
                return this.типСвязиField;
            }
            set {
                this.типСвязиField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Входит {
            get {
                return this.входитField;
            }
            set {
                this.входитField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string КодСвязи {
            get {
                return this.кодСвязиField;
            }
            set {
                this.кодСвязиField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Количество {
            get {
                return this.количествоField;
            }
            set {
                this.количествоField = value;
            }
        }
    }
}

#pragma warning restore 1591
