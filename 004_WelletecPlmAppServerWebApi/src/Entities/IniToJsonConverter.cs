/*
 * Converts INI text to indented JSON shaped as
 * {"Sections":[{"Name":...,"Directives":[{"Name":...,"Value":...}]}]}. Bytes are decoded as UTF-8
 * when EncodingChecker accepts them and as code page 1251 otherwise. The text is then read line by
 * line: each header opens a new section, and key=value lines attach to the latest one. Null or
 * empty input throws directly; any later failure is rethrown as an Exception wrapping the cause.
 */
using Welletec.Plm.AppServer.WebApi.Utilities;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace Welletec.Plm.AppServer.WebApi.Entities;

/// <summary>
///     Класс для конвертирования содержимого ini файла в формат json
/// </summary>
internal class IniToJsonConverter : IFormatConverter
{
    /// <summary>
    ///     Конвертирует содержимое ini файла в json формат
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
            string decodedText = DecodeContent(content);

            var iniFile = new IniFile() { Sections = new List<Section>() };

            using var reader = new StringReader(decodedText);
            // Index of the latest section. It stays -1 until the first header, so directives above
            // any header are dropped.
            int sectionCount = -1;
            while (reader.ReadLine() is string line)
            {
                var trimedLine = line.Trim();
                // Lines shorter than two characters after trimming, such as "a" or "=", are
                // skipped, as are comment lines starting with ';'.
                if (trimedLine.Length < 2 || trimedLine.StartsWith(';'))
                {
                    continue;
                }
                if (trimedLine.StartsWith('[') && trimedLine.Contains(']'))
                {
                    // The name keeps its brackets, e.g. "[Main]". A repeated header adds a second
                    // entry instead of merging into the first.
                    iniFile.Sections.Add(new Section { Name = trimedLine});
                    sectionCount += 1;
                    iniFile.Sections[sectionCount].Directives = new List<Directive>();
                }
                else if (trimedLine.Contains('='))
                {
                    // Only the first '=' separates name from value, and the later pieces are
                    // rejoined, so "url=a=b" gives name "url" and value "a=b". Spaces around '='
                    // are kept, so "k = v" gives "k " and " v".
                    var setting = trimedLine.Split('=');
                    string directive = setting[0];
                    string value = setting[1];
                    for (int i = 2; i < setting.Length; i++)
                    {
                        value += "=" + setting[i];
                    }
                    if (sectionCount >= 0)
                    {
                        var directives = new Directive { Name = directive, Value = value };
                        iniFile.Sections[sectionCount].Directives.Add(directives);
                    }
                }
            }

            // Relaxed escaping leaves Cyrillic and other non-ASCII text unescaped in the output.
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

    /// <summary>
    ///     Декодирует содержимое ini файла из массива байт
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
    /// Serialization model; its property names appear in the JSON exactly as declared.
    /// </summary>
    class IniFile
    {
        public List<Section> Sections { get; set; }
    }

    class Section
    {
        public string Name { get; set; }
        public List<Directive> Directives { get; set; }
    }

    class Directive
    {
        public string Name {  get; set; }
        public string Value { get; set; }
    }
}
