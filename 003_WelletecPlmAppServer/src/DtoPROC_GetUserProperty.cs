namespace Welletec.Plm.AppServer
{
    /// <summary>
    /// A property of the session's user; the value is raw bytes, null when none was stored.
    /// </summary>
    internal class DtoPROC_GetUserProperty
    {
        [Welletec.Plm.Common.Mapping.Column]
        public string _NAME { get; set; }

        [Welletec.Plm.Common.Mapping.ColumnNullable]
        public byte[] _VALUE { get; set; }
    }
}
