/*
 * Defines the XML shape of a search request for XmlSerializer. The FIND root holds a tree of
 * steps, and each step's element name picks its subclass: FilterStep carries match criteria,
 * ResultStep sets how results combine, and LinksStep sets how links are followed. Several members
 * use serializer conventions (ShouldSerialize methods, Specified properties, DefaultValue and
 * string proxies) so that optional or awkward values round-trip. DateMask.ParseDateMask turns
 * keyword or literal date strings into concrete DateTimes.
 */
using System.ComponentModel;
using System.Text.Json.Serialization;
using System.Xml.Serialization;
using Welletec.Plm.Common.Extensions;

namespace Welletec.Plm.AppServer.MainSystem.XmlSearchModel
{
    [XmlRoot("FIND")]
    public class XmlFind
    {
        [XmlAttribute("findLastVersion")]
        public bool FindLastVersion { get; set; }
        /// <summary>
        /// Each step element name maps to one subclass, so FilterStep, ResultStep and LinksStep may
        /// be interleaved and keep their document order in one list.
        /// </summary>
        [XmlElement("FilterStep", typeof(FilterStep))]
        [XmlElement("ResultStep", typeof(ResultStep))]
        [XmlElement("LinksStep", typeof(LinksStep))]
        public List<FindStep>? Steps { get; set; }
    }

    public class FindStep
    {
        [XmlAttribute("id")]
        public int Id { get; set; }
        [XmlAttribute("stepname")]
        public string? StepName { get; set; }

        /// <summary>
        /// Steps nest with the same element names, so a step can hold a subtree of further steps at
        /// any depth.
        /// </summary>
        [XmlElement("FilterStep", typeof(FilterStep))]
        [XmlElement("ResultStep", typeof(ResultStep))]
        [XmlElement("LinksStep", typeof(LinksStep))]
        public List<FindStep>? Steps { get; set; }
    }

    public class FilterStep : FindStep
    {
        [XmlElement("ObjName")]
        public FindMask? ProductMask { get; set; }
        [XmlElement("VerNum")]
        public FindMask? VersionMask { get; set; }
        [XmlElement("GUID")]
        public FindId? IdMask { get; set; }
        [XmlElement("CreatedDate")]
        public DateMask? CreatedDate { get; set; }
        [XmlElement("ChangedDate")]
        public DateMask? ChangedDate { get; set; }
        [XmlElement("Owner")]
        public OwnerMask? Owner { get; set; }
        /// <summary>
        /// An XmlArray without a name uses the property name as its wrapper, giving TypeList
        /// elements that contain repeated Type elements.
        /// </summary>
        [XmlArray]
        [XmlArrayItem("Type")]
        public List<VersionType>? TypeList { get; set; }
        [XmlArray]
        [XmlArrayItem("State")]
        public List<VersionState>? StateList { get; set; }
        [XmlArray]
        [XmlArrayItem("Attribute")]
        public List<AttributeValue>? AttrList { get; set; }
        [XmlElement]
        public FileList? FileList { get; set; }
        [XmlArray]
        [XmlArrayItem("Group")]
        public List<PolynomGroup>? PolynomGroupList { get; set; }
        [XmlArray]
        [XmlArrayItem("Property")]
        public List<PolynomProperty>? PolynomPropertyList { get; set; }
    }

    public class ResultStep : FindStep
    {
        [XmlAttribute]
        public FindResultOperation AllResult { get; set; }
        [XmlAttribute]
        public FindResultOperation AddResult { get; set; }
        [XmlAttribute("add_ctx_id")]
        public int AddResultContextId { get; set; }

        /// <summary>
        /// XmlSerializer calls this by naming convention, so add_ctx_id is omitted when it is 0; an
        /// absent attribute reads back as 0.
        /// </summary>
        public bool ShouldSerializeAddResultContextId()
        {
            return AddResultContextId != 0;
        }
    }

    public class LinksStep : FindStep
    {
        [XmlAttribute("direction")]
        public FindLinkDirection Direction { get; set; }

        /// <summary>
        /// DefaultValue(true) makes the serializer omit the attribute when it is true. The
        /// initializer makes an absent attribute read back as true; without it, a true value would
        /// be written as nothing and read back as false.
        /// </summary>
        [XmlAttribute("recursive")]
        [DefaultValue(true)]
        public bool Recursive { get; set; } = true;

        [XmlArray]
        [XmlArrayItem("LinkType")]
        public List<FindLinkType>? LinkList { get; set; }
    }

    public class FindMask
    {
        [XmlAttribute("mask")]
        public string? Value { get; set; }
    }

    public class FindId
    {
        [XmlAttribute("value")]
        public string? Value { get; set; }

        [XmlAttribute("type")]
        public int Type { get; set; }

        /// <summary>
        /// Set only when Type is 0. Example: value "42" gives 42, a non-numeric value gives 0, and
        /// any other Type gives null.
        /// </summary>
        [XmlIgnore]
        public int? ResultId
        {
            get
            {
                if (Type != 0)
                    return null;

                return int.TryParse(Value, out var id) ? id : 0;
            }
        }

