/*
 * Batch grant request with one item for each version, subject and access level.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectPrivileges
{
    public class GrantRightsForObjects2InputDto
    {
        /// <summary>
        /// GrantRightsForObjects2OutputDto.Index points back to a record's position in the source
        /// set, so the order of items here matters.
        /// </summary>
        public GrantRightsItemDto[] Objects { get; set; }
    }

    public class GrantRightsItemDto
    {
        public int VersionId { get; set; }
        
        public int SubjectId { get; set; }
        
        public int SubjectType { get; set; }

        public int Access { get; set; }
    }
}
