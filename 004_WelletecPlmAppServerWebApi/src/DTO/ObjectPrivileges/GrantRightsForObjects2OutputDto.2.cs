using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectPrivileges
{
    /// <summary>
    /// One result row per request item; ErrCode and ErrMsg report a failure for that item alone.
    /// </summary>
    public class GrantRightsForObjects2OutputDto
    {
        /// <summary>
        /// ИД версии
        /// </summary>
        [Column("_ID_VERSION")]
        public int VersionId { get; set; }

        /// <summary>
        /// ИД субъекта прав
        /// </summary>
        [Column("_ID_SUBJECT")]
        public int SubjectId { get; set; }

        /// <summary>
        /// Тип субъекта прав
        /// </summary>
        [Column("_SUBJECT_TYPE")]
        public int SubjectType { get; set; }

        /// <summary>
        /// Имя субъекта прав
        /// </summary>
        [Column("_USERNAME")]
        public string UserName { get; set; }

        /// <summary>
        /// Уровень доступа отозванный непосредственно у сущности в контексте которой выполняется запрос
        /// </summary>
        [Column("_OWN_ACCESSLEVEL")]
        public int OwnAccessLevel { get; set; }

        /// <summary>
        /// Уровень доступа назначенный непосредственно сущности в контексте которой выполняется запрос
        /// </summary>
        [Column("_ACCESSLEVEL")]
        public int AccessLevel { get; set; }

        /// <summary>
        /// Сообщение об ошибке
        /// </summary>
        [Column("_ERRMSG")]
        public string ErrMsg { get; set; }

        /// <summary>
        /// Код ошибки
        /// </summary>
        [Column("_ERRCODE")]
        public int ErrCode { get; set; }

        /// <summary>
        /// Индекс записи в исходном наборе
        /// </summary>
        [Column("_INDEX")]
        public int Index { get; set; }
    }
}
