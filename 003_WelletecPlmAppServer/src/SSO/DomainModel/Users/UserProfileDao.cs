using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.SSO.DomainModel.Users
{
    /// <summary>
    /// Профиль пользователя
    /// </summary>
    public sealed class UserProfileDao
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
        /// Примечание
        /// </summary>
        [ColumnNullable("_NOTE")]
        public string Description { get; set; }
    }
}
