using Npgsql;
using Welletec.Plm.Tests.AppServerData;

namespace Welletec.Plm.Tests.ObjectSearch;

/// <summary> One value that a query reads from a test's database. </summary>
internal static class DatabaseQuery
{
   public static T Scalar<T>(this AppServerDatabase db, string sql)
   {
      var cs = new NpgsqlConnectionStringBuilder(AppServerDataTests.Pg.ConnectionString) { Database = db.Name };
      using var connection = new NpgsqlConnection(cs.ConnectionString);
      connection.Open();
      using var command = new NpgsqlCommand(sql, connection);
      return (T)Convert.ChangeType(command.ExecuteScalar(), typeof(T));
   }
}
