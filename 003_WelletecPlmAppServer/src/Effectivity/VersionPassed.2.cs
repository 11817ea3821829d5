namespace Welletec.Plm.AppServer.Effectivity
{
    /// <summary>
    /// Признак прохождения версии
    /// </summary>
    public enum VersionPassed
    {
        /// <summary>
        /// Zero means the version did not pass the check; one means it did.
        /// </summary>
        NotPassed = 0,
        Passed = 1
    }
}
