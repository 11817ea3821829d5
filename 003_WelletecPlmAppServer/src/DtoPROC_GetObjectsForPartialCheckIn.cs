/*
 * Holds a single Column-mapped integer id, which reads 0 until set.
 */
namespace Welletec.Plm.AppServer
{
    internal class DtoPROC_GetObjectsForPartialCheckIn
    {
        #region Параметры

        [Welletec.Plm.Common.Mapping.Column]
        public int _ID_OBJECT { get; set; }

        #endregion
    }
}
