namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.OrgStructure
{
    /// <summary>
    /// Входной DTO SetUnitProperties.
    /// </summary>
    public class SetUnitPropertiesInputDto
    {
        /// <summary>
        /// Идентификатор подразделения.
        /// </summary>
        public int UnitId { get; set; }

        /// <summary>
        /// Номер телефона и/или факса.
        /// </summary>
        public string Phone { get; set; }

        /// <summary>
        /// URL-адрес страницы подразделения или его владельца.
        /// </summary>
        public string WebPage { get; set; }

        /// <summary>
        /// Дополнительная информация о подразделении.
        /// </summary>
        public string Notes { get; set; }
    }
}
