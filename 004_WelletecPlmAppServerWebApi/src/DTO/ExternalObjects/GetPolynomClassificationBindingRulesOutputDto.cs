/*
 * Holds one polynom classification binding rule: an id, the group and concept names, and the rule
 * text. Unlike the type rule row, it has no Order.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ExternalObjects;

public class GetPolynomClassificationBindingRulesOutputDto
{
    [Column("_ID")]
    public int Id { get; set; }
    [Column("_GROUP_NAME")]
    public string GroupName { get; set; }
    [Column("_CONCEPT_NAME")]
    public string ConceptName { get; set; }
    [Column("_BINDING_RULE")]
    public string BindingRule { get; set; }
}
