using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    /// <summary>
    /// Row type of DbLoodsmanSession.PROC_GetAltViewContentById: the content of a secondary view's revision.
    /// </summary>
    class DtoPROC_GetAltViewContentById
    {
        [ColumnNullable] public byte[] _CONTENT { get; set; }
    }
}
