/*
 * Holds one linked-object row keyed by version, with type and state as names plus an _ASSEMBLY
 * string. Each property is bound to its result column through the Column attribute.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo;

public class GetLinkedObjectsExOutputDto
{
    [Column("_ID_VERSION")]
    public int VersionId { get; set; }

    [Column("_TYPE")]
    public string Type { get; set; }
  
    [Column("_DOCUMENT")]
    public int Document { get; set; }

    [Column("_STATE")]
    public string State { get; set; }

    [Column("_PRODUCT")]
    public string Product { get; set; }

    [Column("_VERSION")]
    public string Version { get; set; }

    [Column("_ASSEMBLY")]
    public string Assembly { get; set; }

    /// <summary>
    /// The bounds are non-nullable, so an unassigned value reads as 0.
    /// </summary>
    [Column("_MIN_QUANTITY")]
    public double MinQuantity { get; set; }

    [Column("_MAX_QUANTITY")]
    public double MaxQuantity { get; set; }


    [Column("_ID_MEASURE")]
    public string MeasureId { get; set; }

    /// <summary>
    /// UsAge reads the same _USAGE column that other DTOs here expose as Usage.
    /// </summary>
    [Column("_USAGE")]
    public int UsAge { get; set; }

    [Column("_ACCESSLEVEL")]
    public int AccessLevel { get; set; }

    [Column("_LABEL")]
    public int Label { get; set; }

    [Column("_LABEL_NAME")]
    public string LabelName { get; set; }

    [Column("_LOCKED")]
    public int Locked { get; set; }
}
