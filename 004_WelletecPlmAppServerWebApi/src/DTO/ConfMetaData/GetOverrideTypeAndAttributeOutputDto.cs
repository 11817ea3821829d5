using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData
{
    /// <summary>
    /// Row shape for type-level attribute overrides, mapped by Column names. OnlyListItems is a
    /// short here but a bool on the matching input DTO, so readers treat any nonzero value as true.
    /// List holds several values in one string; the input side documents CR LF as the separator.
    /// </summary>
    public sealed class GetOverrideTypeAndAttributeOutputDto
    {
        /// <summary>
        /// Идентификатор в таблице TYPESANDATTR
        /// </summary>
        [Column("_TYPEANDATTRID")] 
        public int TypeAttributeId { get; set; }

        /// <summary>
        /// Идентификатор типа
        /// </summary>
        [Column("_TYPEID")] 
        public int TypeId { get; set; }

        /// <summary>
        /// Имя типа
        /// </summary>
        [Column("_TYPENAME")] 
        public string TypeName { get; set; }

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
