namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData
{
    /// <summary>
    /// Sets a link-level unit override keyed by TypeTypeLinkId, not by type name. MeasureGuid is an
    /// unchecked string.
    /// </summary>
    public sealed class SetOverrideTypeAndLinkAttrMeasurementInputDto
    {
        /// <summary>
        /// Идентификатор типа и связи
        /// </summary>
        public int TypeTypeLinkId { get; set; }
        
        /// <summary>
        /// Имя атрибута
        /// </summary>
        public string AttributeName { get; set; }
        
        /// <summary>
        /// Guid единицы измерения
        /// </summary>
        public string MeasureGuid { get; set; }
        
        /// <summary>
        /// Признак размножения
        /// </summary>
        public bool MeasureIsDefault { get; set; }
    }
}
