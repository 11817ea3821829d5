/*
 * Converts auto-operation variables between an XML row format and AutoOperationVariable objects.
 * ParseFromXmlString reads every ROW element's _VARNAME, _VARTYPE, _VALUE and _READONLY
 * attributes. It repairs mis-decoded Cyrillic text with Normalize and maps Russian type names to
 * the enum. SetVariablesToXml does the reverse: it rebuilds the first ROWDATA element from the
 * given variables, checking each value against its type. Failures in either direction surface as
 * PdmException 70107. The two encodings Normalize relies on are created once in the static
 * constructor.
 */
using Welletec.Plm.AppServer.Common;
using Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.RouteItems;
using Welletec.Plm.AppServer.WebApi.Enums.Workflow;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace Welletec.Plm.AppServer.WebApi.Controllers.RouteItems;

public static class AutoOperationVariablesParseHelper
{
    /// <summary>
    /// Both encodings are created in the static constructor and are used together by Normalize to
    /// reread text that was decoded with the wrong code page.
    /// </summary>
    private static readonly Encoding Iso8859;
    private static readonly Encoding Windows1251;

    static AutoOperationVariablesParseHelper()
    {
        // On .NET Core only a few encodings are built in, and registering the code pages provider
        // lets GetEncoding(1251) succeed instead of throwing.
        Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
        Iso8859 = Encoding.GetEncoding(28591);
        Windows1251 = Encoding.GetEncoding(1251);
    }

    public static List<AutoOperationVariable> ParseFromXmlString(string? xmlString)
    {
        var variablesList = new List<AutoOperationVariable>();
        // Null, empty or whitespace input yields an empty list without any parsing.
        if (string.IsNullOrWhiteSpace(xmlString))
        {
            return variablesList;
        }

        try
        {
            var xml = XDocument.Parse(xmlString);
            var arrData = xml?.Descendants("ROW");
            if (arrData is null)
            {
                return variablesList;
            }

            foreach (var rowData in arrData)
            {
                // A ROW lacking _VARTYPE reaches GetTypeFromString as null, fails there and turns
                // the whole call into PdmException, while a missing _VARNAME or _VALUE just gives
                // null.
                var name = Normalize(rowData.Attribute("_VARNAME")?.Value);
                var typeLocalizedString = GetTypeFromString(Normalize(rowData.Attribute("_VARTYPE")?.Value));
                var valueString = Normalize(rowData.Attribute("_VALUE")?.Value);

                // bool.Parse accepts "True"/"False" in any case, so the "TRUE"/"FALSE" written by
                // SetVariablesToXml reads back, but a missing or other _READONLY value throws;
                // Logical values become "Да", "Нет" or an empty string.
                var workVariable = new AutoOperationVariable
                {
                    Name = name,
                    Type = typeLocalizedString,
                    Value = typeLocalizedString == AutoOperationVariablesTypes.Logical ? GetBooleanStringValue(valueString) : valueString,
                    IsReadonly = bool.Parse(rowData.Attribute("_READONLY")?.Value!)
                };
                variablesList.Add(workVariable);
            }
        }
        catch (Exception e)
        {
            // An error in any single row aborts the whole parse, and the caller receives
            // PdmException 70107 with the original exception's message appended.
            throw new PdmException(70107, "Ошибка при получении переменных автооперции по причине: " + e.Message);
        }

        return variablesList;
    }

    public static string? SetVariablesToXml(string xmlString, IEnumerable<AutoOperationVariable>? variables)
    {
        // Empty XML or a null list returns null rather than a document, whereas an empty list
        // clears all rows.
        if (string.IsNullOrEmpty(xmlString) || variables is null)
        {
            return null;
        }

        try
        {
            var xml = XDocument.Parse(xmlString);
            // First() throws when the document has no ROWDATA element, which ends as PdmException.
            var rowDataData = xml.Descendants("ROWDATA").First();

            // Select is lazy, so the elements and their converted values are built only when
            // ReplaceAll enumerates them, still inside the try.
            var xRows = variables.Select(x => new XElement(
                "ROW",
                new XAttribute("RowState", "4"),
                new XAttribute("_VARTYPE", GetStringFromType(x.Type)),
                new XAttribute("_VARNAME", x.Name),
                new XAttribute("_VALUE", SetVariableValue(x.Type, x.Value)),
                new XAttribute("_READONLY", x.IsReadonly ? "TRUE" : "FALSE"))
            );

            // ReplaceAll removes every existing child and attribute of the first ROWDATA and
            // leaves only the new rows; the rest of the document stays as parsed.
            rowDataData.ReplaceAll(xRows);

            var sb = new StringBuilder();

            using (var sw = new StringWriter(sb))
            {
                xml.Save(sw, SaveOptions.DisableFormatting);
            }

            return sb.ToString();
        }
        catch (Exception e)
        {
            throw new PdmException(70107, "Ошибка при получении переменных автооперции по причине: " + e.Message);
        }
    }

    private static AutoOperationVariablesTypes GetTypeFromString(string type)
    {
        // Matching trims and lowercases first, so " Целое число " gives Integer, and any unknown
        // or empty name falls back to String.
        return type.ToLowerInvariant().Trim() switch
        {
            "строка" => AutoOperationVariablesTypes.String,
            "целое число" => AutoOperationVariablesTypes.Integer,
            "вещественное число" => AutoOperationVariablesTypes.RealNumber,
            "логическое значение" => AutoOperationVariablesTypes.Logical,
            _ => AutoOperationVariablesTypes.String,
        };
    }

