/*
 * Models one object that takes part in a comparison: its fixed identity (id, type, product,
 * version and state) plus per-run data that callers fill in, such as comparison types, results,
 * analog rules per comparison type, parent checks and composition results keyed by the other
 * object. The collections are get-only, so callers add to them rather than replace them.
 */
using Welletec.Plm.Common;

namespace Welletec.Plm.AppServer.MainSystem.Compared;

public class PdmObject
{
    public List<CheckParentCompare> CheckParents { get; } = new List<CheckParentCompare>();

    public int NumberOccurrences { get; private set; } = 1;
    public PdmObject(int id, string type, int typeId, string product, string? version = null, string? state = null)
    {
        Id = id;
        Type = type;
        TypeId = typeId;
        Product = product;
        Version = version;
        State = state;
    }

    public int Id { get; }
    public string Type { get; }
    public int TypeId { get; }
    public string Product { get; }
    public string? Version { get; }
    public string? State { get; }
    public string? Creator { get; set; }
    public DateTime DateCreate { get; set; }

    public CompareNode Node { get; set; } = null!;
    public PdmObject? Root { get; set; }
    public ObjectStatus Status { get; set; }
    public string? ModelFixedLink { get; set; }

    public List<ComparisonType> ComparisonTypes { get; } = new List<ComparisonType>();

    public List<ComparedEssential> ComparisonResults { get; } = new List<ComparedEssential>();

    public Dictionary<ComparisonType, AnalogRules> TypeAnalogRules { get; } =
        new Dictionary<ComparisonType, AnalogRules>();

    /// <summary>
    /// Forwards to Node, which starts as null, so Node must be assigned before Attributes is read.
    /// </summary>
    public List<PdmAttribute> Attributes => Node.Attributes;
    /// <summary>
    /// Информация о составе сравненных сборок
    /// </summary>
    public Dictionary<PdmObject, List<CompositionCompareResult>> CompositionCompareResults { get; private set; } =
        new Dictionary<PdmObject, List<CompositionCompareResult>>();
}
