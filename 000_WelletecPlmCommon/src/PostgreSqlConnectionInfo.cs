/*
 * Describes a PostgreSQL database by host, port and name. ServerName joins host and port, so host
 * "db1" and port 5432 give "db1:5432".
 */
namespace Welletec.Plm.Common;

/// <summary> A PostgreSQL database at Host:Port. </summary>
public class PostgreSqlConnectionInfo : DbConnectionInfo
{
   public PostgreSqlConnectionInfo(string host, int port, string databaseName) : base(databaseName)
   {
      Host = host;
      Port = port;
   }

   public string Host { get; }

   public int Port { get; }

   public override string ServerName => Host + ":" + Port;

   public override DbServerType DbType => DbServerType.PostgreSql;
}
