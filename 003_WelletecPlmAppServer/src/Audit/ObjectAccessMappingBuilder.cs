using System.Collections.Generic;
using Welletec.Plm.AppServer.Audit.Model.Common;

namespace Welletec.Plm.AppServer.Audit
{
    /// <summary>
    /// Collects, for one wrapper call, which objects it touches and under which checkout (lock) it runs.
    /// </summary>
    public class ObjectAccessMappingBuilder
    {
        private readonly List<ObjectAccessMapping> _mappings = new List<ObjectAccessMapping>();

        public IReadOnlyList<ObjectAccessMapping> Mappings => _mappings;

        public int? LockId { get; private set; }

        public ObjectAccessMappingBuilder MapLockId(int lockId)
        {
            LockId = lockId;
            return this;
        }

        public ObjectAccessMappingBuilder MapKey(EntityAccessType access, int versionId) =>
            AddMapping(new ObjectAccessMapping { Access = access, VersionId = versionId });

        /// <summary> The parent and the child version of the link. </summary>
        public ObjectAccessMappingBuilder MapLink(EntityAccessType access, int linkId) =>
            AddMapping(new ObjectAccessMapping { Access = access, LinkId = linkId });

        /// <summary> columns: the names of the version id, type, product and version columns, in that order. </summary>
        public ObjectAccessMappingBuilder MapKeyDataSource(EntityAccessType access, params string[] columns) =>
            AddMapping(new ObjectAccessMapping { Access = access, DataSourceColumns = columns });

        /// <summary> A null mapping (options without one) adds nothing. </summary>
        public ObjectAccessMappingBuilder AddMapping(ObjectAccessMapping mapping)
        {
            if (mapping != null)
                _mappings.Add(mapping);
            return this;
        }
    }
}
