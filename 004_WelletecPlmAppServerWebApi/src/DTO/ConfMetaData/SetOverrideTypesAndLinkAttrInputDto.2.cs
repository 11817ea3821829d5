namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData
{
    /// <summary>
    /// Sets a link-level attribute override keyed by TypeTypeLinkId. List values are joined with CR
    /// LF in one string. OnlyListItems is read back as a short.
    /// </summary>
    public sealed class SetOverrideTypesAndLinkAttrInputDto
    {
        /// <summary>
        /// Идентификатор типa
        /// </summary>
        public int TypeTypeLinkId { get; set; }

        /// <summary>
        /// Имя атрибута
        /// </summary>
        public string AttributeName { get; set; }
        
        /// <summary>
        /// Значение по умолчанию
        /// </summary>
        public string DefaultValue { get; set; }
        
        /// <summary>
        /// Список значений (через Chr(13) + Chr(10))
        /// </summary>
        public string List { get; set; }
        
        /// <summary>
        /// Признак ограничения выбора значений списком
        /// </summary>
        public bool OnlyListItems { get; set; }
        
        /// <summary>
        /// Описание атрибута
        /// </summary>
        public string Description { get; set; }
    }
}
