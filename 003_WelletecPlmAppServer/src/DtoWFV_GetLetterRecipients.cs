/*
 * Internal record of recipient role and user ids, names, read data and flags, in which both ids
 * and _DATE_READ are nullable.
 */
using Welletec.Plm.Common.Mapping;
using System;

namespace Welletec.Plm.AppServer
{
    class DtoWFV_GetLetterRecipients
    {
        [ColumnNullable]
        public int? _ROLE_ID { get; set; }

        [Column] public string _ROLENAME { get; set; }

        [ColumnNullable]
        public int? _USER_ID { get; set; }

        [Column] public string _USERNAME { get; set; }
        [Column] public string _USER_FULLNAME { get; set; }
        /// <summary>
        /// _READ is a plain int separate from the nullable _DATE_READ. Nothing here derives one
        /// from the other, so the two can disagree.
        /// </summary>
        [Column] public int _READ { get; set; }

        [ColumnNullable]
        public DateTime? _DATE_READ { get; set; }

        [Column] public int _CREATOR { get; set; }
        [Column] public int _AUDITOR { get; set; }
        [Column] public int _TYPE { get; set; }
    }
}
