using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo
{
    /// <summary>
    /// Дто ответа
    /// </summary>
    public class GetLObjsOutputDto
    {
        /// <summary>
        /// Ид связи
        /// </summary>
        [Column("_ID_LINK")]
        public int IdLink { get; set; }

        /// <summary>
        /// Ид версии
        /// </summary>
        [Column("_ID_VERSION")]
        public int IdVersion { get; set; }

        /// <summary>
        /// Ид типа
        /// </summary>
        [Column("_ID_TYPE")]
        public int IdType { get; set; }
        
        /// <summary>
        /// Наименование объекта
        /// </summary>
        [Column("_PRODUCT")]
        public string Product { get; set; }

        /// <summary>
        /// Номер версии объекта
        /// </summary>
        [Column("_VERSION")]
        public string Version { get; set; }

        /// <summary>
        /// Ид состояния
        /// </summary>
        [Column("_ID_STATE")] 
        public int IdState { get; set; }
        
        /// <summary>
        /// Ид типа связи
        /// </summary>
        [Column("_ID_LINKTYPE")]
        public int IdLinkType { get; set; }

        /// <summary>
        /// Минимальное кол-во
        /// </summary>
        [Column("_MIN_QUANTITY")]
        public double? MinQuantity { get; set; }

        /// <summary>
        /// Максимальное кол-во
        /// </summary>
        [Column("_MAX_QUANTITY")]
        public double? MaxQuantity { get; set; }

        /// <summary>
        /// Уровень доступа
        /// </summary>
        /// <remarks>
        /// 0 - нет доступа, 1 - на чтение, 2 - редактирование
        /// </remarks>
        [Column("_ACCESSLEVEL")]
        public int AccessLevel { get; set; }
        
        /// <summary>
        /// Ид метки
        /// </summary>
        [Column("_LABEL")]
        public int Label { get; set; }

        /// <summary>
        /// Наименование метки
        /// </summary>
        [Column("_LABEL_NAME")]
        public string LabelName { get; set; }
        
        /// <summary>
        /// Ид блокировки
        /// </summary>
        [Column("_ID_LOCK")]
        public int IdLock { get; set; }
        
        /// <summary>
        /// Новая связь (1 - чек аута)
        /// </summary>
        [Column("_IS_NEW")] 
        public int IsNew { get; set; }
    }
}
