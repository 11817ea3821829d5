namespace Welletec.Plm.AppServer.Effectivity
{
    /// <summary>
    /// Способ фиксации версии
    /// </summary>
    public enum VersionFixedBy
    {
        /// <summary>
        /// Zero means the version is not fixed; otherwise it is fixed per occurrence or per
        /// absolute occurrence.
        /// </summary>
        NotFixed = 0,
        ByOccurrence = 1,
        ByAbsOccurrence = 2
    }
}
