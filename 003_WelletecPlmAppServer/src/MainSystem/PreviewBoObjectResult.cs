/*
 * Holds a business object's preview as an XML-serializable tree of scalar fields, attributes and
 * links whose targets are again objects of this type. The Specified flags follow the XmlSerializer
 * convention: VersionId is written only once assigned, and each array only when non-empty.
 * CloneWithoutLinks gives a shallow copy with the children cut off.
 */
#pragma warning disable 1591

namespace Welletec.Plm.AppServer.MainSystem {
    using System.Xml.Serialization;
    
    public class PreviewBoObjectResult {
        
        /// <summary>
        /// Stays zero until set; VersionIdSpecified tells the serializer whether to emit it.
        /// </summary>
        private int versionIdField;

        private bool versionIdFieldSpecified;

        public int VersionId {
            get {
                return this.versionIdField;
            }
            set {
                this.versionIdField = value;
                // Any assignment, zero included, marks the version as present, so it is serialized
                // from then on.
                this.VersionIdSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool VersionIdSpecified {
            get {
                return this.versionIdFieldSpecified;
            }
            set {
                this.versionIdFieldSpecified = value;
            }
        }
        
        public string Type {
            get;
            set;
        }
        public string Product {
            get;
            set;
        }
        
        public string Version {
            get;
            set;
        }
        
        public string State {
            get;
            set;
        }
        
        public string Location
        {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute(ElementName="Attribute")]
        public PreviewObjectResultAttribute[] Attributes
        {
            get;
            set;
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AttributesSpecified
        {
            get
            {
                // Null and zero-length arrays both make the serializer skip the Attributes
                // element.
                return Attributes != null && Attributes.Length > 0;
            }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute(ElementName="Link")]
        public PreviewObjectResultLink[] Links
        {
            get;
            set;
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool LinksSpecified
        {
            get
            {
                return Links != null && Links.Length > 0;
            }
        }

        /// <summary>
        /// Shallow copy: the Attributes array and strings stay shared with the original, so editing
        /// an array element shows in both; only Links is cleared, which makes LinksSpecified false
        /// and drops the Link elements.
        /// </summary>
        public PreviewBoObjectResult CloneWithoutLinks()
        {
            var copy = (PreviewBoObjectResult)this.MemberwiseClone();
            copy.Links = null;
            return copy;
        }

    }
}

#pragma warning restore 1591
