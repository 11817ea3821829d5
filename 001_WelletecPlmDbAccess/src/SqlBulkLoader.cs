/*
 * Bulk-copies rows into SQL Server with SqlBulkCopy on the session's own connection and
 * transaction, so loaded rows commit or roll back with the session's work. Each load builds a
 * fresh SqlBulkCopy from the stored options and column mappings, writes the reader, then disposes
 * it.
 */
#nullable enable
using System.Data;
using Microsoft.Data.SqlClient;

namespace Welletec.Plm.DbAccess;

internal class SqlBulkLoader : DbBulkLoader
{
    private readonly BulkLoaderOptions _options;

    public SqlBulkLoader(DbSession session, BulkLoaderOptions options) : base(session)
    {
        _options = options;
    }

    protected override void LoadInternal(IDataReader source, string destinationTable, BulkLoaderColumnMapping[] mapping)
    {
        using var bulkCopy = CreateBulkCopy(destinationTable, mapping);
        bulkCopy.WriteToServer(source);
    }

    private SqlBulkCopy CreateBulkCopy(string destinationTable, BulkLoaderColumnMapping[] mapping)
    {
        SqlConnection connection = (SqlConnection)DbSession.DbConnection;
        SqlTransaction transaction = (SqlTransaction)DbSession.DbTransaction;
        var options = SqlBulkCopyOptions;

        var bulkCopy = new SqlBulkCopy(connection, options, transaction);

        try
        {
            // Zero removes the bulk-copy time limit, so large loads are not cut off.
            bulkCopy.BulkCopyTimeout = 0;
            bulkCopy.DestinationTableName = destinationTable;

            foreach (var m in mapping)
            {
                bulkCopy.ColumnMappings.Add(m.Source, m.Destination);
            }

            return bulkCopy;
        }
        catch
        {
            // If a mapping or setting throws, the copy is closed before rethrowing, because the
            // caller never receives it to dispose.
            bulkCopy.Close();
            throw;
        }
    }

    /// <summary>
    /// Maps only the three SqlServer flags. For example, KeepIdentity|KeepNulls (3) gives
    /// SqlBulkCopyOptions.KeepIdentity|KeepNulls, and PostgreSqlTextMode adds nothing here.
    /// </summary>
    private SqlBulkCopyOptions SqlBulkCopyOptions
    {
        get
        {
            var options = SqlBulkCopyOptions.Default;

            if (_options.HasFlag(BulkLoaderOptions.SqlServerKeepIdentity))
            {
                options |= SqlBulkCopyOptions.KeepIdentity;
            }

            if (_options.HasFlag(BulkLoaderOptions.SqlServerKeepNulls))
            {
                options |= SqlBulkCopyOptions.KeepNulls;
            }

            if (_options.HasFlag(BulkLoaderOptions.SqlServerFireTriggers))
            {
                options |= SqlBulkCopyOptions.FireTriggers;
            }

            return options;
        }
    }
}
