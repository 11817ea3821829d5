/*
 * One attribute-list row: id, name, enum-typed attribute type, default and list text, system and
 * list-only flags, enum-typed access level, a measure id and an alias, each bound to its column by
 * a Column attribute.
 */
using Welletec.Plm.AppServer.WebApi.Enums;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.MetaData
{
    public class V3_GetAttributeList2OutputDto
    {
        [Column("_ID")]
        public int Id { get; set; }

        [Column("_NAME")]
        public string Name { get; set; }

        [Column("_ATTRTYPE")]
        public AttributeTypes AttrType { get; set; }

        [Column("_DEFAULT")]
        public string Default { get; set; }

        [Column("_LIST")]
        public string List { get; set; }

        [Column("_SYSTEM")]
        public int System { get; set; }

        [Column("_ONLYLISTITEMS")]
        public int OnlyListItems { get; set; }

        [Column("_ACCESSLEVEL")]
        public AccessLevels AccessLevel { get; set; }

        /// <summary>
        /// The property name differs from its column: MeasureGuid is filled from _ID_NATURE and is
        /// kept as a string, not a Guid.
        /// </summary>
        [Column("_ID_NATURE")]
        public string MeasureGuid { get; set; }

        [Column("_ALIAS")]
        public string Alias { get; set; }
    }
}
