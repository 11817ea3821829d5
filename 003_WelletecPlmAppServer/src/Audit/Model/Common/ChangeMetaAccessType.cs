namespace Welletec.Plm.AppServer.Audit.Model.Common
{
    /// <summary>
    /// Представляет типы инструкций доступа к метаобъекту.
    /// </summary>
    public enum ChangeMetaAccessType
    {
        /// <summary>
        /// Explicit values keep the numeric codes stable.
        /// </summary>
        Create = 0,
        Delete = 1,
        Modify = 2
    }
}
