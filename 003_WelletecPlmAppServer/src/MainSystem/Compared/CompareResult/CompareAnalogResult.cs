/*
 * Describes one analog found for a compared object, shaped for XmlSerializer: identity and state
 * go out as attributes, followed by arrays of identical, differing, cleared and filled attribute
 * entities and differing composition instances. Many members are paired with a bool XxxSpecified
 * property, which XmlSerializer reads to decide whether to write that member, so empty arrays,
 * empty strings and zero ids are left out of the XML. Each Specified setter is empty, so reading
 * XML never changes them, and their getters recompute from the paired member on every call.
 * CompareEntityResult records one attribute of the analog beside the same attribute of the etalon
 * object.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Welletec.Plm.AppServer.MainSystem.Compared.Model;
using Welletec.Plm.Common.Extensions;

namespace Welletec.Plm.AppServer.MainSystem.Compared.CompareResult
{
    public class CompareAnalogResult
    {

        /// <summary>
        /// Filled during comparison; it reaches the XML only through Links.
        /// </summary>
        [XmlIgnore]
        public List<LinkComparisonResult> LinkList = new List<LinkComparisonResult>();
        /// <summary>
        /// The object this analog stands for; not written to XML.
        /// </summary>
        [XmlIgnore]
        public PdmObject Source;
        [XmlElement]
        public CompareEntries CompareEntries { get; set; } = new CompareEntries();

        /// <summary>
        /// Built from LinkList on every read; the empty setter means an array read from XML is not
        /// kept.
        /// </summary>
        [XmlArrayItem(ElementName = "Link")]
        public LinkComparisonResult[] Links
        {
            set { }
            get => LinkList.ToArray();
        }

        [XmlIgnore]
        public bool LinksSpecified
        {
            // Leaves out the Link array when LinkList is empty.
            get => LinkList.Count > 0;
            set { }
        }

        [XmlAttribute]
        public int Id { get; set; } // Ссылка на объект из раздела объектов

        [XmlAttribute]
        public string Type { get; set; } // тип компоновки - для плоского сравнения

        [XmlAttribute]
        public string Product { get; set; } // обозначение компоновки - для плоского сравнения
        [XmlAttribute]
        public string Version { get; set; }

        [XmlIgnore]
        public bool VersionSpecified
        {
            set { }
            // The Version attribute is omitted when IsNullOrEmpty holds for it.
            get => !Version.IsNullOrEmpty();
        }

        [XmlAttribute]
        public string State { get; set; }

        [XmlArrayItem(ElementName = "Entity")]
        public CompareEntityResult[] IdenticalEntities { get; set; }

        [XmlArrayItem(ElementName = "Entity")]
        public CompareEntityResult[] DifferenceEntities { get; set; } // атрибуты отличающиеся в дочерних компоновках
        [XmlIgnore]
        public bool DifferenceEntitiesSpecified
        {
            set { }
            // Null and zero-length arrays both give false, because null?.Length > 0 is a lifted
            // comparison that yields false on null.
            get => DifferenceEntities?.Length > 0;
        }
        [XmlArrayItem(ElementName = "Entity")]
        public CompareEntityResult[] ClearEntities { get; set; }
        [XmlIgnore]
        public bool ClearEntitiesSpecified
        {
            set { }
            get => ClearEntities?.Length > 0;
        }
        [XmlArrayItem(ElementName = "Entity")]
        public CompareEntityResult[] FilledEntities { get; set; }
        [XmlIgnore]
        public bool FilledEntitiesSpecified
        {
            set { }
            get => FilledEntities?.Length > 0;
        }
        [XmlArrayItem(ElementName = "Instance")]
        public CompositionComparedInstance[] DifferenceComposition { get; set; }
        [XmlIgnore]
        public bool DifferenceCompositionSpecified
        {
            set { }
            get => DifferenceComposition?.Length > 0;
        }
        [XmlIgnore]
        public int Status { get; set; }
        [XmlIgnore]
        public bool StatusSpecified
        {
            set { }
            get => Status != 0;
        }
        [XmlAttribute]
        public string CompareStatus { get; set; }
        [XmlAttribute]
        public string CompareCompositionStatus { get; set; }
    }

    public class CompareEntityResult
    {
        [XmlAttribute]
        public string Name { get; set; }
        [XmlAttribute]
        public int Type { get; set; }
        [XmlAttribute]
        public string Value { get; set; }
        [XmlIgnore]
        public bool ValueSpecified
        {
            set { }
            get => !Value.IsNullOrEmpty();
        }
        [XmlAttribute]
        public int LinkId { get; set; }
        [XmlIgnore]
        public bool LinkIdSpecified
        {
            set { }
            // A LinkId of 0 or below counts as absent, so the attribute is left out.
            get => LinkId > 0;
        }
        [XmlAttribute]
        public int EntryId { get; set; }
        [XmlIgnore]
        public bool EntryIdSpecified
        {
            set { }
            get => EntryId > 0;
        }
        [XmlAttribute]
        public string EtalonName { get; set; } // атрибут эталонной компоновки
        [XmlAttribute]
        public int EtalonType { get; set; } // тип атрибута эталонной компоновки
        [XmlIgnore]
        public bool EtalonTypeSpecified
        {
            set { }
            // Tied to EtalonName rather than to EtalonType: the etalon type is written only when
            // an etalon name is set, so a type of 0 that has a name still appears.
            get => !EtalonName.IsNullOrEmpty();
        }
        [XmlAttribute]
        public string EtalonValue { get; set; } // значения атрибута эталонной компоновки
        [XmlIgnore]
        public bool EtalonValueSpecified
        {
            set { }
            get => !EtalonValue.IsNullOrEmpty();
        }
        [XmlAttribute]
        public int EtalonLinkId { get; set; }
        [XmlIgnore]
        public bool EtalonLinkIdSpecified
        {
            set { }
            get => EtalonLinkId > 0;
        }
        [XmlAttribute]
        public int EtalonEntryId { get; set; }
        [XmlIgnore]
        public bool EtalonEntryIdSpecified
        {
            set { }
            get => EtalonEntryId > 0;
        }

        [XmlAttribute]
        public string Status { get; set; }
        [XmlAttribute]
        public string ErrorMessage { get; set; }
    }
}
