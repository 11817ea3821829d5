/*
 * Maps the user properties row: identity, contact and directory fields as strings marked
 * ColumnNullable, with flags such as Winuser, IsAdmin, IsMissingUser and HasPassword arriving as
 * ints rather than bools.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.OrgStructure
{
    /// <summary>
    /// Свойства пользователя.
    /// </summary>
    public class GetUserPropertiesOutputDto
    {
        [Column("_ID")]
        public int Id { get; set; }

        [Column("_IDACTOR")]
        public int Idactor { get; set; }

        [ColumnNullable("_NAME")]
        public string Name { get; set; }

        [ColumnNullable("_FULLNAME")]
        public string Fullname { get; set; }

        [ColumnNullable("_MAIL")]
        public string Mail { get; set; }

        /// <summary>
        /// Workdir, Filedir and Userdir are three separate directory columns, each a
        /// nullable-marked string.
        /// </summary>
        [ColumnNullable("_WORKDIR")]
        public string Workdir { get; set; }

        [ColumnNullable("_FILEDIR")]
        public string Filedir { get; set; }

        [Column("_PROFILE_ID")]
        public int ProfileId { get; set; }

        [ColumnNullable("_PROFILE")]
        public string Profile { get; set; }

        [Column("_WINUSER")]
        public int Winuser { get; set; }

        [ColumnNullable("_PHONE")]
        public string Phone { get; set; }

        [ColumnNullable("_SKYPE")]
        public string Skype { get; set; }

        [ColumnNullable("_IM")]
        public string Im { get; set; }

        [ColumnNullable("_WEBPAGE")]
        public string Webpage { get; set; }

        [ColumnNullable("_NOTE")]
        public string Note { get; set; }

        [Column("_STATUS")]
        public int Status { get; set; }

        /// <summary>
        /// MainpositionId is the only int? here, so a null _MAINPOSITION_ID stays null rather than
        /// 0.
        /// </summary>
        [ColumnNullable("_MAINPOSITION_ID")]
        public int? MainpositionId { get; set; }

        [ColumnNullable("_PATH")]
        public string Path { get; set; }

        [Column("_IS_ADMIN")]
        public int IsAdmin { get; set; }

        [Column("_IS_MISSING_USER")]
        public int IsMissingUser { get; set; }

        [Column("_HAS_PASSWORD")]
        public int HasPassword { get; set; }

        /// <summary>
        /// Guid and SsoGuid are strings here; GetRoleTreeOutputDto reads _SSO_GUID into Guid?
        /// instead.
        /// </summary>
        [ColumnNullable("_GUID")]
        public string Guid { get; set; }

        [ColumnNullable("_USERDIR")]
        public string Userdir { get; set; }

        /// <summary>
        /// LastLoginDate is a non-nullable DateTime under plain Column, unlike the nullable dates
        /// in GetRoleTreeOutputDto.
        /// </summary>
        [Column("_LAST_LOGIN_DATE")]
        public DateTime LastLoginDate { get; set; }

        [ColumnNullable("_SSO_GUID")]
        public string SsoGuid { get; set; }
    }
}
