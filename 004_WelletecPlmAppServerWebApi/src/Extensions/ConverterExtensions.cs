/*
 * Extension helpers that turn an XML string into an object of type T via XmlSerializer, and a bool
 * into 1 or 0.
 */
using System.Xml.Serialization;

namespace Welletec.Plm.AppServer.WebApi.Extensions;

internal static class ConverterExtensions
{
	public static T DeserializeXml<T>(this string xml)
	{
		var serializer = new XmlSerializer(typeof(T));
		using var sr = new StringReader(xml);
		return (T)serializer.Deserialize(sr);
	}

	/// <summary>
	/// Признак как число: 1 - истина, 0 - ложь.
	/// </summary>
	public static int ToInt(this bool value) => value ? 1 : 0;
}
