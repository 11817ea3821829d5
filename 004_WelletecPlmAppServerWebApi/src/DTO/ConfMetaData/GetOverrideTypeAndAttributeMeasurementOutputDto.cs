using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData
{
    /// <summary>
    /// Row shape for type-level unit overrides, filled by matching the Column names to result
    /// columns. Renaming a property is harmless, but changing a Column name breaks mapping.
    /// MeasureIsDefault maps to the _DEFAULTMEASURE column.
    /// </summary>
    public sealed class GetOverrideTypeAndAttributeMeasurementOutputDto
    {
        /// <summary>
        /// Имя типа
        /// </summary>
        [Column("_TYPENAME")] 
        public string TypeName { get; set; }
        
        /// <summary>
        /// Имя атрибута
        /// </summary>
        [Column("_ATTRNAME")] 
        public string AttributeName { get; set; }
        
        /// <summary>
        /// Признак перегрузки
        /// </summary>
        [Column("_ISOVERRIDE")]
        public bool IsOverride { get; set; }
        
        /// <summary>
        /// Идентификатор ЕИ
        /// </summary>
        [Column("_IDMEASURE")] 
        public int MeasureId { get; set; }
        
        /// <summary>
        /// Guid ЕИ
        /// </summary>
        [Column("_CODEMEASURE")] 
        public string MeasureGuid { get; set; }
        
        /// <summary>
        /// Имя ЕИ
        /// </summary>
        [Column("_NAMEMEASURE")] 
        public string MeasureName { get; set; }
        
        /// <summary>
        /// Признак размножения значения
        /// </summary>
        [Column("_DEFAULTMEASURE")] 
        public bool MeasureIsDefault { get; set; }
    }
}
