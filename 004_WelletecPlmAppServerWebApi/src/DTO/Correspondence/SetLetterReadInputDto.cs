namespace Welletec.Plm.AppServer.WebApi.DTO.Correspondence
{
    public class SetLetterReadInputDto
    {
        /// <summary>
        /// Рекомендуется указывать, уже что может быть наследованная роль
        /// </summary>
        public int? RoleId { get; set; }
        /// <summary>
        /// IsRead carries the target value, so the same request both marks and unmarks a letter.
        /// </summary>
        public bool IsRead { get; set; }
    }
}
