/*
 * Turns INI text into indented JSON shaped as a list of sections, each holding name/value
 * directives. Convert rejects null or empty input before its try block, so those argument
 * exceptions reach the caller unwrapped. Any later failure is rethrown as a general Exception with
 * the cause inside. Bytes are decoded as UTF-8 when EncodingChecker accepts them and as code page
 * 1251 otherwise, then read line by line into the private IniFile, Section and Directive shapes.
 */
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using Welletec.Plm.AppServer.WebApi.Utilities;

namespace Welletec.Plm.AppServer.WebApi.Entities;

internal class IniToJsonConverter : IFormatConverter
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
            var decodedText = DecodeContent(content);

            var iniFile = new IniFile
            {
                Sections = new List<Section>()
            };

            using var reader = new StringReader(decodedText);

            var indexOfSectionInIni = -1;

            while (true)
            {
                var str = reader.ReadLine();
                
                if (str == null)
                {
                    break;
                }

                var trimmedStr = str.Trim();

                // Lines shorter than two characters after trimming are skipped, so blank lines
                // vanish, but so does a one-character line such as "x".
                if (trimmedStr.Length < 2)
                {
                    continue;
                }

                // if Comment
                if (trimmedStr.StartsWith(';'))
                {
                    continue;
                }

                // if Section
                if (trimmedStr.StartsWith('[') && trimmedStr.Contains("]"))
                {
                    // The section name keeps its brackets, so "[main]" serializes as "[main]". A
                    // line like "[a" has no closing bracket and falls through to the directive
                    // check.
                    iniFile.Sections.Add(new Section()
                    {
                        Name = trimmedStr,
                    });
                    // The index always points at the section just added, so directives go to the
                    // most recent section.
                    indexOfSectionInIni++;
                    iniFile.Sections[indexOfSectionInIni].Directives = new List<Directive>();
                }
                else // if directive and his value
                if (trimmedStr.Contains('='))
                {
                    // Only the first '=' separates name from value: "key=a=b" splits into key, a
                    // and b, and the loop rejoins the value as "a=b". Neither part is trimmed, so
                    // "key = v" gives the name "key " and the value " v".
                    var partStr = trimmedStr.Split('=');
                    var directiveName = partStr[0];
                    var directiveValue = partStr[1];

                    for (var i = 2; i < partStr.Length; i++)
                    {
                        directiveValue += "=" + partStr[i];
                    }

                    // Directives that appear before any section header are dropped.
                    if (indexOfSectionInIni >= 0)
                    {
                        iniFile.Sections[indexOfSectionInIni]
                            .Directives
                            .Add(new Directive
                            {
                                Name = directiveName,
                                Value = directiveValue
                            });
                    }
                }
            }

            var options = new JsonSerializerOptions
            {
                Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping,
                WriteIndented = true
            };

            return JsonSerializer.Serialize(iniFile, options);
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

    private class IniFile
    {
        public List<Section> Sections { get; set; }
    }

    private class Section
    {
        public string Name { get; set; }

        public List<Directive> Directives { get; set; }
    }

    private class Directive
    {
        public string Name { get; set; }

        public string Value { get; set; }
    }
}
