/*
 * Internal record of Column-tagged strings and an integer object id, plus four nullable integers
 * tagged ColumnNullable that stay null rather than 0 when unset.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    class DtoWFV_GetAttachDocListIntoBP
    {
        [Column]
        public string _BASENAME { get; set; }

        [Column]
        public int _PDM_OBJECT_ID { get; set; }

        [ColumnNullable]
        public int? _PDM_LINK_ID { get; set; }

        [Column]
        public string _PDM_TYPE { get; set; }

        [Column]
        public string _PDM_PRODUCT { get; set; }

        [Column]
        public string _PDM_VERSION { get; set; }

        [Column]
        public string _PDM_STATE { get; set; }

        [ColumnNullable]
        public int? _PDM_ISDOCUMENT { get; set; }

        /// <summary>
        /// _PDM_ACCESSLEVEL is int? here, but DtoWFV_GetCompletedTaskListForActor declares it as a
        /// plain int, so code that copies between the two must handle null.
        /// </summary>
        [ColumnNullable]
        public int? _PDM_ACCESSLEVEL { get; set; }

        [ColumnNullable]
        public int? _PDM_LOCKED { get; set; }
    }

}
