
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.OrgStructure.DAO
{
    /// <summary>
    /// Содержит данные об ограничениях профиля для пользователя
    /// </summary>
    public sealed class UserProfileDao
    {
        /// <summary>
        /// Id and Name identify the profile, and IsSystem holds the raw integer from its column
        /// rather than a bool.
        /// </summary>
        [Column("_ID")]
        public int Id { get; set; }

        [Column("_NAME")]
        public string Name { get; set; }

        /// <summary>
        /// Является ли объект системным. <see cref="ObjectIsSystemed"/>
        /// </summary>
        [Column("_IS_SYSTEM")]
        public int IsSystem { get; set; }
    }
}
