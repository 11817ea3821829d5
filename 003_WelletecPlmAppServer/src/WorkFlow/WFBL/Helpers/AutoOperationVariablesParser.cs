/*
 * Turns an XML list of automated-operation variables into AutoOperationVariable objects.
 * ParseFromXmlString reads the attributes of each ROW element. It passes name, type and value
 * through Normalize, which repairs Cyrillic text that arrived as Latin-1 characters. It then maps
 * the type name to an enum with GetTypeFromString and rewrites logical values to a fixed yes/no
 * form with GetBooleanStringValue. The static constructor builds the two encodings once, and every
 * call shares them.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Welletec.Plm.AppServer.Common;
using Welletec.Plm.AppServer.WorkFlow.WFBL.Enums;
using Welletec.Plm.AppServer.WorkFlow.WFBL.Repositories.Models;
using Microsoft.Extensions.Logging;

namespace Welletec.Plm.AppServer.WorkFlow.WFBL.Helpers;

public static class AutoOperationVariablesParser
{
    private static readonly Encoding Iso8859;
    private static readonly Encoding Windows1251;

    static AutoOperationVariablesParser()
    {
        // .NET Core ships with only a few encodings, so without registering the code-pages
        // provider the windows-1251 lookup below throws.
        Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);

        Iso8859 = Encoding.GetEncoding("iso-8859-1");
        Windows1251 = Encoding.GetEncoding("windows-1251");
    }

    public static List<AutoOperationVariable> ParseFromXmlString(string xmlString)
    {
        var variables = new List<AutoOperationVariable>();

        // Null, empty or whitespace input yields an empty list rather than an error.
        if (string.IsNullOrWhiteSpace(xmlString))
        {
            return variables;
        }
            
        try
        {
            var xDocument = XDocument.Parse(xmlString);

            var rows = xDocument?.Descendants("ROW");

            foreach (var row in rows!)
            {
                var varName = row.Attribute("_VARNAME")?.Value;
                var varType = row.Attribute("_VARTYPE")?.Value;
                var value = row.Attribute("_VALUE")?.Value;

                varName = Normalize(varName);
                varType = Normalize(varType);
                
                // The type is resolved from the already normalized type string, so a type name
                // that arrived as mis-decoded Cyrillic still matches.
                var type = GetTypeFromString(varType);
                value = Normalize(value);

                //BOOL?
                if (type == AutoOperationVariablesTypes.Logical)
                {
                    value = GetBooleanStringValue(value);
                }

                // A missing or non-boolean _READONLY attribute makes bool.Parse throw, and the
                // catch below turns that into PdmException.
                var isReadonly = bool.Parse(row.Attribute("_READONLY")?.Value);

                variables.Add(new AutoOperationVariable
                {
                    Name = varName,
                    Type = type,
                    Value = value,
                    IsReadonly = isReadonly
                });
            }
        }
        catch (Exception e)
        {
            // Any failure, from bad XML syntax to a bad attribute, aborts the whole parse and
            // returns no partial list; the PdmException carries code 70107 and keeps only the
            // original message text.
            throw new PdmException(70107,
                $"Ошибка при получении переменных автооперции по причине: {e.Message}");
        }

        return variables;
    }

    private static AutoOperationVariablesTypes GetTypeFromString(string type)
    {
        // Matching ignores case and surrounding spaces, and any unrecognized name falls back to
        // String.
        return type.ToLowerInvariant().Trim() switch
        {
            "строка" => AutoOperationVariablesTypes.String,
            "целое число" => AutoOperationVariablesTypes.Integer,
            "вещественное число" => AutoOperationVariablesTypes.RealNUmber,
            "логическое значение" => AutoOperationVariablesTypes.Logical,
            _ => AutoOperationVariablesTypes.String
        };
    }

    private static string Normalize(string? text)
    {
        if (string.IsNullOrWhiteSpace(text))
        {
            return text;
        }

        // Each run of characters U+0080–U+00FF is turned back into the same bytes through
        // ISO-8859-1 and reread as Windows-1251. For example, U+00C0 becomes byte 0xC0, which
        // Windows-1251 reads as U+0410; that lies in the Cyrillic block, so the run is replaced.
        // Only the first decoded character is tested, and if it is not Cyrillic the run is kept as
        // it was.
        return Regex.Replace(text, @"[\x80-\xFF]+", match =>
        {
            var foundBytes = match.Value;
            var bytes = Iso8859.GetBytes(foundBytes);
            var decoded = Windows1251.GetString(bytes);

            if (decoded.Length > 0 && decoded[0] >= '\u0400' && decoded[0] <= '\u04FF')
            {
                return decoded;
            }

            return foundBytes;
        });
    }

    private static string GetBooleanStringValue(string? value)
    {
        if (string.IsNullOrWhiteSpace(value))
        {
            return value;
        }
            
        // Comparison ignores case. Any other non-blank text becomes an empty string, while blank
        // input is returned unchanged.
        return value switch
        {
            _ when value.Equals("true", StringComparison.InvariantCultureIgnoreCase) => "Да",
            _ when value.Equals("false", StringComparison.InvariantCultureIgnoreCase) => "Нет",
            _ when value.Equals("да", StringComparison.InvariantCultureIgnoreCase) => "Да",
            _ when value.Equals("нет", StringComparison.InvariantCultureIgnoreCase) => "Нет",
            _ when value.Equals("1", StringComparison.InvariantCultureIgnoreCase) => "Да",
            _ when value.Equals("0", StringComparison.InvariantCultureIgnoreCase) => "Нет",
            _ => string.Empty
        };
    }
}
