/*
 * Result rows of a rights grant, one per version and subject. Each row carries the subject's type
 * and name, two access levels and an error message and code for that item.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectPrivileges
{
    public class GrantRightsForObjects2OutputDto
    {
        [Column("_ID_VERSION")]
        public int VersionId { get; set; }

        [Column("_ID_SUBJECT")]
        public int SubjectId { get; set; }

        [Column("_SUBJECT_TYPE")]
        public int SubjectType { get; set; }

        [Column("_USERNAME")]
        public string UserName { get; set; }

        /// <summary>
        /// OwnAccessLevel and AccessLevel come from separate columns, _OWN_ACCESSLEVEL and
        /// _ACCESSLEVEL.
        /// </summary>
        [Column("_OWN_ACCESSLEVEL")]
        public int OwnAccessLevel { get; set; }

        [Column("_ACCESSLEVEL")]
        public int AccessLevel { get; set; }

        [Column("_ERRMSG")]
        public string ErrMsg { get; set; }

        [Column("_ERRCODE")]
        public int ErrCode { get; set; }

        [Column("_INDEX")]
        public int Index { get; set; }
    }
}
