namespace Welletec.Plm.AppServer.Audit.Model
{
    /// <summary>
    /// Содержит варианты вида учета.
    /// </summary>
    public enum EffectivityKind
    {
        /// <summary>
        /// Explicitly zero, so the default value is Version.
        /// </summary>
        Version = 0,

        Link,

        AbsLink
    }
}
