/*
 * User row mapped by column name. Several properties are named differently from their columns:
 * Login comes from _NAME, Description from _NOTE and ActorId from _IDACTOR. Flags such as
 * IsOsUser, IsAdmin, IsMissingUser and HasPassword are ints, not bools.
 */
using System;
using System.Xml.Serialization;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.OrgStructure.DAO
{
    public sealed class UserDao
    {
        [Column("_ID")]
        public int Id { get; set; }

        [Column("_IDACTOR")]
        public int ActorId { get; set; }

        [Column("_NAME")]
        public string Login { get; set; }

        /// <summary>
        /// FullName, Email, MainPostId and FullPathToMainPost are the only ColumnNullable fields
        /// here; every other field uses Column.
        /// </summary>
        [ColumnNullable("_FULLNAME")]
        public string FullName { get; set; }

        [ColumnNullable("_MAIL")]
        public string Email { get; set; }

        [Column("_WORKDIR")]
        public string WorkDirectory { get; set; }

        [Column("_FILEDIR")]
        public string FileDirectory { get; set; }

        [Column("_PROFILE_ID")]
        public int ProfileId { get; set; }

        [Column("_PROFILE")]
        public string ProfileName { get; set; }

        /// <summary>
        /// 1 если привязан к пользователю Windows.
        /// </summary>
        [Column("_WINUSER")]
        public int IsOsUser { get; set; }

        [Column("_PHONE")]
        public string Phone { get; set; }

        [Column("_SKYPE")]
        public string Skype { get; set; }

        [Column("_IM")]
        public string InstantMessagingService { get; set; }

        [Column("_WEBPAGE")]
        public string WebPage { get; set; }

        [Column("_NOTE")]
        public string Description { get; set; }

        [Column("_STATUS")]
        public int Status { get; set; }

        /// <summary>
        /// An int? so that a null _MAINPOSITION_ID can be stored.
        /// </summary>
        [ColumnNullable("_MAINPOSITION_ID")]
        public int? MainPostId { get; set; }

        [ColumnNullable("_PATH")]
        public string FullPathToMainPost { get; set; }

        /// <summary>
        /// An int flag here, while RoleDao reads the same _IS_ADMIN column as a bool.
        /// </summary>
        [Column("_IS_ADMIN")]
        public int IsAdmin { get; set; }

        [Column("_IS_MISSING_USER")]
        public int IsMissingUser { get; set; }

        [Column("_HAS_PASSWORD")]
        public int HasPassword { get; set; }

        [Column("_GUID")]
        public string Guid { get; set; }

        [Column("_USERDIR")]
        public string UserDirectory { get; set; }

        /// <summary>
        /// A plain DateTime under Column, so it cannot hold null.
        /// </summary>
        [Column("_LAST_LOGIN_DATE")]
        public DateTime LastLoginDate { get; set; }

        /// <summary>
        /// A string here, unlike the Guid? used for the same column in RoleDao and UnitOrPostDao.
        /// </summary>
        [Column("_SSO_GUID")]
        public string SSOGuid { get; set; }
    }
}
