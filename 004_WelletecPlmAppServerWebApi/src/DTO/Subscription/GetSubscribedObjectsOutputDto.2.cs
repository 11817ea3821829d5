using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.Subscription
{
    /// <summary>
    /// Выходной DTO GetSubscribedObjects.
    /// </summary>
    public class GetSubscribedObjectsOutputDto
    {
        /// <summary>
        /// Идентификатор.
        /// </summary>
        [Column("_ID_VERSION")]
        public int VersionId { get; set; }

        /// <summary>
        /// Тип.
        /// </summary>
        [Column("_TYPE")]
        public string Type { get; set; }

        /// <summary>
        /// Состояние объекта.
        /// </summary>
        [Column("_STATE")]
        public string State { get; set; }

        /// <summary>
        /// Имя объекта.
        /// </summary>
        [Column("_PRODUCT")]
        public string Product { get; set; }

        /// <summary>
        /// Версия объекта.
        /// </summary>
        [Column("_VERSION")]
        public string Version { get; set; }

        /// <summary>
        /// Уровень доступа к объекту.
        /// </summary>
        [Column("_ACCESSLEVEL")]
        public int AccessLevel { get; set; }

        /// <summary>
        /// Признак установки пометки.
        /// </summary>
        [Column("_LABEL")]
        public int Label { get; set; }

        /// <summary>
        /// Псевдоним пометки.
        /// </summary>
        [Column("_LABEL_NAME")]
        public string LabelName { get; set; }

        /// <summary>
        /// Признак, что объект заблокирован.
        /// </summary>
        [Column("_LOCKED")]
        public int Locked { get; set; }
    }
}
