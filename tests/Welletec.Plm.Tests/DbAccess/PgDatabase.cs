/*
 * Creates a uniquely named database in the constructor and drops it in Dispose, both through a
 * short-lived admin connection; Open hands out sessions to that database.
 */
using Npgsql;
using Welletec.Plm.Common;
using Welletec.Plm.DbAccess;

namespace Welletec.Plm.Tests.DbAccess;

/// <summary> A database of its own on the test PostgreSQL (env PLM_TEST_PG), dropped at the end. </summary>
public sealed class PgDatabase : IDisposable
{
   private readonly NpgsqlConnectionStringBuilder _server = new(
      Environment.GetEnvironmentVariable("PLM_TEST_PG") ?? "Host=127.0.0.1;Port=5432;Username=postgres;Password=postgres");

   /// <summary>
   /// Twelve hex digits of a GUID keep the name unique and a valid unquoted identifier.
   /// </summary>
   public string Name { get; } = "plm_dbaccess_" + Guid.NewGuid().ToString("N")[..12];

   public PgDatabase() => Admin($"CREATE DATABASE {Name}");

   public DbSession Open()
   {
      var db = new DbSession(new PostgreSqlConnectionInfo(_server.Host, _server.Port, Name), _server.Username, _server.Password, "tests");
      db.Open();
      return db;
   }

   public void Dispose() => Admin($"DROP DATABASE IF EXISTS {Name} WITH (FORCE)");

   private void Admin(string sql)
   {
      // Connects to the postgres database, since a database cannot be dropped while connected to,
      // and turns pooling off so no idle connection is kept.
      using var conn = new NpgsqlConnection(new NpgsqlConnectionStringBuilder(_server.ConnectionString) { Database = "postgres", Pooling = false }.ConnectionString);
      conn.Open();
      using var cmd = new NpgsqlCommand(sql, conn);
      cmd.ExecuteNonQuery();
   }
}
