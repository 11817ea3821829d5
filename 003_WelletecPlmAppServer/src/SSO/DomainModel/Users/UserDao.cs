using Welletec.Plm.Common.Mapping;
using System;

namespace Welletec.Plm.AppServer.SSO.DomainModel.Users
{
    /// <summary>
    /// Класс, хранящий пользователя базы данных.
    /// </summary>
    public sealed class UserDao
    {
        /// <summary>
        /// Уникальный идентификатор
        /// </summary>
        [Column("_ID")]
        public int Id { get; set; }

        /// <summary>
        /// Id актера
        /// </summary>
        [Column("_IDACTOR")]
        public int ActorId { get; set; }
        
        /// <summary>
        /// Имя пользователя
        /// </summary>
        [Column("_NAME")]
        public string Login { get; set; }

        /// <summary>
        /// Полное имя
        /// </summary>
        [ColumnNullable("_FULLNAME")]
        public string FullName { get; set; }

        /// <summary>
        /// Email
        /// </summary>
        [ColumnNullable("_MAIL")]
        public string Email { get; set; }
        
        /// <summary>
        /// Путь к рабочему каталогу пользователя на сервере
        /// </summary>
        [Column("_WORKDIR")]
        public string WorkDirectory { get; set; }
        
        /// <summary>
        /// Путь к рабочему каталогу пользователя на локальной машине
        /// </summary>
        [Column("_FILEDIR")]
        public string FileDirectory { get; set; }
        
        /// <summary>
        /// id профиля пользователя
        /// </summary>
        [Column("_PROFILE_ID")]
        public int ProfileId { get; set; }
        
        /// <summary>
        /// Профиль пользователя
        /// </summary>
        [Column("_PROFILE")]
        public string ProfileName { get; set; }

        /// <summary>
        /// Признак того, что пользователь - пользователь операционной системы
        /// -1 - да
        /// 0 - нет
        /// </summary>
        [Column("_WINUSER")]
        public int IsOsUser { get; set; }
        
        /// <summary>
        /// Телефон
        /// </summary>
        [Column("_PHONE")]
        public string Phone { get; set; }

        /// <summary>
        /// Skype
        /// </summary>
        [Column("_SKYPE")]
        public string Skype { get; set; }

        /// <summary>
        /// Имя сервиса мгновенных сообщений
        /// </summary>
        [Column("_IM")]
        public string InstantMessagingService { get; set; }

        /// <summary>
        /// Веб-страницы
        /// </summary>
        [Column("_WEBPAGE")]
        public string WebPage { get; set; }

        /// <summary>
        /// Описание
        /// </summary>
        [Column("_NOTE")]
        public string Description { get; set; }

        /// <summary>
        /// id статуса пользователя
        /// </summary>
        [Column("_STATUS")]
        public int Status { get; set; }

        /// <summary>
        /// id основной должности пользователя
        /// </summary>
        [ColumnNullable("_MAINPOSITION_ID")]
        public int? MainPostId { get; set; }
        
        /// <summary>
        /// Полный путь к основной должности
        /// </summary>
        [ColumnNullable("_PATH")]
        public string FullPathToMainPost { get; set; }

        /// <summary>
        /// Признак того, что пользователь обладает администраторской ролью
        /// -1 - да
        /// 0 - нет
        /// </summary>
        [Column("_IS_ADMIN")]
        public int IsAdmin { get; set; }

        /// <summary>
        /// Признак того, что пользователь с данным именем отсутствует в базе данных
        /// -1 - если отсутствует (фиктивный), 0 - если присутствует (настоящий)
        /// </summary>
        [Column("_IS_MISSING_USER")]
        public int IsMissingUser { get; set; }

        /// <summary>
        /// Признак того, что для пользователя задан пароль
        /// </summary>
        [Column("_HAS_PASSWORD")]
        public int HasPassword { get; set; }

        /// <summary>
        /// Глобально-уникальный идентификатор пользователя
        /// </summary>
        [Column("_GUID")]
        public string Guid { get; set; }

        /// <summary>
        /// Пользовательский каталог
        /// </summary>
        [Column("_USERDIR")]
        public string UserDirectory { get; set; }

        /// <summary>
        /// Дата последнего входа пользователя в систему
        /// </summary>
        [Column("_LAST_LOGIN_DATE")]
        public DateTime LastLoginDate { get; set; }

        /// <summary>
        /// Глобально-уникальный идентификатор SSO-пользователя
        /// </summary>
        [Column("_SSO_GUID")]
        public string SSOGuid { get; set; }

        /// <summary>
        /// Shows only the login. IsOsUser, IsAdmin and IsMissingUser use -1 for yes and 0 for no,
        /// as their comments state, so convert them with a non-zero test rather than == 1. Guid and
        /// SSOGuid arrive as strings and must be parsed before use as System.Guid.
        /// </summary>
        public override string ToString() => Login;

        /// <summary>
        /// MemberwiseClone makes a shallow copy. Every member is a value type, a nullable int, a
        /// DateTime or an immutable string, so changing the clone never affects the original. A
        /// reference-type member such as a list would be shared by both copies.
        /// </summary>
        public UserDao Clone() => (UserDao) MemberwiseClone();
    }
}
