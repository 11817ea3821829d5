using Welletec.Plm.AppServer.Audit.Model.Common;

namespace Welletec.Plm.AppServer.Audit
{
    /// <summary>
    /// One source of audited object accesses: a version id known before the call (VersionId), a link whose two
    /// versions are read before the call (LinkId), or the rows the query returns (DataSourceColumns: the columns
    /// of version id, type, product and version).
    /// </summary>
    public class ObjectAccessMapping
    {
        public EntityAccessType Access { get; init; }

        public int? VersionId { get; init; }

        public int? LinkId { get; init; }

        public string[] DataSourceColumns { get; init; }
    }
}
