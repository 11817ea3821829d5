/*
 * Every property here uses ColumnNullable with a nullable or string type, so any column, including
 * the version id and origin flag, can be null; _ERRMSG and _ERRCODE carry a per-object error
 * alongside the type, product, version and participant values.
 */
namespace Welletec.Plm.AppServer
{
    /// Объект для отображения результата работы DS_SetIsOriginAndParticipantForObjects (ds_lib)
    internal class DtoDS_SetIsOriginAndParticipantForObjects
    {
        [Welletec.Plm.Common.Mapping.ColumnNullable]
        public string _TYPE { get; set; }
        [Welletec.Plm.Common.Mapping.ColumnNullable]
        public string _PRODUCT { get; set; }
        /// <summary>
        /// _ID_VERSION is int? here, while DtoDS_SetStubVersions types its version id as plain int.
        /// </summary>
        [Welletec.Plm.Common.Mapping.ColumnNullable]
        public int? _ID_VERSION { get; set; }
        [Welletec.Plm.Common.Mapping.ColumnNullable]
        public string _VERSION { get; set; }
        [Welletec.Plm.Common.Mapping.ColumnNullable]
        public bool? _IS_ORIGIN { get; set; }
        [Welletec.Plm.Common.Mapping.ColumnNullable]
        public string _PARTICIPANT { get; set; }
        [Welletec.Plm.Common.Mapping.ColumnNullable]
        public string _ERRMSG { get; set; }
        [Welletec.Plm.Common.Mapping.ColumnNullable]
        public int? _ERRCODE { get; set; }
    }
}
