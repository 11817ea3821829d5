/*
 * Holds one row that joins a BO link binding rule with its quantity binding rule: the child type
 * and the link (each by id and name), a quantity flag, the BO property name, an Order and both
 * rule texts. Each property is tied to its result column by Column.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ExternalObjects;

public class GetBOLinkAndQuantityBindingRulesOutputDto
{
    [Column("_TYPE_AND_TYPE_ID")]
    public int TypeAndTypeId { get; set; }
    [Column("_CHILD_ID")]
    public int ChildId { get; set; }
    [Column("_CHILD_NAME")]
    public string ChildName { get; set; }
    [Column("_LINK_ID")]
    public int LinkId { get; set; }
    [Column("_LINK_NAME")]
    public string LinkName { get; set; }
    [Column("_IS_QUANTITY")]
    public bool IsQuantity { get; set; }
    [Column("_LINK_BINDING_RULE")]
    public string LinkBindingRule { get; set; }
    [Column("_BO_PROPERTY_NAME")]
    public string BoPropertyName { get; set; }
    /// <summary>
    /// Order is the only nullable number in this row, so it can stay null, while TypeAndTypeId,
    /// ChildId and LinkId fall back to 0 when they are not set.
    /// </summary>
    [Column("_ORDER")]
    public int? Order { get; set; }
    [Column("_QUANTITY_BINDING_RULE")]
    public string QuantityBindingRule { get; set; }
}
