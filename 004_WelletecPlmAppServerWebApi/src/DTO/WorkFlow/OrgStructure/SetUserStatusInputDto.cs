namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.OrgStructure
{
    /// <summary>
    /// Входной DTO SetUserStatus.
    /// </summary>
    public class SetUserStatusInputDto
    {
        /// <summary>
        /// Идентификатор пользователя.
        /// </summary>
        public int UserId { get; set; }

        /// <summary>
        /// Статус пользователя. 0 - активный, 1 - блокированный.
        /// </summary>
        public int Status { get; set; }
    }
}
