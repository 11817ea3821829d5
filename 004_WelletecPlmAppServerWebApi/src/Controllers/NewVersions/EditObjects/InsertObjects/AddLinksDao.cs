/*
 * Maps one result row of the link-creation call onto properties through Column attributes;
 * InsertObjectsService treats ErrorCode 0 as success and then reads LinkId.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.Controllers.NewVersions.EditObjects.InsertObjects
{
    public class AddLinksDao
    {
        [Column("_ID_LINK")]
        public int? LinkId { get; set; }

        [Column("_PARENT_ID")]
        public int ParentId { get; set; }

        [Column("_CHILD_ID")]
        public int ChildId { get; set; }

        [Column("_ID_TYPE_REL")]
        public int? TypeRelId { get; set; }

        [Column("_ID_LINK_TYPE")]
        public int? LinkTypeId { get; set; }

        [Column("_LINK_TYPE")]
        public string LinkType { get; set; }

        /// <summary>
        /// Row position from PrepareComponentsForAddLinks, used to find the object this result
        /// belongs to.
        /// </summary>
        [Column("_INDEX")]
        public int Index { get; set; }

        [Column("_ERRCODE")]
        public int ErrorCode { get; set; }

        [Column("_ERRMSG")]
        public string ErrorMessage { get; set; }
    }
}
