/*
 * Turns a DataTable into typed objects or JSON text. ReadToEnumerable packs the table into a data
 * packet with MidasDatasetPacker, opens it with DataPacketReader and lets DbMapper map the rows to
 * T. ToJsonText builds one dictionary per row, keyed by column name, and serializes the list.
 */
using System.Collections;
using System.Data;
using System.Text.Json;
using Welletec.Plm.Common.Mapping;
using Welletec.Plm.DataPacket;

namespace Welletec.Plm.AppServer.WebApi.Extensions;

public static class DataTableExtensions
{
    public static IEnumerable<T> ReadToEnumerable<T>(this DataTable dataTable, bool isUnicodeStrings = true) where T : class
    {
        IEnumerable<T> values = [];

        using (var reader = new DataPacketReader(
                   MidasDatasetPacker.Pack(new DataTableReader(dataTable), isUnicodeStrings: isUnicodeStrings)))
        {
            values = DbMapper.MapToEnumerable<T>(reader);
        }

        return values;
    }

    public static string ToJsonText(this DataTable dataTable, JsonSerializerOptions? options = null)
    {
        // A null table gives an empty string, not "null" or "[]".
        if (dataTable is null) return string.Empty;
        var rows = dataTable.Rows.OfType<DataRow>();
        // DBNull is turned into null so the serializer writes JSON null. For example, columns Id
        // and Name with one row (1, DBNull) give [{"Id":1,"Name":null}] under default options.
        var records = rows.Select(row =>
            dataTable.Columns.OfType<DataColumn>().ToDictionary(col => col.ColumnName,
                c => row[c] == DBNull.Value ? null : (object)row[c]));

        return JsonSerializer.Serialize(records, options);
    }
}
