/*
 * Describes one link from a preview object to a child, with link type, quantity range and unit
 * written as XML attributes and the child nested as an element; the child is again a
 * PreviewBoObjectResult, so links form a recursive tree.
 */
#pragma warning disable 1591

namespace Welletec.Plm.AppServer.MainSystem {
    using System.Xml.Serialization;
    
    public class PreviewObjectResultLink {
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string LinkType {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double MinQuantity {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double MaxQuantity {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Unit {
            get;
            set;
        }
        
        /// <summary>
        /// The child may carry its own Links, so the nesting can go on to any depth.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()]
        public PreviewBoObjectResult Object {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute(ElementName="Attribute")]
        public PreviewObjectResultAttribute[] Attributes
        {
            get;
            set;
        }
    }
}

#pragma warning restore 1591
