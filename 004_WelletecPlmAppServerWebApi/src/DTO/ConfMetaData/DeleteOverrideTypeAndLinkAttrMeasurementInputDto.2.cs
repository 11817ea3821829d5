namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData
{
    /// <summary>
    /// Identifies a link-level unit override by link id, attribute and unit. MeasureGuid is a
    /// string and is not format-checked here.
    /// </summary>
    public sealed class DeleteOverrideTypeAndLinkAttrMeasurementInputDto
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
        /// Идентификатор единицы измерения
        /// </summary>
        public string MeasureGuid { get; set; }
    }
}
