using Welletec.Plm.AppServer.WebApi.Enums;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.MetaData
{
    /// <summary>
    /// One link-attribute row: id, name, attribute type, default, list, system flag, access level
    /// and several int or short flags, each tied to an underscore-prefixed column through its
    /// Column attribute.
    /// </summary>
    public class V3_GetLinkAttrForTypes2OutputDto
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

        [Column("_ACCESSLEVEL")]
        public AccessLevels AccessLevel { get; set; }

        [Column("_ONLYLISTITEMS")]
        public int OnlyListItems { get; set; }

        /// <summary>
        /// IsMapBo and both create flags are plain ints with no enum limiting their values.
        /// </summary>
        [Column("_IS_MAP_BO")]
        public int IsMapBo { get; set; }

        [Column("_ON_CREATE_VERSION")]
        public int OnCreateVersion { get; set; }

        [Column("_ON_CREATE_COPY")]
        public int OnCreateCopy { get; set; }

        /// <summary>
        /// IsOverride is short, unlike the int flags above, so its value must fit in 16 bits.
        /// </summary>
        [Column("_ISOVERRIDE")]
        public short IsOverride { get; set; }
    }
}
