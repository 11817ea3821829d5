namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData
{
    /// <summary>
    /// The role is chosen by id, and only the new name is sent as a value.
    /// </summary>
    public class RenameSignRoleInputDto
    {
        /// <summary>
        /// Идентификатор роли
        /// </summary>
        public int RoleId { get; set; }
        /// <summary>
        /// Новое имя роли
        /// </summary>
        public string NewRoleName { get; set; }
    }
}
