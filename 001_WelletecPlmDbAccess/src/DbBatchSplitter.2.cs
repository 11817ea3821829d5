/*
 * Splits script text into batches according to the server type. SQL Server text goes through
 * SqlBatchSplitter, PostgreSQL text stays one batch, and any other type throws
 * ArgumentOutOfRangeException.
 */
using System;
using System.Collections.Generic;
using Welletec.Plm.Common;

// ReSharper disable once CheckNamespace
namespace Welletec.Plm.DbAccess;

public abstract class DbBatchSplitter
{
    internal abstract List<string> Split(string text);

    /// <summary>
    /// A null session falls back to default(DbServerType) and is dispatched like any other value.
    /// </summary>
    public static List<string> Split(DbSession db, string text) => Split(db?.ServerType ?? default(DbServerType), text);

    public static List<string> Split(DbServerType dbType, string text)
    {
        return dbType switch
        {
            DbServerType.MsSql => new SqlBatchSplitter().Split(text),
            DbServerType.PostgreSql => new List<string> { text },
            _ => throw new ArgumentOutOfRangeException(nameof(dbType)),
        };
    }
}
