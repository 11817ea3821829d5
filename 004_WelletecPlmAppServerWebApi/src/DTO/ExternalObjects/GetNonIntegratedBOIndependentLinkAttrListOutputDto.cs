/*
 * Holds one independent link attribute of a non-integrated BO: a row id, the link id and name, and
 * the attribute id, name and AttributeTypes type. It has the same columns as the dependent link
 * attribute row.
 */
using Welletec.Plm.AppServer.WebApi.Enums;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ExternalObjects;

public class GetNonIntegratedBOIndependentLinkAttrListOutputDto
{
        [Column("_ID")]
        public int Id { get; set; }
        [Column("_LINK_ID")]
        public int LinkId { get; set; }
        [Column("_LINK_NAME")]
        public string LinkName { get; set; }
        [Column("_ATTR_ID")]
        public int AttributeId { get; set; }
        [Column("_ATTR_NAME")]
        public string AttributeName { get; set; }
        [Column("_ATTR_TYPE")]
        public AttributeTypes AttributeType { get; set; }
}
