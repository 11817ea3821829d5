/*
 * Holds one row linking a type id, an attribute id and a template id, all three plain ints.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.MetaData
{
    public class GetTypeInputTemplatesOutputDto
    {
        [Column("_TYPE_ID")]
        public int TypeId { get; set; }

        [Column("_ATTR_ID")]
        public int AttributeId { get; set; }

        [Column("_TEMPLATE_ID")]
        public int TemplateId { get; set; }
    }
}
