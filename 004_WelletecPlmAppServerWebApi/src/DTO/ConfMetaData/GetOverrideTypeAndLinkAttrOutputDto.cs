using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData
{
    /// <summary>
    /// Row shape for link-level attribute overrides, mapped by Column names. OnlyListItems is a
    /// short, compared with a bool on input, so nonzero means restricted. TypeTypeLinkId, not
    /// TypeTypeAttributeLinkId, is the key the delete and set DTOs use.
    /// </summary>
    public sealed class GetOverrideTypeAndLinkAttrOutputDto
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
        /// Значение по умолчанию
        /// </summary>
        [Column("_DEFAULT")]
        public string DefaultValue { get; set; }
        
        /// <summary>
        /// Список значений
        /// </summary>
        [Column("_LIST")]
        public string List { get; set; }

        /// <summary>
        /// Ограничивать выбор значений списком
        /// </summary>
        [Column("_ONLYLISTITEMS")]
        public short OnlyListItems { get; set; }
        
        /// <summary>
        /// Описание
        /// </summary>
        [Column("_DESCRIPTION")]
        public string Description { get; set; }
    }
}
