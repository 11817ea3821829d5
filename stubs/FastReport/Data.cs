// Stand-in for FastReport's data classes (FastReport.Data, FastReport.Data.JsonConnection; not served): a JSON
// connection reads its JSON (an array of objects, or one object) into one table whose columns are the fields of
// the first object.
using System.Data.Common;
using System.Text.Json;

namespace FastReport.Data
{
   /// <summary>
   /// One table is built from the JSON: CreateAllTables clears Tables and reads the Json key of
   /// ConnectionString. When that key is not blank, it adds a table named JSON with one row per
   /// object. Non-object array items are skipped, columns gather new field names from every object,
   /// ignoring case, and row values are strings.
   /// </summary>
   public abstract class DataConnectionBase
   {
      public string Name { get; set; }

      public string ConnectionString { get; set; } = string.Empty;

      public List<TableDataSource> Tables { get; } = new();
   }

   public class TableDataSource
   {
      public string Name { get; set; }

      public ColumnCollection Columns { get; } = new();

      public List<Dictionary<string, object>> Rows { get; } = new();
   }

   public class Column
   {
      public string Name { get; set; }

      public string Alias { get; set; }

      public bool Calculated { get; set; }

      public Type DataType { get; set; } = typeof(string);

      public string Expression { get; set; } = string.Empty;
   }

   public class ColumnCollection : List<Column>
   {
      public Column FindByAlias(string alias) => Find(c => string.Equals(c.Alias ?? c.Name, alias, StringComparison.OrdinalIgnoreCase));
   }
}

namespace FastReport.Data.JsonConnection
{
   public class JsonDataSourceConnectionStringBuilder : DbConnectionStringBuilder
   {
      public JsonDataSourceConnectionStringBuilder()
      {
      }

      public JsonDataSourceConnectionStringBuilder(string connectionString)
      {
         ConnectionString = connectionString;
      }

      public string Json
      {
         get => TryGetValue(nameof(Json), out var value) ? (string)value : string.Empty;
         set => this[nameof(Json)] = value;
      }

      public bool SimpleStructure
      {
         get => TryGetValue(nameof(SimpleStructure), out var value) && bool.Parse(value.ToString());
         set => this[nameof(SimpleStructure)] = value.ToString();
      }
   }

   public class JsonDataSourceConnection : DataConnectionBase
   {
      public void CreateAllTables()
      {
         Tables.Clear();
         var json = new JsonDataSourceConnectionStringBuilder(ConnectionString).Json;
         if (string.IsNullOrWhiteSpace(json))
            return;
         using var document = JsonDocument.Parse(json);
         var rows = document.RootElement.ValueKind == JsonValueKind.Array
            ? document.RootElement.EnumerateArray().ToList()
            : [document.RootElement];
         var table = new TableDataSource { Name = "JSON" };
         foreach (var row in rows.Where(r => r.ValueKind == JsonValueKind.Object))
         {
            var values = new Dictionary<string, object>();
            foreach (var field in row.EnumerateObject())
            {
               if (table.Columns.FindByAlias(field.Name) == null)
                  table.Columns.Add(new Column { Name = field.Name });
               values[field.Name] = field.Value.ValueKind == JsonValueKind.String ? field.Value.GetString() : field.Value.GetRawText();
            }
            table.Rows.Add(values);
         }
         Tables.Add(table);
      }

      public Task CreateAllTablesAsync()
      {
         CreateAllTables();
         return Task.CompletedTask;
      }
   }
}
