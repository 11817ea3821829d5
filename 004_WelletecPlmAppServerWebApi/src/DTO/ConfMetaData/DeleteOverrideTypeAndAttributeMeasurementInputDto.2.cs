namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData
{
    /// <summary>
    /// Identifies a type-level unit override by type, attribute and unit. MeasureGuid is a string,
    /// so its format is not validated at binding.
    /// </summary>
    public sealed class DeleteOverrideTypeAndAttributeMeasurementInputDto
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
        /// Идентификатор единицы измерения
        /// </summary>
        public string MeasureGuid { get; set; }
    }
}
