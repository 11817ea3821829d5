/*
 * Holds one row of BO link quantity binding rules: an id, the BO property name, an Order and the
 * rule text, each tied to a result column by Column.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ExternalObjects;

public class GetBOLinkQuantityBindingRulesOutputDto
{
    [Column("_ID")]
    public int Id { get; set; }
    [Column("_BO_PROPERTY_NAME")]
    public string BoPropertyName { get; set; }
    [Column("_ORDER")]
    public int Order { get; set; }
    [Column("_BINDING_RULE")]
    public string BindingRule { get; set; }
}
