/*
 * Converts JSON elements into plain CLR values. ConvertToQuickParamValue expects a JSON array of
 * exactly four items and passes each one through GetValue. GetValue maps each JSON value kind to a
 * matching .NET type.
 */
using System.Buffers;
using System.Text.Json;

namespace Welletec.Plm.AppServer.WebApi.Extensions;

internal static class JsonElementExtensions
{
    public static object?[] ConvertToQuickParamValue(this JsonElement element)
    {
        // The element is written back to text and parsed as JsonElement[], so a non-array element
        // makes Deserialize throw JsonException.
        var result = JsonSerializer.Deserialize(element.ToString(), typeof(JsonElement[])) as JsonElement[];

        // JSON null gives a null result, and that or any length other than four throws
        // ArgumentException.
        if (result?.Length != 4)
        {
            throw new ArgumentException("Неверный формат входных данных", nameof(element));
        }

        // For example, ["a", 5, true, null] gives {"a", 5 as int, true, null}. A nested array in
        // any slot throws NotSupportedException.
        return [result[0].GetValue(),result[1].GetValue(),result[2].GetValue(),result[3].GetValue()];
    }
    
    public static object? GetValue(this JsonElement element)
    {
        switch (element.ValueKind)
        {
            case JsonValueKind.Undefined:
                return null;
            case JsonValueKind.Object:
                // The object is copied into a buffer and deserialized as object, which
                // System.Text.Json returns as a JsonElement of its own.
                var bufferWriter = new ArrayBufferWriter<byte>();
                using (var writer = new Utf8JsonWriter(bufferWriter))
                {
                    element.WriteTo(writer);
                }

                return JsonSerializer.Deserialize<object>(bufferWriter.WrittenSpan);
            case JsonValueKind.Array:
                throw new NotSupportedException("Массивы не поддерживаются");
            case JsonValueKind.String:
                // A GUID-shaped string comes back as a Guid; any other string comes back as a
                // string.
                if (element.TryGetGuid(out var guid)) return guid;
                return element.GetString();
            case JsonValueKind.Number:
                // Picks the narrowest type that fits: 5 gives int, 3000000000 gives long, 1.5
                // gives double. A number that none of the three accepts throws.
                if (element.TryGetInt32(out var int32Result)) return int32Result;
                if (element.TryGetInt64(out var int64Result)) return int64Result;
                if (element.TryGetDouble(out var doubleResult)) return doubleResult;
                throw new ArgumentException("Не удалось определить тип числа", nameof(element));
            case JsonValueKind.True:
            case JsonValueKind.False:
                return element.GetBoolean();
            case JsonValueKind.Null:
                return null;
            default:
                throw new ArgumentOutOfRangeException(nameof(element), "Не удалось определить тип элемента");
        }
    }
}
