/*
 * Holds one row of BO type binding rules, with the same columns as the independent link attribute
 * rule row: id, Order, group name, concept name and rule text.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ExternalObjects;

public class GetBOTypeBindingRulesOutputDto
{
    [Column("_ID")]
    public int Id { get; set; }
    [Column("_ORDER")]
    public int Order { get; set; }
    [Column("_GROUP_NAME")]
    public string GroupName { get; set; }
    [Column("_CONCEPT_NAME")]
    public string ConceptName { get; set; }
    [Column("_BINDING_RULE")]
    public string BindingRule { get; set; }
}
