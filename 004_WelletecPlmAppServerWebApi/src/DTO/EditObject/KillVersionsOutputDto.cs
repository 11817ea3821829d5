using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.EditObject
{
    /// <summary>
    /// Dao
    /// </summary>
    public class KillVersionsOutputDto
    {
        /// <summary>
        /// Идентификатор версии объекта
        /// </summary>
        [Column("_ID_VERSION")]
        public int IdVersion { get; set; }

        /// <summary>
        /// Идентификатор типа объекта
        /// </summary>
        [Column("_ID_TYPE")]
        public int IdType { get; set; }

        /// <summary>
        /// Идентификатор объекта
        /// </summary>
        [Column("_PRODUCT")]
        public string Product { get; set; }

        /// <summary>
        /// Версия объекта
        /// </summary>
        [Column("_VERSION")]
        public string Version { get; set; }

        /// <summary>
        /// Код ошибки
        /// </summary>
        [Column("_ERR_CODE")]
        public int ErrCode { get; set; }

        /// <summary>
        /// Сообщение об ошибке
        /// </summary>
        [Column("_ERR_MSG")]
        public string ErrMsg { get; set; }
    }
}
