/*
 * Pairs a binding rule id, group and concept with an object location string, each read from its
 * tagged column.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo;

public class GetVersionBOLocationDto
{
    [Column("_BINDING_RULE_ID")]
    public int Id { get; set; }
    [Column("_BINDING_RULE_GROUP")]
    public string Group { get; set; }
    [Column("_BINDING_RULE_CONCEPT")]
    public string Concept { get; set; }
    [Column("_OBJECT_LOCATION")]
    public string Location { get; set; }
}
