/*
 * Holds one row of BO independent link attribute binding rules. Each property is paired with a
 * result column name by the Column attribute: an id, an Order, the group and concept names, and
 * the rule text.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ExternalObjects;

public class GetBOIndependentLinkAttrBindingRulesOutputDto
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
