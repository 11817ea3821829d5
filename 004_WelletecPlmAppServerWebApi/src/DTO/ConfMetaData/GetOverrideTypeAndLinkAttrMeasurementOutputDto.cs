using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData
{
    /// <summary>
    /// Row shape for link-level unit overrides, mapped by Column names. TypeTypeLinkId and
    /// TypeTypeAttributeLinkId are different keys: the first identifies the link, the second the
    /// override row itself. Only the first is what the delete and set DTOs accept.
    /// </summary>
    public sealed class GetOverrideTypeAndLinkAttrMeasurementOutputDto
    {
        /// <summary>
        /// Идентификатор типa
        /// </summary>
        [Column("_TYPEANDTYPEID")] 
        public int TypeTypeLinkId { get; set; }

        /// <summary>
        /// Идентификатор атрибута
        /// </summary>
        [Column("_ATTRID")] 
        public int AttributeId { get; set; }

        /// <summary>
        /// Имя атрибута
        /// </summary>
        [Column("_ATTRNAME")] 
        public string AttributeName { get; set; }
        
        /// <summary>
        /// идентификатор в таблице TYPESANDLINKATTR
        /// </summary>
        [Column("_TYPESANDLINKATTRID")] 
        public int TypeTypeAttributeLinkId { get; set; }
        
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
