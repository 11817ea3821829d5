/*
 * One link row for an attribute query, giving the id and name of the parent, the link and the
 * child.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData
{
    public class GetAttrLinksOutputDto
    {
        [Column("_ID_PARENT")]
        public int ParentId { get; set; }

        [Column("_PARENT_NAME")]
        public string ParentName { get; set; }

        [Column("_ID_LINK")]
        public int LinkId { get; set; }

        [Column("_LINK_NAME")]
        public string LinkName { get; set; }

        [Column("_ID_CHILD")]
        public int ChildId { get; set; }

        [Column("_CHILD_NAME")]
        public string ChildName { get; set; }

        /// <summary>
        /// Inherited and LinksMetaType are plain ints here, though GetAllTypeLinksOutputDto types
        /// _LINKS_META_TYPE as the LinksMetaTypes enum.
        /// </summary>
        [Column("_INHERITED")]
        public int Inherited { get; set; }

        [Column("_LINKS_META_TYPE")]
        public int LinksMetaType { get; set; }
    }
}
