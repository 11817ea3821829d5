/*
 * Pairs a version id with its stub flag under Column, while _ERRMSG and _ERRCODE use
 * ColumnNullable and may be null.
 */
namespace Welletec.Plm.AppServer
{
    /// Объект для отображения результата работы DS_SetStubVersions (ds_lib)
    internal class DtoDS_SetStubVersions
    {
        [Welletec.Plm.Common.Mapping.Column]
        public int _ID_VERSION { get; set; }
        [Welletec.Plm.Common.Mapping.Column]
        public bool _IS_STUB { get; set; }
        [Welletec.Plm.Common.Mapping.ColumnNullable]
        public string _ERRMSG { get; set; }
        [Welletec.Plm.Common.Mapping.ColumnNullable]
        public int? _ERRCODE { get; set; }
    }
}
