/*
 * Holds one row tying an input template to an attribute of a link between a parent type and a
 * child type; all five columns are integer ids, four for the link and attribute and one for the
 * template.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.MetaData;

public class GetLinkAttrInputTemplatesOutputDto
{
    [Column("_PARENT_TYPE")]
    public int ParentTypeId { get; set; }

    [Column("_CHILD_TYPE")]
    public int ChildTypeId { get; set; }

    [Column("_LINKTYPE")]
    public int LinkTypeId { get; set; }

    [Column("_ATTR_ID")]
    public int AttributeId { get; set; }

    [Column("_TEMPLATE_ID")]
    public int TemplateId { get; set; }
}
