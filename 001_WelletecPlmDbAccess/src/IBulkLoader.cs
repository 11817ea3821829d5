/*
 * Contract for bulk-copying rows from a reader or a DataTable into a named table via column
 * mappings.
 */
#nullable enable
using System;
using System.Data;

namespace Welletec.Plm.DbAccess;

public interface IBulkLoader
{
    void Load(IDataReader source, String destinationTable, BulkLoaderColumnMapping[] mapping);
    void Load(DataTable source, String destinationTable, BulkLoaderColumnMapping[] mapping);
}
