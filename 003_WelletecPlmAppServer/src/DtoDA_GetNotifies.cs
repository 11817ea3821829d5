/*
 * Row holder for one notification record. It combines a version's type, product, version text and
 * state with a recipient's name, mail and GUID and with an event owner's details, code, date and
 * delivery type. It has no logic.
 */
using System;
using Welletec.Plm.Common.Mapping;

// ReSharper disable InconsistentNaming
namespace Welletec.Plm.AppServer
{
    internal class DtoDA_GetNotifies
    {
        [ColumnAttribute]
        public int _ID_VERSION { get; set; }

        [ColumnAttribute()]
        public string _TYPE { get; set; }

        [ColumnAttribute()]
        public string _PRODUCT { get; set; }

        [ColumnAttribute()]
        public string _VERSION { get; set; }

        [ColumnAttribute()]
        public string _NAME { get; set; }

        [ColumnAttribute()]
        public string _FULLNAME { get; set; }

        [ColumnAttribute()]
        public string _USER_GUID { get; set; }

        [ColumnAttribute()]
        public string _MAIL { get; set; }

        [ColumnAttribute()]
        public string _EVENTOWNER { get; set; }

        /// <summary>
        /// _EVENTDATE is a plain DateTime, so whether it is local or UTC depends on what is
        /// assigned to it.
        /// </summary>
        [ColumnAttribute()]
        public DateTime _EVENTDATE { get; set; }

        [ColumnAttribute()]
        public int _EVENTCODE { get; set; }

        [ColumnAttribute()]
        public int _DELIVERYTYPE { get; set; }

        [ColumnAttribute()]
        public string _EVENTOWNER_MAIL { get; set; }

        /// <summary>
        /// _EVENTOWNER_ID is the only value-type property here declared nullable and tagged
        /// ColumnNullableAttribute, so it alone can carry a missing value as null; the other int
        /// and DateTime properties fall back to 0 or DateTime.MinValue.
        /// </summary>
        [ColumnNullableAttribute()]
        public int? _EVENTOWNER_ID { get; set; }

        [ColumnAttribute()]
        public string _EVENTOWNER_GUID { get; set; }

        [ColumnAttribute()]
        public string _STATE { get; set; }

        [ColumnAttribute()]
        public int _TYPE_ID { get; set; }

        [ColumnAttribute()]
        public int _STATE_ID { get; set; }

        [ColumnAttribute()]
        public string _EVENTOWNER_FULLNAME { get; set; }
    }

}
