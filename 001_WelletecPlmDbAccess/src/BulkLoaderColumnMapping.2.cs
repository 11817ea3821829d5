/*
 * Describes one column for a bulk load: source and destination column names, the value type, and
 * whether strings are Unicode.
 */
namespace Welletec.Plm.DbAccess
{
    using System.Data;

    public class BulkLoaderColumnMapping
    {
        public string Destination { get; set; }

        public string Source { get; set; }

        public DbType DbType { get; set; }
        public bool IsUnicode { get; set; }
    }
}