    private static string GetStringFromType(AutoOperationVariablesTypes type)
    {
        // Writes the capitalized spelling, so a parse-then-write round trip normalizes casing; an
        // enum value outside the four cases becomes "Строка".
        return type switch
        {
            AutoOperationVariablesTypes.String => "Строка",
            AutoOperationVariablesTypes.Integer => "Целое число",
            AutoOperationVariablesTypes.RealNumber => "Вещественное число",
            AutoOperationVariablesTypes.Logical => "Логическое значение",
            _ => "Строка",
        };
    }

    private static string Normalize(string? text)
    {
        if (string.IsNullOrWhiteSpace(text))
        {
            // Null or whitespace text is returned as is, so null stays null for the callers.
            return text!;
        }

        // Each run of U+0080–U+00FF characters is turned back into bytes with Latin-1, which maps
        // code points 0–255 one to one, and is then reread as Windows-1251. For example U+00C0
        // becomes byte 0xC0, which Windows-1251 reads as U+0410 (1040), inside 1024–1279, so the
        // decoded run replaces it. A run whose first decoded character is outside that range stays
        // unchanged, and ASCII is never touched.
        return Regex.Replace(text, @"[\x80-\xFF]+", match =>
        {
            string s = match.Value;

            var bytes = Iso8859.GetBytes(s);
            var win1251Str = Windows1251.GetString(bytes);

            if (win1251Str.Length > 0 && win1251Str[0] >= 1024 && win1251Str[0] <= 1279)
            {
                return win1251Str;
            }

            return s;
        });
    }

    private static string GetBooleanStringValue(string? value)
    {
        // Unlike SetBooleanStringValue this does not trim, so " 1" yields an empty string while
        // "TRUE" gives "Да"; null or whitespace passes through unchanged.
        if (string.IsNullOrWhiteSpace(value))
        {
            return value!;
        }

        return value switch
        {
            _ when value.Equals("true", StringComparison.InvariantCultureIgnoreCase) => "Да",
            _ when value.Equals("false", StringComparison.InvariantCultureIgnoreCase) => "Нет",
            _ when value.Equals("да", StringComparison.InvariantCultureIgnoreCase) => "Да",
            _ when value.Equals("нет", StringComparison.InvariantCultureIgnoreCase) => "Нет",
            _ when value.Equals("1", StringComparison.InvariantCultureIgnoreCase) => "Да",
            _ when value.Equals("0", StringComparison.InvariantCultureIgnoreCase) => "Нет",
            _ => string.Empty,
        };
    }

    private static string SetVariableValue(AutoOperationVariablesTypes type, string? value)
    {
        // Each type has its own validator, and an enum value outside the four cases writes an
        // empty value.
        return type switch
        {
            AutoOperationVariablesTypes.String => SetStringValue(value),
            AutoOperationVariablesTypes.Integer => SetIntStringValue(value),
            AutoOperationVariablesTypes.RealNumber => SetDoubleStringValue(value),
            AutoOperationVariablesTypes.Logical => SetBooleanStringValue(value),
            _ => string.Empty,
        };
    }

    private static string SetDoubleStringValue(string? value)
    {
        if (string.IsNullOrWhiteSpace(value))
        {
            return string.Empty;
        }

        var valueConverted = value;
        // Commas become dots so "1,5" parses under the invariant culture as 1.5, while "1,000.5"
        // becomes "1.000.5", fails and gives an empty string.
        if (value.Contains(','))
        {
            valueConverted = value.Replace(',', '.');
        }

        var styles = NumberStyles.Float;

        if (!double.TryParse(valueConverted, styles, CultureInfo.InvariantCulture, out double doubleValue))
        {
            return string.Empty;
        }

        // ToString uses the current culture, so the written decimal separator follows the server's
        // culture and 1.5 may come out as "1,5".
        return doubleValue.ToString();
    }

    private static string SetIntStringValue(string? value)
    {
        if (string.IsNullOrWhiteSpace(value))
        {
            return string.Empty;
        }

        // Uses the current culture, so fractions, thousands separators or values beyond the int
        // range give an empty string, while "007" becomes "7".
        if (!int.TryParse(value, out int intValue))
        {
            return string.Empty;
        }

        return intValue.ToString();
    }

    private static string SetStringValue(string? value)
    {
        if (string.IsNullOrWhiteSpace(value))
        {
            return string.Empty;
        }

        return value.Trim();
    }

    private static string SetBooleanStringValue(string? value)
    {
        if (string.IsNullOrWhiteSpace(value))
        {
            return string.Empty;
        }

        // Trims before matching, so " true " yields "Да", and unrecognized text becomes empty.
        var trimmedValue = value.Trim();

        return trimmedValue switch
        {
            _ when trimmedValue.Equals("true", StringComparison.InvariantCultureIgnoreCase) => "Да",
            _ when trimmedValue.Equals("false", StringComparison.InvariantCultureIgnoreCase) => "Нет",
            _ when trimmedValue.Equals("да", StringComparison.InvariantCultureIgnoreCase) => "Да",
            _ when trimmedValue.Equals("нет", StringComparison.InvariantCultureIgnoreCase) => "Нет",
            _ when trimmedValue.Equals("1", StringComparison.InvariantCultureIgnoreCase) => "Да",
            _ when trimmedValue.Equals("0", StringComparison.InvariantCultureIgnoreCase) => "Нет",
            _ => string.Empty,
        };
    }
}
