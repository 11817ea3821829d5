/*
 * Holds one attribute row: an id, a name, a type read as an AttributeTypes enum value, an access
 * level and a System flag kept as an int, each tagged with its column name. Its members and column
 * tags match GetExistsAttributes2OutputDto one for one.
 */
using Welletec.Plm.AppServer.WebApi.Enums;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo
{
	public class GetExistsAttributesOutputDto
    {
        [Column("_ID")]
        public int Id { get; set; }
        [Column("_NAME")]
        public string Name { get; set; }
        [Column("_ATTRTYPE")]
        public AttributeTypes AttrType { get; set; }
        [Column("_ACCESSLEVEL")]
        public int AccessLevel { get; set; }
        [Column("_SYSTEM")]
        public int System { get; set; }
    }
}
