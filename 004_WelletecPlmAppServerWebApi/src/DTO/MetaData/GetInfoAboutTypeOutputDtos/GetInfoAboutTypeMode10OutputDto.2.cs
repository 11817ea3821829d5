/*
 * One row made of a name, an object attribute name and an attribute type; each property's Column
 * attribute holds its underscore-prefixed column name, and AttrType is typed as the AttributeTypes
 * enum.
 */
using Welletec.Plm.AppServer.WebApi.Enums;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.MetaData.GetInfoAboutTypeOutputDtos
{
    public class GetInfoAboutTypeMode10OutputDto
    {
        [Column("_NAME")]
        public string Name { get; set; }

        [Column("_OBJECTATTRIBUTENAME")]
        public string ObjectAttributeName { get; set; }

        [Column("_ATTRTYPE")]
        public AttributeTypes AttrType { get; set; }
    }
}
