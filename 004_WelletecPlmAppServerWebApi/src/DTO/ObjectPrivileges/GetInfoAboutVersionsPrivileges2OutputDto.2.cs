using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectPrivileges
{
    /// <summary>
    /// Информация о привилегиях на версиях объектов
    /// </summary>
    public class GetInfoAboutVersionsPrivileges2OutputDto
    {
        /// <summary>
        /// ИД версии
        /// </summary>
        [Column("_ID_VERSION")]
        public int IdVersion { get; set; }
        
        /// <summary>
        /// ИД сущности в контексте которой выполняется запрос (ИД пользователя, его роли либо должности)
        /// </summary>
        [Column("_ID")]
        public int Id { get; set; }

        /// <summary>
        /// Имя сущности в контексте которой выполняется запрос (пользователя, его роли либо должности)
        /// </summary>
        [Column("_NAME")]
        public string Name { get; set; }

        /// <summary>
        /// Полное имя сущности в контексте которой выполняется запрос (если запрос выполняется в контексте пользователя)
        /// Имя сущности в контексте которой выполняется запрос (если запрос выполняется в контексте роли либо должности)
        /// </summary>
        [Column("_FULLNAME")]
        public string FullName { get; set; }

        /// <summary>
        /// Уровень доступа
        /// </summary>
        [Column("_ACCESSLEVEL")]
        public int AccessLevel { get; set; }

        /// <summary>
        /// Уровень доступа по умолчанию
        /// </summary>
        [Column("_DEFACCESSLEVEL")]
        public int DefAccessLevel { get; set; }

        /// <summary>
        /// Максимальный уровень доступа
        /// </summary>
        [Column("_MAXACCESSLEVEL")]
        public int MaxAccessLevel { get; set; }

        /// <summary>
        /// Уровень доступа, назначенный сущности в контексте которой выполняется запрос
        /// </summary>
        [Column("_APPOINTEDACCESSLEVEL")]
        public int AppointedAccessLevel { get; set; }

        /// <summary>
        /// ИД метки
        /// </summary>
        [Column("_LABEL")]
        public int Label { get; set; }

        /// <summary>
        /// Имя метки
        /// </summary>
        [Column("_LABEL_NAME")]
        public string LabelName { get; set; }

        /// <summary>
        /// Тип субъекта прав в контексте которого выполняется запрос
        /// </summary>
        [Column("_TYPE")]
        public int Type { get; set; }
    }
}
