namespace Welletec.Plm.AppServer.Audit.Model.Common
{
    /// <summary>
    /// Представляет тип уровней доступа.
    /// </summary>
    public enum AccessLevelType
    {
        /// <summary>
        /// Ordered from no access up to full access.
        /// </summary>
        None = 0,
        Read = 1,
        ReadWrite = 2,
        Full = 3
    }
}
