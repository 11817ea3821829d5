/*
 * Result rows of a rights revoke, per version and subject. They have the same identity and error
 * columns as the grant result but carry no access levels.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectPrivileges
{
    public class RevokeRightsForObjects2OutputDto
    {
        [Column("_ID_VERSION")]
        public int VersionId { get; set; }

        [Column("_ID_SUBJECT")]
        public int SubjectId { get; set; }

        [Column("_SUBJECT_TYPE")]
        public int SubjectType { get; set; }

        [Column("_USERNAME")]
        public string UserName { get; set; }

        [Column("_ERRMSG")]
        public string ErrMsg { get; set; }

        [Column("_ERRCODE")]
        public int ErrCode { get; set; }

        /// <summary>
        /// Index is read as an int from _INDEX, as in the grant result.
        /// </summary>
        [Column("_INDEX")]
        public int Index { get; set; }
    }
}
