using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Welletec.Plm.AppServer.Audit.Model;
using Welletec.Plm.AppServer.Audit.Model.Common;
using Welletec.Plm.DbAccess;

namespace Welletec.Plm.AppServer.Audit
{
    /// <summary>
    /// Gathers the object accesses of one audited call from its mappings: versions named by id are resolved
    /// before the call (while they still exist), versions read from the returned rows when the fetch completes.
    /// </summary>
    internal class ObjectAccessCollector
    {
        private readonly IReadOnlyList<ObjectAccessMapping> _mappings;

        public ObjectAccessCollector(IReadOnlyList<ObjectAccessMapping> mappings)
        {
            _mappings = mappings;
        }

        public List<ObjectAccess> AccessList { get; } = new List<ObjectAccess>();

        public bool NeedCollectDataSource => _mappings.Any(m => m.DataSourceColumns != null);

        public void CollectBeforeExecution(DbSession db)
        {
            var keys = _mappings.Where(m => m.VersionId is > 0).Select(m => new ObjectAccess {
                Access = m.Access,
                Version = new VersionSpecification { Id = m.VersionId.Value },
                Successful = true
            }).ToList();
            foreach (var mapping in _mappings.Where(m => m.LinkId is > 0))
                keys.AddRange(db.DA_GetLinkVersions(mapping.LinkId.Value, Result.List).Select(v => new ObjectAccess {
                    Access = mapping.Access,
                    Version = new VersionSpecification { Id = v._ID_VERSION },
                    Successful = true
                }));
            SpecifyVersions(db, keys);
            AccessList.AddRange(keys);
        }

        /// <summary> Rows that came without a type name are named after the call. </summary>
        public void CollectAfterExecution(DbSession db)
        {
            SpecifyVersions(db, AccessList);
        }

        public void CollectDataReader(IDataReader reader)
        {
            foreach (var mapping in _mappings.Where(m => m.DataSourceColumns != null))
            {
                var ordinals = mapping.DataSourceColumns.Select(reader.GetOrdinal).ToArray();
                while (reader.Read())
                {
                    // A row that names no version (a write the database refused: id 0) is left out.
                    if (reader.GetValue(ordinals[0]) is DBNull or 0)
                        continue;
                    AccessList.Add(new ObjectAccess {
                        Access = mapping.Access,
                        Version = new VersionSpecification {
                            Id = Convert.ToInt32(reader.GetValue(ordinals[0])),
                            Type = ordinals.Length > 1 ? reader.GetValue(ordinals[1]) as string : null,
                            Product = ordinals.Length > 2 ? reader.GetValue(ordinals[2]) as string : null,
                            Version = ordinals.Length > 3 ? reader.GetValue(ordinals[3]) as string : null,
                        },
                        Successful = true
                    });
                }
            }
        }

        public void SetFailure(string reason)
        {
            foreach (var access in AccessList)
            {
                access.Successful = false;
                access.FailureReason = reason;
            }
        }

        /// <summary> Fills in type, product and version of the accesses that carry only a version id. </summary>
        public static void SpecifyVersions(DbSession db, List<ObjectAccess> accesses)
        {
            var bare = accesses.Where(a => a.Version.Type == null).ToList();
            if (bare.Count == 0)
                return;
            var names = Auditor.ResolveVersions(db, bare.Select(a => a.Version.Id).Distinct())
                .DistinctBy(v => v.Id).ToDictionary(v => v.Id);
            foreach (var access in bare)
                if (names.TryGetValue(access.Version.Id, out var version))
                    access.Version = version;
        }
    }
}
