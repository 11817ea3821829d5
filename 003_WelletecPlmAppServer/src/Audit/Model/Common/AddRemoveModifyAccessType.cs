namespace Welletec.Plm.AppServer.Audit.Model.Common
{
    /// <summary>
    /// Представляет тип инструкций по доступу для добавления, удаления и изменения.
    /// </summary>
    public enum AddRemoveModifyAccessType
    {
        /// <summary>
        /// Explicit values keep the numeric codes stable.
        /// </summary>
        Add = 0,
        Remove = 1,
        Modify = 2
    }
}
