namespace Welletec.Plm.AppServer.WebApi.DTO.EditObject
{
    /// <summary>
    /// Echoes the input keys so that each result can be matched to its request.
    /// </summary>
    public sealed class DeleteLinkEntriesAttributeValuesOutputDto
    {
        /// <summary>
        /// Результат операции успешен?
        /// </summary>
        public bool IsSuccess { get; set; }

        /// <summary>
        /// Текст ошибки, возникшей при выполнении метода
        /// </summary>
        public string ErrorMessage { get; set; }

        /// <summary>
        /// Идентификатор вхождения, для котрого был обработан метод
        /// </summary>
        public int LinkEntryId { get; set; }

        /// <summary>
        /// Имя атрибута, для которого был обработан метод
        /// </summary>
        public string AttributeName { get; set; }
    }
}
