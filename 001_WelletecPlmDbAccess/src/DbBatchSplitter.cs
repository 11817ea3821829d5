/*
 * Splits SQL text into separately executed batches by server type: MS SQL text goes through
 * SqlBatchSplitter, PostgreSQL text stays one batch, and any other type throws
 * ArgumentOutOfRangeException.
 */
using Welletec.Plm.Common;

namespace Welletec.Plm.DbAccess;

public abstract class DbBatchSplitter
{
    internal abstract List<string> Split(string text);

    public static List<string> Split(DbSession db, string text)
    {
        // A null session falls back to the enum's default value.
        return Split(db?.ServerType ?? default(DbServerType), text);
    }

    public static List<string> Split(DbServerType dbType, string text)
    {
        return dbType switch
        {
            DbServerType.MsSql => new SqlBatchSplitter().Split(text),
            DbServerType.PostgreSql => new List<string> { text },
            _ => throw new ArgumentOutOfRangeException(nameof(dbType))
        };
    }
}
