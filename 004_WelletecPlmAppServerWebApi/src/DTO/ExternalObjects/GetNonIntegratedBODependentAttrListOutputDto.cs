/*
 * Holds one dependent attribute of a non-integrated BO: a row id, the attribute id and name, and
 * its AttributeTypes type, each read from the column named in Column.
 */
using Welletec.Plm.AppServer.WebApi.Enums;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ExternalObjects;

public class GetNonIntegratedBODependentAttrListOutputDto
{
        [Column("_ID")]
        public int Id { get; set; }
        [Column("_ATTR_ID")]
        public int AttributeId { get; set; }
        [Column("_ATTR_NAME")]
        public string AttributeName { get; set; }
        [Column("_ATTR_TYPE")]
        public AttributeTypes AttributeType { get; set; }
}
