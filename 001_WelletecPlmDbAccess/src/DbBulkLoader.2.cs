/*
 * Base for bulk loaders: subclasses implement LoadInternal, and the public Load methods wrap it. A
 * DataTable source is first wrapped in a DataTableReader. When TraceDbCall logging is on, the
 * source is first copied into a BufferedReader. That way the rows can be loaded, rewound and then
 * written into a DbLoadTable log packet, with the elapsed time and any error message. When that
 * logging is off, the source goes straight to LoadInternal with no buffering and no log.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Xml;
using Welletec.Plm.Common.Log;

// ReSharper disable once CheckNamespace
namespace Welletec.Plm.DbAccess;

internal abstract class DbBulkLoader : IBulkLoader
{
    protected readonly DbSession DbSession;

    public DbBulkLoader(DbSession dbSession) => DbSession = dbSession ?? throw new ArgumentNullException(nameof(dbSession));

    public void Load(DataTable source, string destinationTable, BulkLoaderColumnMapping[] mapping)
    {
        using var r = new DataTableReader(source);
        Load(r, destinationTable, mapping);
    }

    public void Load(IDataReader source, string destinationTable, BulkLoaderColumnMapping[] mapping)
    {
        if (!Logger.IsEnabled(Tags.TraceDbCall))
        {
            LoadInternal(source, destinationTable, mapping);
            return;
        }

        // The stopwatch starts before buffering, so the logged duration includes the time spent
        // copying the source into memory.
        var w = Stopwatch.StartNew();
        using var table = new BufferedReader(source);
        Exception e = null;
        try
        {
            LoadInternal(table, destinationTable, mapping);
        }
        catch (Exception ex)
        {
            e = ex;
            // The bare throw keeps the original stack trace; e is kept only so the log packet can
            // carry its message.
            throw;
        }
        finally
        {
            // LoadInternal has consumed the buffered rows, so they are rewound here for the
            // packet's serializer to read again.
            table.Reset();
            // This runs in finally, so a failed load is logged as well, with its error message.
            LogLoadTable(table, destinationTable, mapping, w.Elapsed, e);
        }
    }

    private void LogLoadTable(
        BufferedReader source,
        string destinationTable,
        BulkLoaderColumnMapping[] mapping,
        TimeSpan duration,
        Exception e)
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
            ErrorMessage = e?.Message,
        });
    }

    protected abstract void LoadInternal(IDataReader source, string destinationTable, BulkLoaderColumnMapping[] mapping);

    private class DbLoadTableLogPacket : ILogPacket
    {
        public string Server { get; set; }
        public string Database { get; set; }
        public string Username { get; set; }
        public string ErrorMessage { get; set; }
        public TimeSpan Duration { get; set; }
        public string TableName { get; set; }
        public BufferedReader Table { get; set; }
        public BulkLoaderColumnMapping[] Mapping { get; set; }

        /// <summary>
        /// Writes the call attributes, then a Columns list with each mapping's destination name,
        /// then one Row per buffered row. The attributes are written in mapping order.
        /// </summary>
        public void Serialize(XmlWriter writer)
        {
            writer.WriteStartElement("DbLoadTable");
            writer.WriteAttributeString("table", TableName);
            writer.WriteAttributeString("user", Username);
            writer.WriteAttributeString("dbName", Database);
            writer.WriteAttributeString("server", Server);
            writer.WriteAttributeString("duration", Duration.TotalMilliseconds.ToString("F2"));
            if (!string.IsNullOrEmpty(ErrorMessage)) writer.WriteAttributeString("errMsg", ErrorMessage);
            writer.WriteRaw(Environment.NewLine);

            writer.WriteStartElement("Columns");
            foreach (var item in Mapping)
            {
                writer.WriteStartElement("Column");
                writer.WriteAttributeString("name", item.Destination);
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
            writer.WriteRaw(Environment.NewLine);

            writer.WriteStartElement("Rows");
            // Attribute names are positional: the mapping at index 2 becomes attribute c2, which
            // matches the third Column element above.
            var attributeNames = Enumerable.Range(0, Mapping.Length).Select(x => "c" + x).ToArray();
            // Source column names are resolved once and case-insensitively; a source name the
            // reader lacks throws KeyNotFoundException.
            var columns = Mapping.Select(m => Table.GetOrdinal(m.Source)).ToArray();
            // Reads from the reader's current position, so it depends on the Reset done before the
            // packet is logged.
            while (Table.Read())
            {
                writer.WriteStartElement("Row");
                for (var i = 0; i < Mapping.Length; i++)
                    writer.WriteAttributeString(attributeNames[i], LogObjectConverter.ToString(Table[columns[i]]));

                writer.WriteEndElement();
            }
            writer.WriteEndElement();

            writer.WriteEndElement();
        }
    }
}
