namespace Welletec.Plm.AppServer
{
    /// <summary>
    /// Row type of DbLoodsmanSession.PROC_GetAltViewContentById; no caller reads a column of it yet.
    /// </summary>
    class DtoPROC_GetAltViewContentById
    {
    }
}
