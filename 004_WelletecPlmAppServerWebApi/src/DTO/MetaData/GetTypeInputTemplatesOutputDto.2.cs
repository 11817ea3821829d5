/*
 * Holds one row tying an input template to an attribute of a type as three integer ids;
 * GetLinkAttrInputTemplatesOutputDto is the link-level counterpart.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.MetaData;

public class GetTypeInputTemplatesOutputDto
{
    [Column("_TYPE_ID")]
    public int TypeId { get; set; }

    [Column("_ATTR_ID")]
    public int AttributeId { get; set; }

    [Column("_TEMPLATE_ID")]
    public int TemplateId { get; set; }
}
