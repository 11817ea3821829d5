/*
 * Row describing a user who holds a post, with PostId taken from the _PARENT column. Five
 * properties use ColumnNullable instead of Column. Two of them, UserStatus and SSOGuid, are
 * nullable value types so they can hold no value.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.OrgStructure.DAO
{
    /// <summary>
    /// DTO для чтения из БД пользователя, входящего в должность.
    /// </summary>
    /// <remarks>
    /// DTO содержит кастомный замап свойств класса [НЕ ИСПОЛЬЗУЕТ JSON.NET]
    /// </remarks>
    public sealed class UserDaoFromPost
    {
        [Column("_PARENT")]
        public int PostId { get; set; }

        [Column("_ID")]
        public int Id { get; set; }

        /// <summary>
        /// _NAME is exposed as Login, kept apart from FullName.
        /// </summary>
        [Column("_NAME")]
        public string Login { get; set; }

        [Column("_TYPE")]
        public int Type { get; set; }

        [Column("_FULLNAME")]
        public string FullName { get; set; }

        [Column("_MAIL")]
        public string UserEmail { get; set; }

        [ColumnNullable("_STATUS")]
        public int? UserStatus { get; set; }

        [ColumnNullable("_PHONE")]
        public string Phone { get; set; }

        [ColumnNullable("_WEBPAGE")]
        public string WebPage { get; set; }

        [ColumnNullable("_DESCRIPTION")]
        public string Description { get; set; }

        /// <summary>
        /// UserPostIsDeputyPost is an int read from _IS_REPL_POSITION, not a bool.
        /// </summary>
        [Column("_IS_REPL_POSITION")]
        public int UserPostIsDeputyPost { get; set; }

        [ColumnNullable("_SSO_GUID")]
        public Guid? SSOGuid { get; set; }
    }
}
