/*
 * Pairs an object id with GUID text, typed string rather than Guid; only _ERRMSG and _ERRCODE are
 * nullable.
 */
namespace Welletec.Plm.AppServer
{
    /// Объект для отображения результата работы DS_SetversionGuids (ds_lib)
    internal class DtoDS_SetVersionGuids
    {
        [Welletec.Plm.Common.Mapping.Column]
        public int _ID_OBJECT { get; set; }
        [Welletec.Plm.Common.Mapping.Column]
        public string _GUID { get; set; }
        [Welletec.Plm.Common.Mapping.ColumnNullable]
        public string _ERRMSG { get; set; }
        [Welletec.Plm.Common.Mapping.ColumnNullable]
        public int? _ERRCODE { get; set; }
    }
}
