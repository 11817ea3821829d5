/*
 * Kinds of database server that DbConnectionInfo.DbType reports.
 */
namespace Welletec.Plm.Common;

public enum DbServerType
{
   NotSpecified,
   Unknown,
   MsSql,
   PostgreSql
}
