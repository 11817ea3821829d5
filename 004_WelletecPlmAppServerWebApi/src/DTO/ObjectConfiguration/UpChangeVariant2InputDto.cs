namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectConfiguration
{
    /// <summary>
    /// Входные параметры для UpChangeVariant2
    ///<remarks>
    /// <para>Переименовывает или удаляет вариант изменения</para>
    /// <para>Входные параметры:</para>
    /// <para> variantChangeId SQL-идентификатор варианта изменения</para>
    /// <para>newName Если параметр не пустой, то строка, содержащая новое наименование варианта</para>
    /// <para>isBasic Если параметр равен единице, то вариант изменения становится основным, иначе не основным</para>
    /// <para>delete Если параметр равен единице, то вариант удаляется</para>
    ///</remarks>
    /// </summary>
    public class UpChangeVariant2InputDto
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
