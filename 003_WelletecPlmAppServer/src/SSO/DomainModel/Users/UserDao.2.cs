using Welletec.Plm.Common.Mapping;
using System;

namespace Welletec.Plm.AppServer.SSO.DomainModel.Users
{
    /// <summary>
    /// Пользователь
    /// </summary>
    public sealed class UserDao
    {
        /// <summary>
        /// ИД
        /// </summary>
        [Column("_ID")]
        public int Id { get; set; }

        /// <summary>
        /// ИД субъекта
        /// </summary>
        [Column("_IDACTOR")]
        public int ActorId { get; set; }

        /// <summary>
        /// Логин
        /// </summary>
        [Column("_NAME")]
        public string Login { get; set; }

        /// <summary>
        /// Полное имя
        /// </summary>
        [ColumnNullable("_FULLNAME")]
        public string FullName { get; set; }

        /// <summary>
        /// Адрес эл. почты
        /// </summary>
        [ColumnNullable("_MAIL")]
        public string Email { get; set; }

        /// <summary>
        /// Рабочий каталог
        /// </summary>
        [Column("_WORKDIR")]
        public string WorkDirectory { get; set; }

        /// <summary>
        /// Каталог вложений
        /// </summary>
        [Column("_FILEDIR")]
        public string FileDirectory { get; set; }

        /// <summary>
        /// ИД профиля
        /// </summary>
        [Column("_PROFILE_ID")]
        public int ProfileId { get; set; }

        /// <summary>
        /// Профиль
        /// </summary>
        [Column("_PROFILE")]
        public string ProfileName { get; set; }

        /// <summary>
        /// Пользователь ОС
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
        /// Мессенджер
        /// </summary>
        [Column("_IM")]
        public string InstantMessagingService { get; set; }

        /// <summary>
        /// Веб-сайт
        /// </summary>
        [Column("_WEBPAGE")]
        public string WebPage { get; set; }

        /// <summary>
        /// Примечание
        /// </summary>
        [Column("_NOTE")]
        public string Description { get; set; }

        /// <summary>
        /// Статус
        /// </summary>
        [Column("_STATUS")]
        public int Status { get; set; }

        /// <summary>
        /// ИД главной должности
        /// </summary>
        [ColumnNullable("_MAINPOSITION_ID")]
        public int? MainPostId { get; set; }

        /// <summary>
        /// Полное имя должности
        /// </summary>
        [ColumnNullable("_PATH")]
        public string FullPathToMainPost { get; set; }

        /// <summary>
        /// Признак администратора
        /// </summary>
        [Column("_IS_ADMIN")]
        public int IsAdmin { get; set; }

        /// <summary>
        /// Признак отсутствующего пользователя
        /// </summary>
        [Column("_IS_MISSING_USER")]
        public int IsMissingUser { get; set; }

        /// <summary>
        /// Есть ли пароль
        /// </summary>
        [Column("_HAS_PASSWORD")]
        public int HasPassword { get; set; }

        /// <summary>
        /// Глобальный ИД
        /// </summary>
        [Column("_GUID")]
        public string Guid { get; set; }

        /// <summary>
        /// Директория пользователя
        /// </summary>
        [Column("_USERDIR")]
        public string UserDirectory { get; set; }

        /// <summary>
        /// Дата/время последней авторизации 
        /// </summary>
        [Column("_LAST_LOGIN_DATE")]
        public DateTime LastLoginDate { get; set; }

        /// <summary>
        /// GUID пользователя в SSO
        /// </summary>
        [Column("_SSO_GUID")]
        public string SSOGuid { get; set; }

        /// <summary>
        /// To string
        /// </summary>
        public override string ToString() => Login;

        /// <summary>
        /// Клонирование объекта
        /// </summary>
        public UserDao Clone() => (UserDao)MemberwiseClone();
    }
}
