namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData
{
    /// <summary>
    /// Both ids are ints and default to zero when missing from the body.
    /// </summary>
    public class RemoveSignRoleFromGroupInputDto
    {
        /// <summary>
        /// Идентификатор группы
        /// </summary>
        public int GroupId { get; set; }
        /// <summary>
        /// Идентификатор роли
        /// </summary>   
        public int RoleId { get; set; }
    }
}
