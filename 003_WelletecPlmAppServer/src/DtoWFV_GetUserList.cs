/*
 * Holds eleven properties: ten ints and strings under [Column], and _SSO_GUID as a Guid? under
 * [ColumnNullable], which is why System is imported. _GUID is a string, so the two identifier
 * fields use different types.
 */
using Welletec.Plm.Common.Mapping;
using System;


namespace Welletec.Plm.AppServer
{
    internal class DtoWFV_GetUserList
    {
        [Column]
        public int _ID { get; set; }
        [Column]
        public string _NAME { get; set; }
        [Column]
        public string _FULLNAME { get; set; }
        [Column]
        public string _MAIL { get; set; }
        /// <summary>
        /// The _RIGHT_ ints and _ISADMIN are plain ints rather than bool, so any stored integer is
        /// kept.
        /// </summary>
        [Column]
        public int _RIGHT_CREATE { get; set; }
        [Column]
        public int _RIGHT_RUN { get; set; }
        [Column]
        public int _RIGHT_EDIT_CALENDAR { get; set; }
        [Column]
        public int _ISADMIN { get; set; }
        [Column]
        public int _STATUS { get; set; }
        [Column]
        public string _GUID { get; set; }
        [ColumnNullable]
        public Guid? _SSO_GUID { get; set; }
    }
}
