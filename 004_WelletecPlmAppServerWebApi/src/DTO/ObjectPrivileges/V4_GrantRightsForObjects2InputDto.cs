using AppServer.Contracts.Enums.ObjectInfo.Accesses;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectPrivileges
{
    /// <summary>
    /// Objects is null when absent from the request.
    /// </summary>
    public class GrantRightsForObjects2InputDto
    {
        /// <summary>
        /// Информация об объоектах, на которые осуществляется грант прав
        /// </summary>
        public GrantRightsItemDto[] Objects { get; set; }
    }

    public class GrantRightsItemDto
    {
        /// <summary>
        /// Absent ids bind as 0; nothing here rejects them.
        /// </summary>
        public int VersionId { get; set; }

        public int SubjectId { get; set; }

        public int SubjectType { get; set; }

        /// <summary>
        /// Тип доступа. <see cref="ObjectAccessLevels"/>
        /// </summary>
        public int Access { get; set; }
    }
}
