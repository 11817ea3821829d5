namespace Welletec.Plm.AppServer.Audit.Model.Common
{
    /// <summary>
    /// Представляет тип инструкций по доступу для добавления и удаления.
    /// </summary>
    public enum AddRemoveAccessType
    {
        /// <summary>
        /// Values are fixed, because stored _ACTION codes are cast to this enum.
        /// </summary>
        Add = 0,
        Remove = 1
    }
}
