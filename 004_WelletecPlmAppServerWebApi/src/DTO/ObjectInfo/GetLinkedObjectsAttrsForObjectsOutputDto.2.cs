/*
 * Describes one parent-to-child link row, pairing the link's ids and link type with the linked
 * object's product, state, quantity and label fields. Each value is tied to a column by the Column
 * attribute.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo;

public class GetLinkedObjectsAttrsForObjectsOutputDto
{
    [Column("_ID_LINK")]
    public int LinkId { get; set; }
    
    [Column("_ID_PARENT")]
    public int ParentId { get; set; }

    [Column("_ID_CHILD")]
    public int ChildId { get; set; }

    [Column("_ID_LINK_TYPE")]
    public int LinkTypeId { get; set; }

    [Column("_LINK_TYPE_NAME")]
    public string LinkTypeName { get; set; }

    [Column("_ID_TYPE")]
    public int TypeId { get; set; }

    [Column("_PRODUCT")]
    public string Product { get; set; }

    [Column("_VERSION")]
    public string Version { get; set; }
    
    [Column("_ID_STATE")]
    public int StateID { get; set; }

    /// <summary>
    /// These bounds are plain doubles and cannot represent a missing value.
    /// </summary>
    [Column("_MIN_QUANTITY")]
    public double MinQuantity { get; set; }

    [Column("_MAX_QUANTITY")]
    public double MaxQuantity { get; set; }

    [Column("_ACCESSLEVEL")]
    public int AccessLevel { get; set; }

    [Column("_LABEL")]
    public int Label { get; set; }

    [Column("_LABEL_NAME")]
    public string LabelName { get; set; }

    [Column("_ID_LOCK")]
    public int LockId { get; set; }

    /// <summary>
    /// Link1Id reads _ID_LINK_1, a column separate from the _ID_LINK value held in LinkId.
    /// </summary>
    [Column("_ID_LINK_1")]
    public int Link1Id { get; set; }

}
