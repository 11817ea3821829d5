namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData
{
    /// <summary>
    /// Sets a type-level unit override by names. MeasureGuid is an unchecked string.
    /// MeasureIsDefault is read back from the _DEFAULTMEASURE column.
    /// </summary>
    public sealed class SetOverrideTypeAndAttributeMeasurementInputDto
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
        /// Guid ЕИ
        /// </summary>
        public string MeasureGuid { get; set; }
        
        /// <summary>
        /// Признак размножения
        /// </summary>
        public bool MeasureIsDefault { get; set; }
    }
}
