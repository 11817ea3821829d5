using System.Net.Http.Json;
using System.Text;
using System.Text.Json;
using Npgsql;
using Welletec.Plm.Tests.LoadTracker;
using Xunit;

namespace Welletec.Plm.Tests.AppServerStart;

/// <summary>
/// The health check with the COD stand-in running: its ini files list a database made for the test on this
/// machine's PostgreSQL and one that does not exist.
/// </summary>
public sealed class HealthCheckWithCodTests : ProgramsTest
{
   [Fact]
   public async Task HealthCheck_ChecksEachDatabaseOfLoodsmanCommonIni()
   {
      // PLM_TEST_PG overrides the server connection; without it, a local server with the postgres
      // account is used.
      var pg = new NpgsqlConnectionStringBuilder(Environment.GetEnvironmentVariable("PLM_TEST_PG")
                                                 ?? "Host=127.0.0.1;Port=5432;Username=postgres;Password=postgres");
      // A GUID in N format holds only hex digits, so the name needs no quoting in the SQL and
      // cannot clash between runs.
      var database = "appserver_start_" + Guid.NewGuid().ToString("N");
      await Execute(pg, $"create database {database}");
      try
      {
         var server = $"{pg.Host}:{pg.Port}";
         var files = Directory.CreateDirectory(Path.Combine(Folder, "files")).FullName;
         // Both entries point at the same server, but the no_ name has no database behind it, so
         // its check must fail.
         File.WriteAllText(Path.Combine(files, "LoodsmanCommon.ini"),
            $"[Databases]\r\n{database}=PostgreSql,{server}\r\nno_{database}=PostgreSql,{server}\r\n", Encoding.ASCII);
         // The section name is the same host:port value written as the server in
         // LoodsmanCommon.ini, which ties these credentials to both databases.
         File.WriteAllText(Path.Combine(files, "passwd.ini"),
            $"[{server}]\r\nLogin={pg.Username}\r\nPassword={pg.Password}\r\n", Encoding.ASCII);
         var codPort = FreePort();
         StartCodService(codPort, files);
         using var factory = new AppServerFactory { CodServiceUrl = $"http://127.0.0.1:{codPort}" };

         var health = await factory.CreateClient().GetFromJsonAsync<JsonElement>("/HealthCheck");

         Assert.True(health.GetProperty("codService").GetProperty("isHealth").GetBoolean());
         Assert.False(health.GetProperty("licenseService").GetProperty("isHealth").GetBoolean());
         // The overall result stays unhealthy because the licence service fails, even though COD
         // and one database pass.
         Assert.False(health.GetProperty("isHealth").GetBoolean());
         var databases = health.GetProperty("databases").EnumerateArray().ToList();
         // The databases come back in the order the ini file lists them.
         Assert.Equal([database, "no_" + database], databases.Select(x => x.GetProperty("databaseName").GetString()));
         Assert.True(databases[0].GetProperty("isHealth").GetBoolean());
         Assert.Equal("SQL", databases[0].GetProperty("sqlAuthType").GetString());
         Assert.Equal("PostgreSql", databases[0].GetProperty("providerDbType").GetString());
         Assert.False(databases[1].GetProperty("isHealth").GetBoolean());
      }
      finally
      {
         // WITH (FORCE) ends any connections the health check left open, so the drop does not fail
         // on them.
         await Execute(pg, $"drop database {database} with (force)");
      }
   }

   /// <summary>
   /// Opens a connection for one statement, runs it and closes the connection on return.
   /// </summary>
   private static async Task Execute(NpgsqlConnectionStringBuilder pg, string sql)
   {
      await using var connection = new NpgsqlConnection(pg.ConnectionString);
      await connection.OpenAsync();
      await new NpgsqlCommand(sql, connection).ExecuteNonQueryAsync();
   }
}
