using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.SSO.DomainModel.Users
{
    /// <summary>
    /// Класс для десереализации данных о ролях пользователя
    /// </summary>
    public sealed class RoleDaoFromUser
    {
        /// <summary>
        /// ИД
        /// </summary>
        [Column("_ID")]
        public int Id { get; set; }

        /// <summary>
        /// Название
        /// </summary>
        [Column("_NAME")]
        public string Name { get; set; }

        /// <summary>
        /// Администратор
        /// </summary>
        [Column("_IS_ADMIN")]
        public bool IsAdmin { get; set; }

        /// <summary>
        /// Является системной
        /// </summary>
        [Column("_IS_SYSTEM")]
        public bool IsSystem { get; set; }

        /// <summary>
        /// Признак замещающей роли
        /// </summary>
        [Column("_IS_REPL_ROLE")]
        public int IsDeputyRole { get; set; }

        /// <summary>
        /// To string
        /// </summary>
        public override string ToString() => Name;
    }
}
