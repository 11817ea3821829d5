/*
 * Holds a user's id, name, full name, host, computer name, a UTC date, a Guid session id and a
 * last login date.
 */
using Welletec.Plm.Common.Mapping;
using System;

namespace Welletec.Plm.AppServer
{
    internal class DtoDbAdmin_GetActivity
    {
        [Column]
        public int        _ID_USER { get; set; }

        [Column]
        public string     _NAME { get; set; }

        [Column]
        public string     _FULLNAME { get; set; }

        [Column]
        public string     _HOST { get; set; }

        [Column]
        public DateTime   _UTC_DATE { get; set; }

        [Column]
        public string     _COMP_NAME { get; set; }

        /// <summary>
        /// _SESSION_ID is a non-nullable Guid and reads Guid.Empty until set.
        /// </summary>
        [Column]
        public Guid       _SESSION_ID { get; set; }

        [Column]
        public DateTime   _LAST_LOGIN_DATE { get; set; }
    }
}
