namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectPrivileges
{
    public class RevokeRightsForObjects2InputDto
    {
        /// <summary>
        /// Информация об объоектах, на которые осуществляется отзыв прав
        /// </summary>
        public RevokeRightsItemDto[] Objects { get; set; }
    }

    /// <summary>
    /// Same keys as GrantRightsItemDto but without Access; absent ids bind as 0.
    /// </summary>
    public class RevokeRightsItemDto
    {
        public int VersionId { get; set; }

        public int SubjectId { get; set; }

        public int SubjectType { get; set; }
    }
}
