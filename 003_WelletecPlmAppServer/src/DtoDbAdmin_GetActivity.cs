/*
 * Row holder for one user activity record, holding user id, name and full name, host and computer
 * name, a session Guid and two DateTimes. It has no logic.
 */
using Welletec.Plm.Common.Mapping;
using System;

// ReSharper disable InconsistentNaming
namespace Welletec.Plm.AppServer
{
    class DtoDbAdmin_GetActivity
    {
        [Column]
        public int _ID_USER { get; set; }

        [Column]
        public string _NAME { get; set; }

        [Column]
        public string _FULLNAME { get; set; }

        [Column]
        public string _HOST { get; set; }

        /// <summary>
        /// _UTC_DATE and _LAST_LOGIN_DATE are independent DateTime values; unset they stay
        /// DateTime.MinValue.
        /// </summary>
        [Column]
        public DateTime _UTC_DATE { get; set; }

        [Column]
        public string _COMP_NAME { get; set; }

        [Column]
        public Guid _SESSION_ID { get; set; }

        [Column]
        public DateTime _LAST_LOGIN_DATE { get; set; }
    }
}
