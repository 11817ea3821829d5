using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.SSO.DomainModel.Users
{
    /// <summary>
    /// Класс, хранящий информацию о роли пользователя 
    /// </summary>
    public sealed class RoleDaoFromUser
    {
        /// <summary>
        /// Уникальный идентификатор
        /// </summary>
        [Column("_ID")]
        public int Id { get; set; }

        /// <summary>
        /// Name of the role, also used as its text form by ToString.
        /// </summary>
        [Column("_NAME")]
        public string Name { get; set; }

        /// <summary>
        /// Признак, администраторская ли роль
        /// </summary>
        [Column("_IS_ADMIN")]
        public bool IsAdmin { get; set; }

        /// <summary>
        /// Признак системной роли
        /// </summary>
        [Column("_IS_SYSTEM")]
        public bool IsSystem { get; set; }

        /// <summary>
        /// Признак того, что роль замещающая.
        /// -1 - замещающая
        /// 0 - основная
        /// </summary>
        [Column("_IS_REPL_ROLE")]
        public int IsDeputyRole { get; set; }

        /// <summary>
        /// Returns Name unchanged, so a role without a name gives null here. Unlike the bool
        /// IsAdmin and IsSystem, IsDeputyRole stays an int that uses -1 for yes.
        /// </summary>
        public override string ToString() => Name;
    }
}
