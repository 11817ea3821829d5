/*
 * Holds one user row mapped from underscore-prefixed columns: ids, names, contact details,
 * directories, profile and position links, status values and login data. The System namespace is
 * imported for the DateTime type of LastLoginDate.
 */
using Welletec.Plm.Common.Mapping;
using System;

namespace Welletec.Plm.AppServer.WebApi.DTO.MetaData
{
    public class GetUserListOutputDto
    {
        [Column("_ID")]
        public int Id { get; set; }

        [Column("_IDACTOR")]
        public int IdActor { get; set; }

        [Column("_NAME")]
        public string Name { get; set; }

        [Column("_FULLNAME")]
        public string FullName { get; set; }

        [Column("_MAIL")]
        public string Mail { get; set; }

        [Column("_WORKDIR")]
        public string WorkDir { get; set; }

        [Column("_FILEDIR")]
        public string FileDir { get; set; }

        [Column("_PROFILE_ID")]
        public int ProfileId { get; set; }

        [Column("_PROFILE")]
        public string Profile { get; set; }

        /// <summary>
        /// WinUser, Status, IsAdmin, IsMissingUser and HasPassword are int values, not bool, so
        /// callers compare them as numbers.
        /// </summary>
        [Column("_WINUSER")]
        public int WinUser { get; set; }

        [Column("_PHONE")]
        public string Phone { get; set; }

        [Column("_SKYPE")]
        public string Skype { get; set; }

        [Column("_IM")]
        public string Im { get; set; }

        [Column("_WEBPAGE")]
        public string WebPage { get; set; }

        [Column("_NOTE")]
        public string Note { get; set; }

        [Column("_STATUS")]
        public int Status { get; set; }

        [Column("_MAINPOSITION_ID")]
        public int MainPositionId { get; set; }

        [Column("_PATH")]
        public string Path { get; set; }

        [Column("_IS_ADMIN")]
        public int IsAdmin { get; set; }

        [Column("_IS_MISSING_USER")]
        public int IsMissingUser { get; set; }

        [Column("_HAS_PASSWORD")]
        public int HasPassword { get; set; }

        /// <summary>
        /// Guid and SsoGuid are strings, so no GUID format is checked here.
        /// </summary>
        [Column("_GUID")]
        public string Guid { get; set; }

        [Column("_SSO_GUID")]
        public string SsoGuid { get; set; }

        /// <summary>
        /// LastLoginDate is a non-nullable DateTime with a plain Column attribute, unlike the
        /// nullable members elsewhere that use ColumnNullable.
        /// </summary>
        [Column("_LAST_LOGIN_DATE")]
        public DateTime LastLoginDate { get; set; }

        [Column("_USERDIR")]
        public string UserDir { get; set; }
    }
}
