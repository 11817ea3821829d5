/*
 * Defines two row shapes: one for server report tasks, with the same task columns as the
 * background conversion row plus report id, export format and file name, and one holding only the
 * report file bytes.
 */
using System;

using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    internal class DtoAT_GetServerReportAsyncTasks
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

        [ColumnNullable]
        public DateTime? _FINISH_DATE_TIME { get; set; }

        [Column]
        public string _ERROR_CODE { get; set; }

        [Column]
        public string _ERROR_MESSAGE { get; set; }

        [Column]
        public string _EXTERNAL_SERVICE_ID { get; set; }

        /// <summary>
        /// As with the finish time, ColumnNullable goes with a nullable type here.
        /// </summary>
        [ColumnNullable]
        public short? _EXTERNAL_SERVICE_TYPE { get; set; }

        [Column]
        public short _STATE { get; set; }

        [Column]
        public int _REPORT_ID { get; set; }

        /// <summary>
        /// Export format is a short code that this class does not interpret.
        /// </summary>
        [Column]
        public short _REPORT_EXPORT_FORMAT { get; set; }

        [Column]
        public string _REPORT_FILE_NAME { get; set; }

        [Column]
        public int _USER_ID { get; set; }

        [Column]
        public string _USER_NAME { get; set; }

        [Column]
        public string _USER_FULLNAME { get; set; }
    }

    /// <summary>
    /// This is a separate one-column shape for the report file content; the task row above has no
    /// byte column.
    /// </summary>
    internal class DtoAT_GetServerReportAsyncTaskResult
    {
        /// <summary>
        /// byte[] is a reference type, so this property starts out null even though it is marked
        /// Column.
        /// </summary>
        [Column]
        public byte[] _REPORT_FILE_CONTENT { get; set; }
    }
}
