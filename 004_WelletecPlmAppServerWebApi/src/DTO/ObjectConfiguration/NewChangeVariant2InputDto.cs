namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectConfiguration
{
    /// <summary>
    /// Входные параметры для NewChangeVariant2
    /// <remarks>
    /// Создает новый вариант изменения в заданной группе изменений
    /// Входные параметры:
    /// id SQL-идентификатор группы изменений, для которой создается вариант изменения
    /// nameVar строка, содержащая наименование создаваемого варианта изменения 
    /// linkFirstVariantId SQL-идентификатор связи состава, с которой должен быть связан вариант изменения
    /// </remarks>
    /// </summary>
    public class NewChangeVariant2InputDto
    {
        /// <summary>
        /// SQL-идентификатор группы изменений, для которой создается вариант изменения
        /// </summary>
        public int ChangeGroupId { get; set; }

        /// <summary>
        /// Строка, содержащая наименование создаваемого варианта изменения 
        /// </summary>
        public string ChangeVariantName { get; set; }

        /// <summary>
        /// SQL-идентификатор связи состава, с которой должен быть связан вариант изменения
        /// </summary>
        public int LinkFirstVariantId { get; set; }

        /// <summary>
        /// Основной ли вариант
        /// </summary>
        public bool IsBasic { get; set; }
    }
}
