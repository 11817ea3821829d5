/*
 * Turns an XML document into indented JSON by building a tree of ExpandoObject nodes. The decoded
 * text is trimmed of NUL characters at both ends and parsed. ParseRecursive then walks its root
 * element, and the result is wrapped under the root's name. Attributes become trimmed string
 * properties and child elements become nested objects. Element text content is not read, so only
 * attributes and structure reach the output.
 */
using System.Dynamic;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Xml.Linq;
using Welletec.Plm.AppServer.WebApi.Utilities;

namespace Welletec.Plm.AppServer.WebApi.Entities;

internal class XmlToJsonConverter : IFormatConverter
{
    /// <summary>
    /// Преобразует массив байт в json
    /// Предварительно проверяется кодировка
    /// </summary>
    /// <param name="content">Массив байт</param>
    /// <returns>Результат преобразования в json формат</returns>
    public string Convert(byte[] content)
    {
        if (content == null)
        {
            throw new ArgumentNullException(nameof(content));
        }

        if (content.Length == 0)
        {
            throw new ArgumentOutOfRangeException(nameof(content));
        }

        try
        {
            var encodedContent = DecodeContent(content);
            
            // XDocument.Parse requires exactly one root element, so Elements().First() finds it
            // once parsing succeeds.
            var element = XDocument.Parse(DeleteNulSymbol(encodedContent)).Elements().First();
            var xmlObject = new ExpandoObject();
            var xmlFinalObject = new ExpandoObject();

            ParseRecursive(xmlObject, element);
            xmlFinalObject.TryAdd(element.Name.ToString(), xmlObject);
            
            return JsonSerializer.Serialize(xmlFinalObject, new JsonSerializerOptions
            {
                Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping,
                WriteIndented = true
            });
        }
        catch (Exception ex)
        {
            throw new Exception("Не удалось преобразовать содержимое в json", ex);
        }
    }

    private static string DecodeContent(byte[] content)
    {
        if (!EncodingChecker.IsUtf8(content))
        {
            return Encoding.GetEncoding(1251).GetString(content);
        }

        return Encoding.UTF8.GetString(content);
    }

    private static string DeleteNulSymbol(string? str)
    {
        return str?.Trim((char)0);
    }

    private static void ParseRecursive(ExpandoObject current, XElement currentNode)
    {
        foreach (var xElement in currentNode.Attributes())
        {
            // TryAdd never overwrites, so an attribute wins over a child element of the same name,
            // and later duplicate names are dropped.
            current.TryAdd(xElement.Name.ToString(), xElement.Value.Trim());
        }

        if (!currentNode.HasElements)
        {
            return;
        }

        // Only the first child's name is checked for repetition. For <r><s/><s/><t/></r> the
        // result is s as a two-item array plus t as an object. For <r><t/><s/><s/></r> the first
        // child t is unique, so the lower loop runs and TryAdd keeps only the first s.
        var firstChildName = currentNode.Elements().First().Name.ToString();

        // каждый элемент в отдельный json объект с типом массива с одинаковым названием
        // school(1), school(2) 
        if (currentNode.Elements(firstChildName).Count() > 1)
        {
            var elementList = new List<ExpandoObject>();

            foreach (var node in currentNode.Elements())
            {
                var element = new ExpandoObject();
                ParseRecursive(element, node);
                if (node.Name.ToString() == firstChildName)
                {
                    elementList.Add(element);
                }
                else
                {
                    current.TryAdd(node.Name.ToString(), element);
                }
            }

            // The list is added after the loop, so an attribute with the same name, stored
            // earlier, keeps the key and the list is discarded.
            current.TryAdd(firstChildName, elementList);

            return;
        }

        foreach (var node in currentNode.Elements())
        {
            var element = new ExpandoObject();
            ParseRecursive(element, node);
            current.TryAdd(node.Name.ToString(), element);
        }
    }
}
