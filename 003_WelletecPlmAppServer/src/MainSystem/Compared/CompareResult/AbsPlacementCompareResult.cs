/*
 * Holds, for XML output, how one link entry's absolute placements compare. Each AbsPath element
 * carries an entry path and a placement. Nested CompareAbsPath elements give the compared entry's
 * id, path, placement and status as attributes.
 */
using System.Xml.Serialization;
using Welletec.Plm.AppServer.MainSystem.Compared.Model;

namespace Welletec.Plm.AppServer.MainSystem.Compared.CompareResult
{
    public class AbsPlacementCompareResult
    {
        /// <summary>
        /// Kept in memory only; the entry itself is not written to XML.
        /// </summary>
        [XmlIgnore]
        public PdmLinkEntry Entry { get; set; }
        [XmlArrayItem(ElementName = "AbsPath")]
        public AbsPlacementResult[] AbsPlacements { get; set; }
    }

    public class AbsPlacementResult
    {
        [XmlAttribute]
        public string EntryPath { get; set; }
        [XmlAttribute]
        public string Placement { get; set; }
        [XmlArrayItem(ElementName = "CompareAbsPath")]
        public EntryAbsPlacementCompareResult[] CompareAbsPlacements { get; set; }
    }

    public class EntryAbsPlacementCompareResult
    {
        [XmlAttribute]
        public int EntryId { get; set; }
        [XmlAttribute]
        public string Path { get; set; }
        [XmlAttribute]
        public string AbsPlacement { get; set; }
        [XmlAttribute]
        public string Status { get; set; }
    }
}
