/*
 * One link row: the link name and id, then the id, type, product and version of the parent and of
 * the child, each tied to a column by a Column attribute.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo.GetInfoAboutLinkOutputDtos
{
    public class V3_GetInfoAboutLinkMode2OutputDto
    {
        [Column("_NAME")]
        public string Name { get; set; }

        /// <summary>
        /// The three ids are ints; every type, product and version value is a string.
        /// </summary>
        [Column("_ID_LINK")]
        public int IdLink { get; set; }

        [Column("_ID_PARENT")]
        public int IdParent { get; set; }

        [Column("_PARENT_TYPE")]
        public string ParentType { get; set; }

        [Column("_PARENT_PRODUCT")]
        public string ParentProduct { get; set; }

        [Column("_PARENT_VERSION")]
        public string ParentVersion { get; set; }

        /// <summary>
        /// The child fields follow the same pattern as the parent fields.
        /// </summary>
        [Column("_ID_CHILD")]
        public int IdChild { get; set; }

        [Column("_CHILD_TYPE")]
        public string ChildType { get; set; }

        [Column("_CHILD_PRODUCT")]
        public string ChildProduct { get; set; }

        [Column("_CHILD_VERSION")]
        public string ChildVersion { get; set; }
    }
}
