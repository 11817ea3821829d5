/*
 * Represents a link from a parent object to a child id, with its link type, comparison type,
 * optional quantity range and unit, and its own list of attributes.
 */
using Welletec.Plm.AppServer.Metadata;

namespace Welletec.Plm.AppServer.MainSystem.Compared;

public class PdmLink
{
    public PdmLink(int linkId, PdmObject parent, int childId, MetaLinkType linkType, ComparisonType comparisonType, double? minQuantity = null, double? maxQuantity = null,
        string? unitId = null)
    {
        Parent            = parent;
        LinkId            = linkId;
        ChildId           = childId;
        LinkType          = linkType;
        ComparisonType    = comparisonType;
        MinQuantity       = minQuantity;
        MaxQuantity       = maxQuantity;
        UnitId            = unitId;
    }

    public ComparisonType ComparisonType { get; }
    public int LinkId { get; }
    public PdmObject Parent { get; }
    public int ChildId { get; }
    public double? MinQuantity { get; set; }
    public double? MaxQuantity { get; set; }
    public string? UnitId { get; set; }
    public MetaLinkType LinkType { get; set; }
    public List<PdmAttribute> Attributes { get; set; } = new List<PdmAttribute>();

    /// <summary>
    /// Two links are equal when they share the same MetaLinkType instance, whatever their ids,
    /// parent, child or quantities, so hash sets and dictionary keys merge all links of one type.
    /// </summary>
    public override bool Equals(object obj)
    {
        if (!(obj is PdmLink other))
            return false;

        return ReferenceEquals(this.LinkType, other.LinkType);
    }

    /// <summary>
    /// Kept in step with Equals; a null LinkType throws here, and changing LinkType after the link
    /// is added to a hash set moves it to a different bucket.
    /// </summary>
    public override int GetHashCode()
    {
        return LinkType.GetHashCode();
    }
}
