/*
 * Replaces {{...}} placeholders in ODT XML content with values looked up in a JSON string,
 * inserting either escaped text or an image frame. ReplaceSimplePlaceholders finds the distinct
 * placeholders and turns each into a JSON path with GetPlaceholderPath. It then asks the JSON
 * reader for a value. Values recognised as Base64 images go to the image processor, which also
 * writes the picture into the archive and returns the frame markup.
 */
using System.IO.Compression;
using System.Text.RegularExpressions;
using Welletec.Plm.AppServer.GlobalReportService.Infrastucture.Extensions;
using Welletec.Plm.AppServer.Report.Infrastucture;

namespace Welletec.Plm.AppServer.Report.Services
{
    /// <summary>
    /// Процессор плейсхолдеров ODT
    /// </summary>
    public class OdtPlaceholderProcessor
    {
        private readonly JsonFileReader _fileReader;
        private readonly OdtImageProcessor _imageProcessor;

        public OdtPlaceholderProcessor(JsonFileReader fileReader
            , OdtImageProcessor imageProcessor)
        {
            _fileReader = fileReader;
            _imageProcessor = imageProcessor;
        }

        /// <summary>
        /// Заменяет простые плейсхолдеры в контенте
        /// </summary>
        public string ReplaceSimplePlaceholders(string content, string jsonData, ZipArchive archive)
        {
            // Null or empty content or JSON returns the content unchanged.
            if (string.IsNullOrEmpty(content) || string.IsNullOrEmpty(jsonData))
                return content;

            var placeholders = ExtractPlaceholderKeysFromTemplate(content);
            foreach (var placeholder in placeholders)
            {
                string path = GetPlaceholderPath(placeholder);

                var value = _fileReader.GetValueByPath(jsonData, path);
                // When the path has no value, the placeholder is left in the content as it was.
                if (value != null)
                {
                    if (_imageProcessor.IsBase64Image(value))
                    {
                        var imageXml = _imageProcessor.GenerateImageElement(value, archive, placeholder);
                        // String.Replace swaps every occurrence, so a placeholder repeated in the
                        // content needs only one pass through the distinct list.
                        content = content.Replace(placeholder, imageXml);
                    }
                    else
                    {
                        // Plain values are XML-escaped so characters such as < or & cannot break
                        // the surrounding markup.
                        content = content.Replace(placeholder, value.EscapeXml());
                    }
                }
            }

            return content;
        }
        /// <summary>
        /// Извлекает ключи плейсхолдеров из шаблонного текста
        /// </summary>
        /// <param name="templateText">Шаблонный текст</param>
        /// <returns>Список уникальных ключей плейсхолдеров</returns>
        public IEnumerable<string> ExtractPlaceholderKeysFromTemplate(string templateText)
        {
            var result = new List<string>();
            // Регулярное выражение для поиска плейсхолдеров {{...}}
            string pattern = @"\{\{.*?\}\}";
            // The lazy pattern stops at the first closing braces, so "{{a}} x {{b}}" yields two
            // matches. Singleline lets a placeholder that spans line breaks still match whole.
            var matches = Regex.Matches(templateText, pattern, RegexOptions.Singleline);
            foreach (Match match in matches)
            {
                var placeholder = match.Value.Trim();
                if (!string.IsNullOrEmpty(placeholder))
                {
                    result.Add(placeholder);
                }
            }

            // Duplicates are dropped so each placeholder is looked up and replaced once.
            return result.Distinct().ToList();
        }
        /// <summary>
        /// Извлекает путь из имени плейсхолдера ключа
        /// </summary>
        /// <param name="placeholder">Имя плейсхолдера</param>
        /// <returns>Путь в JSON</returns>
        public string GetPlaceholderPath(string placeholder)
        {
            if (string.IsNullOrEmpty(placeholder))
                return string.Empty;

            // Убираем фигурные скобки
            string trimmed = placeholder.Trim();
            if (trimmed.StartsWith("{{") && trimmed.EndsWith("}}"))
            {
                // Removes the two braces on each side and the spaces just inside them.
                trimmed = trimmed.Substring(2, trimmed.Length - 4).Trim();
            }

            // Удаляем XML теги для поиска чистого пути
            string cleanPath = Regex.Replace(trimmed, "<[^>]+>", "");

            // Разделяем параметры по ';'
            var parameters = cleanPath.Split(';', StringSplitOptions.RemoveEmptyEntries);
            foreach (var param in parameters)
            {
                var p = param.Trim();
                // Первый параметр без ':' — это путь
                if (!p.Contains(':'))
                    return p;
            }

            // If every parameter contains ':', the first one is returned whole, so
            // "{{table:Items}}" gives "table:Items". Only input made of separators, such as
            // "{{;}}", gives an empty path.
            if (parameters.Length == 0)
                return string.Empty;
            return parameters[0].Trim();
        }

    }
}
