using System;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    /// <summary>
    /// Row for users. _FULLNAME, _MAIL, _MAINPOSITION_ID and _PATH may be null. Every other column,
    /// including the contact fields and _LAST_LOGIN_DATE, is marked required. _SSO_GUID is read as
    /// a string here, unlike the nullable Guid on the group row. _IS_ADMIN is an int here, whereas
    /// the group row reads it as bool.
    /// </summary>
    internal class DtoCVI_GetUsers
    {
        /// <summary>
        /// Id.
        /// </summary>
        [Column]
        public int _ID { get; set; }

        /// <summary>
        /// IdActor.
        /// </summary>
        [Column]
        public int _IDACTOR { get; set; }

        /// <summary>
        /// Name.
        /// </summary>
        [Column]
        public string _NAME { get; set; }

        /// <summary>
        /// Fullname.
        /// </summary>
        [ColumnNullable]
        public string _FULLNAME { get; set; }

        /// <summary>
        /// Mail.
        /// </summary>
        [ColumnNullable]
        public string _MAIL { get; set; }

        /// <summary>
        /// WorkDir.
        /// </summary>
        [Column]
        public string _WORKDIR { get; set; }

        /// <summary>
        /// FileDir.
        /// </summary>
        [Column]
        public string _FILEDIR { get; set; }

        /// <summary>
        /// Id.
        /// </summary>
        [Column]
        public int _PROFILE_ID { get; set; }

        /// <summary>
        /// Profile.
        /// </summary>
        [Column]
        public string _PROFILE { get; set; }

        /// <summary>
        /// Winuser.
        /// </summary>
        [Column]
        public int _WINUSER { get; set; }

        /// <summary>
        /// Phone.
        /// </summary>
        [Column]
        public string _PHONE { get; set; }

        /// <summary>
        /// Skype.
        /// </summary>
        [Column]
        public string _SKYPE { get; set; }

        /// <summary>
        /// Im.
        /// </summary>
        [Column]
        public string _IM { get; set; }

        /// <summary>
        /// Webpage.
        /// </summary>
        [Column]
        public string _WEBPAGE { get; set; }

        /// <summary>
        /// Note.
        /// </summary>
        [Column]
        public string _NOTE { get; set; }

        /// <summary>
        /// Status.
        /// </summary>
        [Column]
        public int _STATUS { get; set; }

        /// <summary>
        /// IdMainPosition.
        /// </summary>
        [ColumnNullable]
        public int? _MAINPOSITION_ID { get; set; }
        /// <summary>
        /// Path column for the user, which may be null.
        /// </summary>
        [ColumnNullable]
        public string _PATH { get; set; }

        /// <summary>
        /// IsAdmin.
        /// </summary>
        [Column]
        public int _IS_ADMIN { get; set; }

        /// <summary>
        /// IsMissingUser.
        /// </summary>
        [Column]
        public int _IS_MISSING_USER { get; set; }

        /// <summary>
        /// HasPassword.
        /// </summary>
        [Column]
        public int _HAS_PASSWORD { get; set; }

        /// <summary>
        /// Guid.
        /// </summary>
        [Column]
        public string _GUID { get; set; }

        /// <summary>
        /// UserDir.
        /// </summary>
        [Column]
        public string _USERDIR { get; set; }

        /// <summary>
        /// LastLoginDate.
        /// </summary>
        [Column]
        public DateTime _LAST_LOGIN_DATE { get; set; }

        /// <summary>
        /// SsoGuid.
        /// </summary>
        [Column]
        public string _SSO_GUID { get; set; }
    }
}
