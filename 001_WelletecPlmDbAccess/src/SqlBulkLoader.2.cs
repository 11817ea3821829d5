/*
 * Bulk-loads rows into SQL Server with SqlBulkCopy over the session's connection and transaction,
 * so the copy takes part in that transaction. LoadInternal gets a configured copier from
 * CreateBulkCopy, streams the reader into it and then disposes it.
 */
using System.Data;
using Microsoft.Data.SqlClient;

namespace Welletec.Plm.DbAccess
{
    internal class SqlBulkLoader : DbBulkLoader
    {
        private readonly BulkLoaderOptions _options;

        public SqlBulkLoader(DbSession session, BulkLoaderOptions options)
            : base(session)
        {
            _options = options;
        }

        protected override void LoadInternal(IDataReader source, string destinationTable, BulkLoaderColumnMapping[] mapping)
        {
            using (var bulkCopy = CreateBulkCopy(destinationTable, mapping))
            {
                bulkCopy.WriteToServer(source);
            }
        }

        private SqlBulkCopy CreateBulkCopy(string destinationTable, BulkLoaderColumnMapping[] mapping)
        {
            var bulkCopy = new SqlBulkCopy((SqlConnection)DbSession.DbConnection, SqlBulkCopyOptions, (SqlTransaction)DbSession.DbTransaction);
            try
            {
                // Zero removes the SqlBulkCopy time limit, so large loads are not cut off by the
                // default timeout.
                bulkCopy.BulkCopyTimeout = 0;
                bulkCopy.DestinationTableName = destinationTable;
                foreach (var p in mapping) bulkCopy.ColumnMappings.Add(p.Source, p.Destination);
                return bulkCopy;
            }
            catch
            {
                // If setting the table or a mapping throws, the copier is closed before the
                // exception is rethrown, because the caller never receives it to dispose.
                bulkCopy.Close();
                throw;
            }
        }

        private SqlBulkCopyOptions SqlBulkCopyOptions
        {
            get
            {
                // Only the two SQL Server flags are translated, so KeepIdentity|KeepNulls becomes
                // KeepIdentity|KeepNulls; PostgreSqlTextMode has no effect here.
                var options = SqlBulkCopyOptions.Default;
                if (_options.HasFlag(BulkLoaderOptions.SqlServerKeepIdentity)) options |= SqlBulkCopyOptions.KeepIdentity;
                if (_options.HasFlag(BulkLoaderOptions.SqlServerKeepNulls)) options |= SqlBulkCopyOptions.KeepNulls;
                return options;
            }
        }
    }
}
