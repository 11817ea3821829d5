namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectConfiguration
{
    /// <summary>
    /// Входные параметры для UpChangeGroup
    /// </summary>
    public sealed class UpChangeGroupInputDto
    {
        /// <summary>
        /// Id SQL-идентификатор группы изменений
        /// </summary>
        public int ChangeGroupId { get; set; }

        /// <summary>
        /// Если параметр не пустой, то строка, содержащая новое наименование группы изменений
        /// </summary>
        public string NewName { get; set; }

        /// <summary>
        /// Если параметр равен истине, то группа изменений удаляется
        /// </summary>
        public bool Delete { get; set; }
    }
}
