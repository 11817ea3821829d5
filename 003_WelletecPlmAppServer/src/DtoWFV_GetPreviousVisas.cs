/*
 * Internal record of a state, a change date, user and role details, three integer flags and a
 * _RESOLUTION string.
 */
using System;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    class DtoWFV_GetPreviousVisas
    {
        [Column] public int _STATE { get; set; }
        /// <summary>
        /// _DATE_CHANGE is a non-nullable DateTime tagged Column, unlike the ColumnNullable dates
        /// in the other records, so when unset it reads as DateTime.MinValue.
        /// </summary>
        [Column] public DateTime _DATE_CHANGE { get; set; }
        [Column] public int _ID_USER { get; set; }
        [Column] public string _USERNAME { get; set; }
        [Column] public string _USER_FULLNAME { get; set; }

        [ColumnNullable]
        public int? _ID_ROLE { get; set; }

        [Column] public string _ROLENAME { get; set; }
        [Column] public int _EXECUTOR { get; set; }
        [Column] public int _CREATOR { get; set; }
        [Column] public int _AUDITOR { get; set; }
        [Column] public string _RESOLUTION { get; set; }
    };
}
