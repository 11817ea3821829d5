/*
 * Root XML document of a comparison, holding the Object, Excluded, Entry and Error element lists.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Welletec.Plm.AppServer.MainSystem.Compared.Model;

namespace Welletec.Plm.AppServer.MainSystem.Compared.CompareResult
{
    [XmlRoot]
    public class ComparisonResult
    {
        /// <summary>
        /// Not serialized and not linked to Entries: filling this list does not fill the Entry
        /// elements, so Entries must be assigned separately.
        /// </summary>
        [XmlIgnore]
        public List<EntryComparisonResult> ListEntry = new List<EntryComparisonResult>();

        [XmlArrayItem(ElementName = "Object")]
        public CompareObjectResult[] Objects { get; set; }
        [XmlArrayItem(ElementName = "Excluded")]
        public ExcludedObject[] ExcludedObjects { get; set; }
        [XmlArrayItem(ElementName = "Entry")]
        public EntryComparisonResult[] Entries { get; set; }

        [XmlArrayItem(ElementName = "Error")]
        public CompareErrorResult[] Errors { get; set; }
    }

    /// <summary>
    /// One error message, written as a Message attribute.
    /// </summary>
    public class CompareErrorResult
    {
        [XmlAttribute]
        public string  Message { get; set; }
    }
}
