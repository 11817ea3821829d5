/*
 * Holds one background conversion task row as plain properties, each tagged with an attribute from
 * Welletec.Plm.Common.Mapping; the class has no logic of its own.
 */
using System;

using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    internal class DtoAT_GetBackgroundConversionAsyncTasks
    {
        [Column]
        public long _ID { get; set; }

        [Column]
        public string _INFO { get; set; }

        [Column]
        public string _RESULT { get; set; }

        [Column]
        public DateTime _START_DATE_TIME { get; set; }

        [Column]
        public DateTime _MODIFIED_DATE_TIME { get; set; }

        /// <summary>
        /// In this class only this property and the external service type use ColumnNullable with a
        /// nullable type, so a row can have no finish time.
        /// </summary>
        [ColumnNullable]
        public DateTime? _FINISH_DATE_TIME { get; set; }

        [Column]
        public string _ERROR_CODE { get; set; }

        [Column]
        public string _ERROR_MESSAGE { get; set; }

        [Column]
        public string _EXTERNAL_SERVICE_ID { get; set; }

        [ColumnNullable]
        public short? _EXTERNAL_SERVICE_TYPE { get; set; }

        [Column]
        public short _STATE { get; set; }

        /// <summary>
        /// User id, name and full name sit on the task row itself.
        /// </summary>
        [Column]
        public int _USER_ID { get; set; }

        [Column]
        public string _USER_NAME { get; set; }

        [Column]
        public string _USER_FULLNAME { get; set; }
    }
}
