using System;

namespace Welletec.Plm.DbAccess
{
    /// <summary>
    /// Flags combine; each bit applies to one server only and is ignored by loaders for the other.
    /// </summary>
    [Flags]
    public enum BulkLoaderOptions
    {
        /// <summary>
        /// Zero leaves every server-side default in place.
        /// </summary>
        Default = 0,

        /// <summary>
        /// Specifies that identity value or values in the source data source are preserved. 
        /// If not specified, table-defined values are used.
        /// </summary>
        SqlServerKeepIdentity = 0b0001,

        /// <summary>
        /// Specifies that NULL values should be inserted in the destination table, if a null value is present in the source data
        /// </summary>
        SqlServerKeepNulls = 0b0010,
        
        /// <summary>
        /// Specifies that COPY raw input data independent of special meanings of specific 
        /// characters (delimiter, quote, escape, line feed). Input data must be UTF8 encoded
        /// </summary>
        PostgreSqlTextMode = 0b0100,
    }
}
