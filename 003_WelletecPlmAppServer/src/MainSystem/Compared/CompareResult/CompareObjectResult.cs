/*
 * Holds the comparison outcome for one object, shaped for XmlSerializer. Not-compared attributes
 * and links are collected in lists during comparison and exposed as arrays whose getters copy the
 * lists on every read. Analogs and parent checks are plain arrays. Each XxxSpecified property
 * tells the serializer whether to write its member, so empty collections, empty strings and a
 * false ByComposition are left out. CompareParentResult sets an object's parent link beside the
 * matching analog's parent link, with a status.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Welletec.Plm.AppServer.MainSystem.Compared.Model;
using Welletec.Plm.Common.Extensions;

namespace Welletec.Plm.AppServer.MainSystem.Compared.CompareResult
{
    public class CompareObjectResult
    {

        /// <summary>
        /// Append here; NotComparedAttributes is only a copy of this list.
        /// </summary>
        [XmlIgnore]
        public List<ResultAttribute> NotComparedAttributeList = new List<ResultAttribute>();

        [XmlIgnore]
        public List<LinkComparisonResult> LinkList = new List<LinkComparisonResult>();
        [XmlIgnore]
        public PdmObject Source;
        [XmlArrayItem(ElementName = "Attribute")]
        public ResultAttribute[] NotComparedAttributes
        {
            set { }
            // ToArray makes a new array on each access, so edits to the returned array are lost,
            // and the empty setter drops any array read from XML.
            get => NotComparedAttributeList.ToArray();
        }

        [XmlIgnore]
        public bool NotComparedAttributesSpecified
        {
            get => NotComparedAttributeList.Count > 0;
            set { }
        }
        
        [XmlArrayItem(ElementName = "Link")]
        public LinkComparisonResult[] Links
        {
            set { }
            get => LinkList.ToArray();
        }

        [XmlIgnore]
        public bool LinksSpecified
        {
            get => LinkList.Count > 0;
            set { }
        }

        [XmlArrayItem(ElementName = "Analog")]
        public CompareAnalogResult[] Analogs { get; set; }

        [XmlIgnore]
        public bool AnalogsSpecified
        {
            set { }
            // The explicit null check is needed because Analogs is not initialized and stays null
            // until it is assigned.
            get => Analogs != null && Analogs.Length > 0;
        }


        [XmlArrayItem(ElementName = "ParentResult")]
        public CompareParentResult[] CompareParents { get; set; }
        
        [XmlIgnore]
        public bool CompareParentsSpecified
        {
            set { }
            get => CompareParents != null && CompareParents.Any();
        }
        
        [XmlAttribute("Id")]
        public int Id { get; set; } // Ссылка на объект из раздела объектов

        [XmlAttribute("Type")]
        public string Type { get; set; } // тип компоновки - для плоского сравнения

        [XmlAttribute("Product")]
        public string Product { get; set; } // обозначение компоновки - для плоского сравнения
        [XmlAttribute("Version")]
        public string Version { get; set; }

        [XmlIgnore]
        public bool VersionSpecified
        {
            set { }
            get => !Version.IsNullOrEmpty();
        }

        [XmlAttribute("Status")]
        public string Status { get; set; }

        [XmlIgnore]
        public bool StatusSpecified
        {
            set { }
            // The Status attribute is omitted when IsNullOrEmpty holds for it.
            get => !Status.IsNullOrEmpty();
        }
        
        [XmlAttribute("EntryStatus")]
        public string EntryStatus { get; set; }
        
        [XmlIgnore]
        public bool EntryStatusSpecified
        {
            set { }
            get => !EntryStatus.IsNullOrEmpty() ;
        }
        
        [XmlAttribute("ByComposition")]
        public bool ByComposition { get; set; }
        
        [XmlIgnore]
        public bool ByCompositionSpecified
        {
            set { }
            // Written only when true. A missing attribute deserializes to the default false, so
            // both cases agree.
            get => ByComposition;
        }

    }

    /// <summary>
    /// Sets one parent link of the object beside a parent link of an analog. LinkType and
    /// AnalogLinkType are kept as string attributes.
    /// </summary>
    public class CompareParentResult
    {
        [XmlAttribute]
        public int ParentId { get; set; }
        [XmlAttribute]
        public int ParentLinkId { get; set; }
        [XmlAttribute]
        public string LinkType { get; set; }
        [XmlAttribute]
        public int AnalogId { get; set; }
        [XmlAttribute]
        public int AnalogParentId { get; set; }
        [XmlAttribute]
        public int AnalogLinkId { get; set; }
        [XmlAttribute]
        public string AnalogLinkType { get; set; }
        [XmlAttribute]
        public string Status { get; set; }
    }
}
