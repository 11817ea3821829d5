using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.UserSet
{
    /// <summary>
    /// Выходной DTO OpenUserSet(2).
    /// </summary>
    public class OpenUserSet2OutputDto
    {
        /// <summary>
        /// Идентификатор версии объекта.
        /// </summary>
        [Column("_ID_VERSION")]
        public int IdVersion { get; set; }

        /// <summary>
        /// Идентификатор типа.
        /// </summary>
        [Column("_ID_TYPE")]
        public int IdType { get; set; }

        /// <summary>
        /// Идентификатор состояния.
        /// </summary>
        [Column("_ID_STATE")]
        public int IdState { get; set; }

        /// <summary>
        /// Имя объекта.
        /// </summary>
        [Column("_PRODUCT")]
        public string Product { get; set; }

        /// <summary>
        /// Версия.
        /// </summary>
        [Column("_VERSION")]
        public string Version { get; set; }

        /// <summary>
        /// Ревизия.
        /// </summary>
        [Column("_REVISION")]
        public int Revision { get; set; }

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
        /// Название пометки.
        /// </summary>
        [Column("_LABEL_NAME")]
        public string LabelName { get; set; }

        /// <summary>
        /// Признак, что объект используется в другом объекте
        /// </summary>
        [Column("_HAS_LINK")]
        public int HasLink { get; set; }

        /// <summary>
        /// Идентификатор пользователя, установившего блокировку.
        /// </summary>
        [Column("_ID_LOCK")]
        public int IdLock { get; set; }
    }
}
