namespace Welletec.Plm.AppServer.Audit
{
    /// <summary>
    /// What a caller asks of the object-access audit of one query or command: whether to audit it at all, and
    /// one more mapping to add to those the wrapper itself names.
    /// </summary>
    public class QueryAuditOptions
    {
        public bool Enabled { get; set; }

        public ObjectAccessMapping Mapping { get; set; }
    }
}
