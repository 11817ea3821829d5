/*
 * Runs DbSession against a real PostgreSQL database from the PgDatabase fixture, which every test
 * in the class shares. Each test opens its own session, usually through Open, which recreates a
 * named table. It then drives queries, commands with output or cursor parameters, a transaction,
 * bulk loading, dump restore or a failing insert. Results are read back through Items, which maps
 * rows to Item by column name.
 */
using System.Data;
using Npgsql;
using Welletec.Plm.Common;
using Welletec.Plm.Common.Mapping;
using Welletec.Plm.DbAccess;
using Welletec.Plm.DbAccess.DbExceptions;
using Xunit;

namespace Welletec.Plm.Tests.DbAccess;

public class DbSessionPostgreSqlTests : IClassFixture<PgDatabase>
{
   /// <summary>
   /// Rows are mapped by these Column names, so queries alias their columns to id and name.
   /// </summary>
   public class Item
   {
      [Column("id")] public int Id { get; set; }
      [Column("name")] public string Name { get; set; }
   }

   private readonly PgDatabase _database;

   public DbSessionPostgreSqlTests(PgDatabase database) => _database = database;

   /// <summary>
   /// Drops and recreates the table so earlier runs leave no rows behind; the caller disposes the
   /// returned session.
   /// </summary>
   private DbSession Open(string table)
   {
      var db = _database.Open();
      db.ExecuteCommand("init", $"drop table if exists {table}; create table {table} (id int primary key, name text)");
      return db;
   }

   /// <summary>
   /// The same text is passed in both text positions of CreateQuery.
   /// </summary>
   private static List<Item> Items(DbSession db, string text, QueryParameters parameters = null) =>
      db.CreateQuery<Item>("get", text, text, parameters).ExecuteList();

   [Fact]
   public void Query_with_parameters_is_mapped_to_dto()
   {
      using var db = Open("t_query");
      db.ExecuteCommand("fill", "insert into t_query values (1, 'one'), (2, 'two'), (3, 'three')");
      var parameters = new QueryParameters { { "minId", DbType.Int32, 2 } };

      // :name: marks a parameter, and minId 2 keeps rows 2 and 3 in id order.
      var items = Items(db, "select id, name from t_query where id >= :minId: order by id", parameters);

      Assert.Equal(new[] { "two", "three" }, items.Select(x => x.Name));
      Assert.Equal(3, items[1].Id);
   }

   [Fact]
   public void Exec_statement_returns_output_parameter()
   {
      using var db = Open("t_out");
      db.ExecuteCommand("fn", "create or replace function f_double(p int, out r int) language plpgsql as $$ begin r := p * 2; end $$");
      var parameters = new QueryParameters { { "p", DbType.Int32, 21 }, { "r", ParameterDirection.Output, DbType.Int32 } };

      // The exec form with named arguments runs the function, and the out argument r comes back as
      // 21 * 2 = 42.
      var result = db.ExecuteCommand("call", "exec f_double(p => :p:, r => :r:);", parameters);

      Assert.Equal(42, result.GetOutputParameter<int>("r"));
   }

   [Fact]
   public void Exec_statement_reads_rows_from_cursor()
   {
      using var db = Open("t_cur");
      db.ExecuteCommand("fill", "insert into t_cur values (1, 'one'), (2, 'two')");
      db.ExecuteCommand("fn", "create or replace function f_items(p int, cr refcursor) returns refcursor language plpgsql as $$ " +
                              "begin open cr for select id, name from t_cur where id >= p order by id; return cr; end $$");
      var parameters = new QueryParameters { { "p", DbType.Int32, 2 } };

      // :pCr: is not among the given parameters; the rows the function opens on that cursor become
      // the query's result, here only id 2.
      var items = Items(db, "exec f_items(p => :p:, cr => :pCr:);", parameters);

      Assert.Equal("two", Assert.Single(items).Name);
   }

