/*
 * Describes one bulk-load column: reader field, target column, database type and Unicode flag.
 */
using System.Data;

namespace Welletec.Plm.DbAccess
{
    public class BulkLoaderColumnMapping
    {
        public string Destination { get; set; }

        public string Source { get; set; }

        public DbType DbType { get; set; }

        public bool IsUnicode { get; set; }
    }
}
