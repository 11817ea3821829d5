namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectConfiguration
{
    /// <summary>
    /// Входные параметры для UpChangeVariant
    ///</summary>
    public sealed class UpChangeVariantInputDto
    {
        /// <summary>
        /// SQL-идентификатор варианта изменений
        /// </summary>
        public int ChangeVariantId { get; set; }

        /// <summary>
        /// Если параметр не пустой, то строка, содержащая новое наименование группы варианта
        /// </summary>
        public string NewName { get; set; }

        /// <summary>
        /// Если параметр равен истине, то вариант изменения становится основным, иначе не основным
        /// </summary>
        public bool IsBasic { get; set; }

        /// <summary>
        /// Если параметр равен истине, то вариант удаляется
        /// </summary>
        public bool Delete { get; set; }
    }
}
