using Welletec.Plm.AppServer.WebApi.Utilities;
using System.Dynamic;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Xml.Linq;

namespace Welletec.Plm.AppServer.WebApi.Entities;

/// <summary>
///     Класс для конвертирования содержимого в формат xml в формат JSON
/// </summary>
internal class XmlToJsonConverter : IFormatConverter
{
    /// <summary>
    ///     Конвертирует содержимое xml файла в json формат
    /// </summary>
    /// <param name="content">Содержимое файла</param>
    /// <exception cref="ArgumentNullException">Переданное в метод содержимое файла равно null</exception>
    /// <exception cref="ArgumentOutOfRangeException">Переданное в метод содержимое файла не содержит байты</exception>
    /// <exception cref="Exception">
    ///     Произошла ошибка при преобразовании переданного массива байт в виде строки в
    //      формат json
    /// </exception>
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
            // NUL characters at either end are trimmed, since XDocument.Parse rejects them.
            string decodedText = DeleteNulSymbol(DecodeContent(content));

            var xml = XDocument.Parse(decodedText);
            var firstElement = xml.Elements().First();

            // The root becomes the single key wrapping its contents, so <cfg a="1"/> gives
            // {"cfg":{"a":"1"}}.
            var parsedObjects = new ExpandoObject();
            var element = new ExpandoObject();
            ParseRecursive(parsedObjects, firstElement);
            ((IDictionary<string, object>)element).TryAdd(firstElement.Name.ToString(), parsedObjects);

            var options = new JsonSerializerOptions
            {
                Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping,
                WriteIndented = true
            };

            return JsonSerializer.Serialize(element, options);
        }
        catch (Exception ex)
        {
            throw new Exception("Не удалось преобразовать содержимое в json", ex);
        }
    }

    /// <summary>
    ///     Декодирует содержимое xml файла из массива байт
    /// </summary>
    /// <param name="content">Содержимое файла</param>
    private static string DecodeContent(byte[] content)
    {
        if (!EncodingChecker.IsUtf8(content))
        {
            return Encoding.GetEncoding(1251).GetString(content);
        }

        return Encoding.UTF8.GetString(content);
    }

    /// <summary>
    ///     Удаляет избыточные \0 (unicode-представление ASCII символа NUL) 
    //      которые появляются при чтении xml файла
    /// </summary>
    /// <param name="str">Содержимое xml файла</param>
    private static string? DeleteNulSymbol(string? str)
    {
        return str?.Trim('\0');
    }

    /// <summary>
    ///     Рекурсивно преобразует текст xml файла в формат json
    /// </summary>
    /// <param name="current">expandoObject, к которым надо добавить распарсенные атрибуты и элементы</param>
    /// <param name="currentNode">Текущий элемент xml</param>
    private static void ParseRecursive(ExpandoObject current, XElement currentNode)
    {
        var currentValues = (IDictionary<string, object>)current;

        // Attributes are added before child elements, so a child with the same name as an
        // attribute is skipped by TryAdd.
        foreach (var attr in currentNode.Attributes())
        {
            currentValues.TryAdd(attr.Name.ToString(), attr.Value.Trim());
        }

        // Element text is not written; a leaf keeps only its attributes, so <v>5</v> becomes {}.
        if (!currentNode.HasElements)
        {
            return;
        }

        var firstChildElementName = currentNode.Elements().First().Name.ToString();
        // Only the first child's name is tested. If it repeats, the children of that name go into one
        // list under it and the others keep their own names: <r><i/><i/></r> gives {"i":[{},{}]}.
        bool areElementsEqual = currentNode.Elements(firstChildElementName).Count() > 1;

        if (areElementsEqual)
        {
            var childObjects = new List<ExpandoObject>();
            foreach (var element in currentNode.Elements())
            {
                var obj = new ExpandoObject();
                ParseRecursive(obj, element);
                if (element.Name.ToString() == firstChildElementName)
                {
                    childObjects.Add(obj);
                }
                else
                {
                    currentValues.TryAdd(element.Name.ToString(), obj);
                }
            }
            currentValues.TryAdd(firstChildElementName, childObjects);
        }
        else
        {
            foreach (var element in currentNode.Elements())
            {
                var obj = new ExpandoObject();
                ParseRecursive(obj, element);
                // TryAdd keeps the first child of a given name; a later sibling with the same name
                // is skipped.
                currentValues.TryAdd(element.Name.ToString(), obj);
            }
        }
    }
}
