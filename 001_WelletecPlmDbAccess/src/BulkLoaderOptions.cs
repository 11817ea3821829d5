/*
 * Bit flags selecting bulk-load behaviour; values combine with bitwise OR.
 */
using System;

namespace Welletec.Plm.DbAccess;

[Flags]
public enum BulkLoaderOptions
{
    Default = 0,

    SqlServerKeepIdentity = 1,

    SqlServerKeepNulls = 2,

    PostgreSqlTextMode = 4,

    SqlServerFireTriggers = 8,

}