        /// <summary>
        /// Only Type 1 exposes Value here, so a Type other than 0 or 1 yields null from both
        /// accessors.
        /// </summary>
        [XmlIgnore]
        public string? ResultGuid
        {
            get
            {
                if (Type != 1)
                    return null;

                return Value;
            }
        }
    }

    public class VersionType
    {
        [XmlAttribute("name")]
        public string? Name { get; set; }
    }

    public class VersionState
    {
        [XmlAttribute("name")]
        public string? Name { get; set; }
    }

    public class AttributeValue
    {
        [XmlAttribute]
        public string? AttrName { get; set; }
        [XmlAttribute]
        public string? AttrValue { get; set; }
    }

    public class FindLinkType
    {
        [XmlAttribute("name")]
        public string? Name { get; set; }

        [XmlArray]
        [XmlArrayItem("Attribute")]
        public List<AttributeValue>? AttrList { get; set; }
    }

    public class FileList
    {
        [XmlIgnore]
        public DateTime StartDate;
        [XmlIgnore]
        public DateTime EndDate;

        /// <summary>
        /// Dates travel as current-culture strings through this proxy. A string that TryParse
        /// rejects leaves StartDate at DateTime.MinValue, because TryParse writes the default on
        /// failure.
        /// </summary>
        [XmlAttribute("StartDate")]
        public string _StartDateSerializable
        {
            get { return StartDate.ToString(); }
            set { DateTime.TryParse(value, out StartDate); }
        }

        [XmlAttribute("EndDate")]
        public string _EndDateSerializable
        {
            get { return EndDate.ToString(); }
            set { DateTime.TryParse(value, out EndDate); }
        }

        [XmlAttribute]
        public long FileSize1 { get; set; }
        [XmlAttribute]
        public long FileSize2 { get; set; }

        [XmlIgnore]
        public int? FileCount1 { get; set; }
        [XmlIgnore]
        public int? FileCount2 { get; set; }

        /// <summary>
        /// The writer reads FileCount1SerializableSpecified first and omits the attribute when the
        /// count is null, so this getter is not reached then. When reading, a present attribute
        /// sets the count and an absent one leaves it null.
        /// </summary>
        [XmlAttribute("FileCount1")]
        public int FileCount1Serializable
        {
            get => FileCount1.Value;
            set => FileCount1 = value;
        }

        [XmlIgnore]
        public bool FileCount1SerializableSpecified => FileCount1.HasValue;

        [XmlAttribute("FileCount2")]
        public int FileCount2Serializable
        {
            get => FileCount2.Value;
            set => FileCount2 = value;
        }

        [XmlIgnore]
        public bool FileCount2SerializableSpecified => FileCount2.HasValue;

        /// <summary>
        /// FileMask elements sit directly inside FileList with no wrapper element.
        /// </summary>
        [XmlElement("FileMask")]
        public List<FileMask>? FileMaskList { get; set; }
    }

    public class FileMask
    {
        [XmlAttribute("name")]
        public string? Name { get; set; }
    }

    public class DateMask
    {
        [XmlAttribute("startDate")]
        public string? StartDate;
        [XmlAttribute("endDate")]
        public string? EndDate;

        /// <summary>
        /// Keywords match case-sensitively, so "today" is not treated as TODAY: it falls through to
        /// TryParse and returns null unless the current culture parses it. The startDate flag
        /// matters only for TODAY, where true gives midnight and false gives 23:59:59. The other
        /// keywords ignore it and are computed from DateTime.Now.
        /// </summary>
        public static DateTime? ParseDateMask(string? value, bool startDate)
        {
            return value switch
            {
                null => null,
                "TODAY" => startDate ? DateTime.Today : DateTime.Today.WithTime(23, 59, 59),
                "STARTOFWEEK" => DateTimeExtensions.StartOfWeek(DateTime.Now),
                "ENDOFWEEK" => DateTimeExtensions.EndOfWeek(DateTime.Now),
                "STARTOFMONTH" => DateTimeExtensions.StartOfMonth(DateTime.Now),
                "ENDOFMONTH" => DateTimeExtensions.EndOfMonth(DateTime.Now),
                "STARTOFQUARTER" => DateTimeExtensions.StartOfQuarter(DateTime.Now),
                "ENDOFQUARTER" => DateTimeExtensions.EndOfQuarter(DateTime.Now),
                "STARTOFYEAR" => DateTimeExtensions.StartOfYear(DateTime.Now),
                "ENDOFYEAR" => DateTimeExtensions.EndOfYear(DateTime.Now),
                _ => DateTime.TryParse(value, out DateTime date) ? date : null
            };
        }
    }

    public class OwnerMask
    {
        [XmlAttribute("name")]
        public string? Name { get; set; }
    }

    public class PolynomGroup
    {
        [XmlAttribute]
        public string? GroupLocation { get; set; }
    }
    /// <summary>
    /// XML attributes keep the property names, while System.Text.Json uses the lowercase names
    /// given here.
    /// </summary>
    public class PolynomProperty
    {
        [XmlAttribute]
        [JsonPropertyName("name")]
        public string? Name { get; set; }
        [XmlAttribute]
        [JsonPropertyName("fullcode")]

        public string? FullCode { get; set; }
        [XmlAttribute]
        [JsonPropertyName("condition")]

        public string? Condition { get; set; }
    }
}
