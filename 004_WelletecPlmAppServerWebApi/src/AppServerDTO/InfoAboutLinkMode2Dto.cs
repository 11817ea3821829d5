/*
 * Describes one link between a parent and a child object: a link name, then the same id, type,
 * product and version fields for each side.
 */
using Welletec.Plm.Common.Mapping;
using System.Runtime.CompilerServices;

namespace Welletec.Plm.AppServer.WebApi.AppServerDTO
{
    public class InfoAboutLinkMode2Dto
    {
        [Column("_NAME")]
        public string Name { get; set; }
        [Column("_ID_PARENT")]
        public int IdParent { get; set; }
        [Column("_PARENT_TYPE")]
        public string ParentType { get; set; }
        /// <summary>
        /// Product and version are nullable on both sides, while the type names are not.
        /// </summary>
        [Column("_PARENT_PRODUCT")]
        public string? ParentProduct { get; set; }
        [Column("_PARENT_VERSION")]
        public string? ParentVersion { get; set; }
        [Column("_ID_CHILD")]
        public int IdChild { get; set; }
        [Column("_CHILD_TYPE")]
        public string ChildType { get; set; }
        [Column("_CHILD_PRODUCT")]
        public string? ChildProduct { get; set; }
        [Column("_CHILD_VERSION")]
        public string? ChildVersion { get; set; }
    }
}
