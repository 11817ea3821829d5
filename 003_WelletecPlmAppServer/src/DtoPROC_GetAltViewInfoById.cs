using System;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    /// <summary>
    /// Row type of DbLoodsmanSession.PROC_GetAltViewInfoById: a revision of a document's secondary view (or an
    /// annotation of one) and its file's properties.
    /// </summary>
    class DtoPROC_GetAltViewInfoById
    {
        [Column] public int _ID { get; set; }
        [Column] public int _ID_VERSION { get; set; }
        [Column] public string _NAME { get; set; }
        [Column] public long _SIZE { get; set; }
        [ColumnNullable] public long? _CRC { get; set; }
        [ColumnNullable] public DateTime? _CREATED { get; set; }
        [ColumnNullable] public DateTime? _MODIFIED { get; set; }
        [ColumnNullable] public DateTime? _MODIFIED_UTC { get; set; }
    }
}
