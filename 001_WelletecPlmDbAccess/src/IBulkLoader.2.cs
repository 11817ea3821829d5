/*
 * Contract for copying rows from a reader or a table into a destination table through column
 * mappings.
 */
using System.Data;

namespace Welletec.Plm.DbAccess
{
    public interface IBulkLoader
    {
        void Load(IDataReader source, string destinationTable, BulkLoaderColumnMapping[] mapping);
        void Load(DataTable source, string destinationTable, BulkLoaderColumnMapping[] mapping);
    }
}
