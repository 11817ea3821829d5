namespace Welletec.Plm.AppServer.Audit.Model.Common
{
    /// <summary>
    /// Представляет типы доступа для регистрации фиксированных действий с объектами базы данных.
    /// </summary>
    public enum EntityAccessType
    {
        /// <summary>
        /// Explicit values keep the codes stable for each fixed action.
        /// </summary>
        Read = 0,
        Write = 1,
        Create = 2,
        Delete = 3
    }
}
