/*
 * Batch revoke request, shaped like the grant request but with no access level on each item.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectPrivileges
{
    public class RevokeRightsForObjects2InputDto
    {
        /// <summary>
        /// Result rows refer back to positions in this array through Index.
        /// </summary>
        public RevokeRightsItemDto[] Objects { get; set; }
    }

    public class RevokeRightsItemDto
    {
        public int VersionId { get; set; }
        public int SubjectId { get; set; }
        public int SubjectType { get; set; }
    }
}
