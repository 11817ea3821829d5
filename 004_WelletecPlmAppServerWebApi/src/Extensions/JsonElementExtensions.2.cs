/*
 * Converts JsonElement values into plain CLR values. ConvertToQuickParamValue expects a JSON array
 * of exactly four items. It re-parses the element as JsonElement[] and maps each item through
 * GetValue, which switches on the value kind.
 */
using System.Buffers;
using System.Text.Json;

namespace Welletec.Plm.AppServer.WebApi.Extensions;

internal static class JsonElementExtensions
{
		/// <summary>
		/// Конвертирует тип JsonElement[] в object[]
		/// В последствии используется для поиска строки библиотеки
		/// </summary>
		/// <param name="element">Тип поля = JsonElement[]</param>
		/// <returns>Массив объектов</returns>
		/// <exception cref="ArgumentException"></exception>
		public static object[] ConvertToQuickParamValue(JsonElement element)
		{
			// The element is turned back into text and re-parsed, so input that is not an array
			// throws JsonException here.
			var value = (JsonElement[])JsonSerializer.Deserialize(element.ToString(), typeof(JsonElement[]));
			// Any count other than four, such as a three-item array, is rejected.
			if (value.Length != 4)
			{
				throw new ArgumentException("Неверный формат входных данных", nameof(element));
			}
			return new object[] { value[0].GetValue(), value[1].GetValue(), value[2].GetValue(), value[3].GetValue() };
		}
		
		/// <summary>
		/// Получает значение в зависимости от типа
		/// </summary>
		/// <param name="element">Сериализируемый json-объект</param>
		/// <returns>Тип свойства catalogElement = object[]</returns>
		/// <exception cref="ArgumentOutOfRangeException"></exception>
		/// <exception cref="ArgumentException"></exception>
		/// <exception cref="NotImplementedException"></exception>
		public static object GetValue(this JsonElement element)
		{
			switch (element.ValueKind)
			{
				case JsonValueKind.Undefined:
					return null;
				case JsonValueKind.Object:
				{
					// Objects are written to a buffer and deserialized as object, which
					// System.Text.Json returns as a fresh JsonElement rather than a dictionary.
					var arrayWriter = new ArrayBufferWriter<byte>();
					using (var uft8Writer = new Utf8JsonWriter(arrayWriter))
					{
						element.WriteTo(uft8Writer);
					}
					return JsonSerializer.Deserialize<object>(arrayWriter.WrittenSpan);
				}
				case JsonValueKind.Array:
					throw new NotImplementedException();
				case JsonValueKind.String:
				{
					// A string in GUID format comes back as a Guid, and every other string as a
					// string.
					if (element.TryGetGuid(out var guid))
					{
						return guid;
					}

					var str = element.GetString();
					return str;
				}
				case JsonValueKind.Number:
				{
					// Numbers take the narrowest type that fits: 5 gives int, 3000000000 exceeds
					// Int32 and gives long, and 1.5 gives double.
					if (element.TryGetInt32(out var intValue))
					{
						return intValue;
					}

					if (element.TryGetInt64(out var longValue))
					{
						return longValue;
					}

					if (element.TryGetDouble(out var doubleValue))
					{
						return doubleValue;
					}

					throw new ArgumentException("Не удалось определить тип числа", nameof(element));
				}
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
