/*
 * Internal record of Column-tagged string and integer properties, in which only _PDM_ID and
 * _DATE_START are nullable and tagged ColumnNullable.
 */
using System;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    class DtoWFV_GetActiveProcessList
    {
        [Column] public int _ID_ROUTE { get; set; }
        [Column] public string _ROUTENAME { get; set; }
        [Column] public string _OWNERNAME { get; set; }
        [Column] public string _OWNER_FULLNAME { get; set; }
        [Column] public string _OWNER_MAIL { get; set; }
        [Column] public string _BASENAME { get; set; }

        /// <summary>
        /// This _PDM_ID is nullable, but DtoWFV_GetProcListByObjectEx and
        /// DtoWFV_GetCompletedTaskListForActor declare it as a plain int, where a missing id shows
        /// as 0.
        /// </summary>
        [ColumnNullable]
        public int? _PDM_ID { get; set; }

        [Column] public string _TASK { get; set; }

        [ColumnNullable]
        public DateTime? _DATE_START { get; set; }
    }

}
