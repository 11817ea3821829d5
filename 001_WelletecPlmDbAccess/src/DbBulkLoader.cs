/*
 * Base for bulk loaders. Both Load overloads end in the subclass's LoadInternal; a DataTable is
 * first wrapped in a DataTableReader. When TraceDbCall logging is enabled, the source is first
 * buffered into a BufferedReader so that, after the load, the same rows can be rewound and written
 * into a DbLoadTable XML log packet. That packet also records connection details, duration and any
 * error message.
 */
using System.Data;
using System.Linq;
using Welletec.Plm.Common.Log;

namespace Welletec.Plm.DbAccess;

internal abstract class DbBulkLoader : IBulkLoader
{
    protected readonly DbSession DbSession;

    public DbBulkLoader(DbSession dbSession)
    {
        DbSession = dbSession ?? throw new ArgumentNullException(nameof(dbSession));
    }

    public void Load(DataTable source, string destinationTable, BulkLoaderColumnMapping[] mapping)
    {
        using var reader = new DataTableReader(source);
        Load(reader, destinationTable, mapping);
    }

    public void Load(IDataReader source, string destinationTable, BulkLoaderColumnMapping[] mapping)
    {
        // Without tracing, the source streams straight to LoadInternal with no buffering or
        // timing.
        if (!Logger.IsEnabled(Tags.TraceDbCall))
        {
            LoadInternal(source, destinationTable, mapping);
            return;
        }

        var sw = System.Diagnostics.Stopwatch.StartNew();
        // Buffering reads the whole source into memory before the load starts, so tracing costs
        // memory proportional to the data.
        using var table = new BufferedReader(source);
        Exception? errorInfo = null;
        try
        {
            LoadInternal(table, destinationTable, mapping);
        }
        catch (Exception e)
        {
            errorInfo = e;
            // The original exception propagates unchanged; the finally block still logs it as
            // errMsg.
            throw;
        }
        finally
        {
            // LoadInternal has consumed the buffered rows, so they are rewound for the log packet
            // to read from the first row.
            table.Reset();
            LogLoadTable(table, destinationTable, mapping, sw.Elapsed, errorInfo);
        }
    }

    private void LogLoadTable(BufferedReader source, string destinationTable, BulkLoaderColumnMapping[] mapping, TimeSpan duration, Exception? e)
    {
        Logger.LogPacket(Tags.TraceDbCall, new DbLoadTableLogPacket
        {
            TableName = destinationTable,
            Table = source,
            Mapping = mapping,
            Server = DbSession.ServerName,
            Database = DbSession.DatabaseName,
            Username = DbSession.UserCredential?.Username,
            Duration = duration,
            ErrorMessage = e?.Message
        });
    }

    private class DbLoadTableLogPacket : ILogPacket
    {
        public string? Server { get; set; }

        public string? Database { get; set; }

        public string? Username { get; set; }

        public string? ErrorMessage { get; set; }

        public TimeSpan Duration { get; set; }

        public string TableName { get; set; } = null!;

        public BufferedReader Table { get; set; } = null!;

        public BulkLoaderColumnMapping[] Mapping { get; set; } = null!;

        public void Serialize(System.Xml.XmlWriter writer)
        {
            writer.WriteStartElement("DbLoadTable");
            writer.WriteAttributeString("table", TableName);
            writer.WriteAttributeString("user", Username);
            writer.WriteAttributeString("dbName", Database);
            writer.WriteAttributeString("server", Server);

            // Milliseconds with two decimals, e.g. 12.345 ms is written as "12.35".
            writer.WriteAttributeString("duration", Duration.TotalMilliseconds.ToString("F2"));
            if (!string.IsNullOrEmpty(ErrorMessage))
            {
                writer.WriteAttributeString("errMsg", ErrorMessage);
            }

            writer.WriteRaw(Environment.NewLine);
            writer.WriteStartElement("Columns");
            foreach (var columnMapping in Mapping)
            {
                writer.WriteStartElement("Column");
                writer.WriteAttributeString("name", columnMapping.Destination);
                writer.WriteEndElement();
            }

            writer.WriteEndElement();
            writer.WriteRaw(Environment.NewLine);
            writer.WriteStartElement("Rows");
            // Row attributes are named by mapping position, so three mappings give c0, c1 and c2,
            // matching the order of the Column elements written above.
            var rowAttributeNames = Enumerable.Range(0, Mapping.Length).Select(x => "c" + x).ToArray();
            // Each mapping's Source is resolved to an ordinal once, case-insensitively; a source
            // name missing from the table throws KeyNotFoundException while serializing.
            var columnOrdinals = Mapping.Select(m => Table.GetOrdinal(m.Source)).ToArray();
            while (Table.Read())
            {
                writer.WriteStartElement("Row");

                for (var i = 0; i < Mapping.Length; i++)
                {
                    writer.WriteAttributeString(rowAttributeNames[i], LogObjectConverter.ToString(Table[columnOrdinals[i]]));
                }

                writer.WriteEndElement();
            }

            writer.WriteEndElement();

            writer.WriteEndElement();
        }
    }

    protected abstract void LoadInternal(IDataReader source, string destinationTable, BulkLoaderColumnMapping[] mapping);
}
