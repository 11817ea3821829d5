namespace Welletec.Plm.AppServer.WebApi.Enums
{
    /// <summary>
    /// Available is 0, so an unset status reads as Available.
    /// </summary>
    public enum UserStatuses
    {
        /// <summary>
        /// Работает
        /// </summary>
        Available = 0,
        /// <summary>
        /// Временно недоступен
        /// </summary>
        NotAvailable = 1,
        /// <summary>
        /// Уволен
        /// </summary>
        Dismissed = 2,
    }
}