   [Fact]
   public void Rolled_back_transaction_leaves_nothing()
   {
      using var db = Open("t_tx");
      using (var tx = db.BeginTransaction())
      {
         db.ExecuteCommand("ins", "insert into t_tx values (1, 'one')");
         // The rollback happens inside the using block, so the insert is undone before the table
         // is read again.
         tx.Rollback();
      }

      Assert.Empty(Items(db, "select id, name from t_tx"));
   }

   [Theory]
   [InlineData(true)]
   [InlineData(false)]
   public void Bulk_load_writes_every_row(bool binaryMode)
   {
      // Each mode gets its own table, since both theory cases share the database.
      var table = binaryMode ? "t_bulk_bin" : "t_bulk_text";
      using var db = Open(table);
      // A comma with quotes, a null and the plain text "N" must all come back unchanged in both
      // binary and text mode.
      var rows = new[] { new Item { Id = 1, Name = "a, \"quoted\"" }, new Item { Id = 2, Name = null }, new Item { Id = 3, Name = "N" } };

      db.LoadTable(rows, "#" + table, table, m => m.Map("id", x => x.Id, DbType.Int32).Map("name", x => x.Name, DbType.String), binaryMode);

      var loaded = Items(db, $"select id, name from {table} order by id");
      Assert.Equal(rows.Select(x => (x.Id, x.Name)), loaded.Select(x => (x.Id, x.Name)));
   }

   [Fact]
   public void Restore_dump_runs_every_statement()
   {
      using var db = _database.Open();
      // Semicolons inside a comment, a quoted string, a dollar-quoted body and an E-string must
      // not end a statement.
      const string dump = """
         -- a plain dump; a ; in a comment
         SET client_encoding = 'UTF8';
         CREATE TABLE dump_t (id integer, note text);
         CREATE FUNCTION dump_f() RETURNS integer LANGUAGE plpgsql AS $fn$ begin return 7; end; $fn$;
         INSERT INTO dump_t VALUES (1, 'a;b');
         INSERT INTO dump_t VALUES (2, E'it\'s (;)');
         """;

      new PostgreSqlRestoreDump(db).Restore(new StringReader(dump));

      var notes = Items(db, "select dump_f() as id, note as name from dump_t order by id");
      Assert.Equal(new[] { "a;b", "it's (;)" }, notes.Select(x => x.Name));
      // dump_f() fills the id column, so an id of 7 shows the function was created and callable.
      Assert.Equal(7, notes[0].Id);
   }

   [Fact]
   public void Restore_dump_runs_a_last_statement_that_ends_with_its_dollar_quoted_body()
   {
      using var db = Open("dump_end");

      // The last statement has no closing semicolon and ends right after its $$ body, so it runs
      // only if the end of input completes it.
      new PostgreSqlRestoreDump(db).Restore(new StringReader("insert into dump_end values (1, 'one');\ndo $$ begin insert into dump_end values (2, 'two'); end $$"));

      Assert.Equal(new[] { "one", "two" }, Items(db, "select id, name from dump_end order by id").Select(x => x.Name));
   }

   [Fact]
   public void Restore_empty_dump_runs_nothing()
   {
      using var db = _database.Open();

      // An empty reader must finish without throwing.
      new PostgreSqlRestoreDump(db).Restore(new StringReader(""));
   }

   [Fact]
   public void Failing_statement_raises_postgres_exception_with_detail()
   {
      using var db = Open("t_err");
      db.ExecuteCommand("ins", "insert into t_err values (1, 'one')");

      // A second insert of id 1 breaks the primary key.
      var ex = Assert.Throws<PostgresDbInvocationException>(() => db.ExecuteCommand("ins", "insert into t_err values (1, 'again')"));

      Assert.Equal(PostgresErrorCodes.UniqueViolation, Assert.IsType<PostgresException>(ex.InnerException).SqlState);
      // Npgsql redacts DETAIL unless the connection asks for it; the other diagnostic fields are in the message.
      Assert.Contains("SqlState: 23505", ex.Message);
      Assert.Contains("ConstraintName: t_err_pkey", ex.Message);
   }
}
