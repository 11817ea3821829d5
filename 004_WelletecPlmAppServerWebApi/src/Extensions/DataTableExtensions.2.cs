using Welletec.Plm.Common.Mapping;
using Welletec.Plm.DataPacket;
using System.Data;
using System.Linq;
using System.Text.Json;

namespace Welletec.Plm.AppServer.WebApi.Extensions;
/// <summary>
/// Расширения для DataTable.
/// </summary>
public static class DataTableExtensions
{
    /// <summary>
    /// Читает таблицу в перечисление классов.
    /// </summary>
    /// <typeparam name="T">Класс, в который надо преобразовать данные DataTable.</typeparam>
    public static IEnumerable<T> ReadToEnumerable<T>(this DataTable dataTable)
        where T : class
    {
        IEnumerable<T> toReturn = Enumerable.Empty<T>();
        // The table is packed into a data packet and read back through DbMapper, so T is filled by
        // DbMapper's rules for mapping columns to members.
        var packed = MidasDatasetPacker.Pack(new DataTableReader(dataTable), null);
        using (var deserializer = new DataPacketReader(packed))
        {
            // The result must hold no reference to the reader after it is disposed. If
            // MapToEnumerable is lazy, enumerating the result would read from a disposed reader.
            toReturn = DbMapper.MapToEnumerable<T>(deserializer);
        }

        return toReturn;
    }

    /// <summary>
    /// Конвертирует содержимое DataTable в строку JSON.
    /// </summary>
    /// <param name="dataTable">Таблица данных, которую нужно преобразовать в JSON.</param>
    /// <param name="options">Параметры сериализации JSON (опционально).</param>
    /// <returns>JSON-строка, содержащая данные таблицы.</returns>
    public static string ToJsonText(this DataTable dataTable, JsonSerializerOptions options = null)
    {
        if (dataTable == null)
        {
            // A null table gives an empty string rather than "[]".
            return string.Empty;
        }

        // Each row becomes an object keyed by column name, so the output is a JSON array of such
        // objects.
        return JsonSerializer.Serialize(
            from DataRow row in dataTable.Rows
            select dataTable.Columns.OfType<DataColumn>().ToDictionary(col => col.ColumnName, c => row.IsNull(c) ? null : row[c]),
            options
        );
    }
}
