/*
 * Describes one link of a tree as three ints: the link id and the ids of its parent and child,
 * each tagged with its column name.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo
{
    public class GetFullTreeOutputDto
    {
        [Column("_ID_LINK")]
        public int IdLink { get; set; }
        [Column("_ID_PARENT")]
        public int IdParent { get; set; }
        [Column("_ID_CHILD")]
        public int IdChild { get; set; }
    }
}
