/*
 * Lists entry ids sorted into new, missing and identical groups, plus family-matched pairs. These
 * are serialized as NewEntry, MissingEntry, IdentityEntry and FamilyEntry elements, and each group
 * is omitted when its array is null or empty.
 */
using System.Xml.Serialization;

namespace Welletec.Plm.AppServer.MainSystem.Compared.CompareResult
{
    public class EntryResult
    {
        /// <summary>
        /// The parameterless constructor lets XmlSerializer create instances when it reads XML.
        /// </summary>
        public EntryResult()
        {
        }

        public EntryResult(int id)
        {
            Id = id;
        }

        [XmlAttribute]
        public int Id { get; set; }
    }

    /// <summary>
    /// Pairs an entry of the compared object with an analog entry and a status text.
    /// </summary>
    public class InheritedEntryResult
    {
        [XmlAttribute]
        public int CompareEntryId { get; set; }

        [XmlAttribute]
        public int AnalogEntryId { get; set; }

        [XmlAttribute]
        public string Status { get; set; }
    }

    public class CompareEntries
    {
        [XmlArrayItem(ElementName = "NewEntry")]
        public  EntryResult[] NewEntries { get; set; }

        [XmlIgnore]
        public bool NewEntriesSpecified
        {
            set { }
            // A null or empty NewEntries array gives false, so no NewEntries element is written.
            get => NewEntries?.Length > 0;
        }
        [XmlArrayItem(ElementName = "MissingEntry")]
        public  EntryResult[] MissingEntries { get; set; }
        [XmlIgnore]
        public bool MissingEntriesSpecified
        {
            set { }
            get => MissingEntries?.Length > 0;
        }
        [XmlArrayItem(ElementName = "IdentityEntry")]
        public  EntryResult[] IdentityEntries { get; set; }
        [XmlIgnore]
        public bool IdentityEntriesSpecified
        {
            set { }
            get => IdentityEntries?.Length > 0;
        }

        [XmlArrayItem(ElementName = "FamilyEntry")]
        public InheritedEntryResult[] FamilyEntries { get; set; }
        [XmlIgnore]
        public bool FamilyEntriesSpecified
        {
            set { }
            get => FamilyEntries?.Length > 0;
        }
    }
}
