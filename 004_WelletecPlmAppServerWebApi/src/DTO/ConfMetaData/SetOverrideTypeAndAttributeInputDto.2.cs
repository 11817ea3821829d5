namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData
{
    /// <summary>
    /// Sets a type-level attribute override by names. List holds all values in one string separated
    /// by CR LF. OnlyListItems is a bool here but is stored and read back as a short.
    /// </summary>
    public sealed class SetOverrideTypeAndAttributeInputDto
    {
        /// <summary>
        /// Имя типа сущности
        /// </summary>
        public string TypeName { get; set; }
        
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
