/*
 * Turns base64 image values into ODS drawing frames in content XML, then writes the collected
 * images into the ODS zip package. GenerateImageElement checks whether the placeholder's paragraph
 * holds other text. If it does not, the whole table cell is replaced by the frame; if it does, the
 * paragraph is split around the frame. Every frame gets a new file name under Pictures/, recorded
 * in _imageReplacements with its base64 data, so AddOrReplaceImagesInArchive must run afterwards
 * on the same instance. That call writes each recorded image as an archive entry and adds manifest
 * entries for any that are not yet listed. Frame size and position come from keys inside the
 * placeholder, defaulting to 3 by 3 cm at 0.1 cm.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace Welletec.Plm.AppServer.GlobalReportService.Services
{
    /// <summary>
    /// Процессор изображений для ODS документов
    /// </summary>
    public class OdsImageProcessor
    {
        #region Константы
        /// <summary>
        /// Folder for the image entries and prefix of every generated xlink:href path.
        /// </summary>
        private const string PicturesDirectory = "Pictures/";
        /// <summary>
        /// Gets a file entry for each new image.
        /// </summary>
        private const string ManifestPath = "META-INF/manifest.xml";
        private const string DefaultStyleName = "Graphics";
        /// <summary>
        /// Frame size in centimetres, used when the placeholder has no w/width or h/height value.
        /// </summary>
        private const int DefaultWidth = 3;
        private const int DefaultHeight = 3;
        /// <summary>
        /// Frame offset in centimetres, used when the placeholder has no x/posx or y/posy value.
        /// </summary>
        private static readonly decimal DefaultX = 0.1m;
        private static readonly decimal DefaultY = 0.1m;

        #endregion
        #region Поля

        /// <summary>
        /// Maps each archive path to its base64 data for every frame generated so far. It is never
        /// cleared, so images from earlier calls on the same instance are written again on every
        /// archive update.
        /// </summary>
        private readonly Dictionary<string, string> _imageReplacements = new();

        #endregion
        #region Конструкторы
        public OdsImageProcessor() { }

        #endregion
        #region Публичные методы

        /// <summary>
        /// Проверяет, является ли строка base64-изображением
        /// </summary>
        public bool IsBase64Image(string base64String)
        {
            // A value counts as an image only if it decodes as base64 and the bytes load as an
            // image. Malformed base64 throws and is caught as false.
            if (string.IsNullOrWhiteSpace(base64String))
                return false;

            try
            {
                var imageData = Convert.FromBase64String(base64String);
                return IsImageValid(imageData);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Генерирует элемент изображения для ODS и заменяет плейсхолдер
        /// </summary>
        public string GenerateImageElement(string xmlContent, string base64Image, string placeholder)
        {
            // Any value that is not an image returns the XML untouched, so callers may pass values
            // of any kind.
            if (!IsBase64Image(base64Image))
                return xmlContent;

            // Проверяем, есть ли текст до или после плейсхолдера
            var hasText = HasTextAroundPlaceholder(xmlContent, placeholder);

            // With no other text in the paragraph, the frame replaces the whole cell content;
            // otherwise the paragraph is split so the surrounding text is kept.
            if (!hasText)
            {
                // Только картинка - полностью заменяем
                return GenerateImageOnly(xmlContent, base64Image, placeholder);
            }
            else
            {
                // Текст + картинка - разбиваем на параграфы
                return GenerateImageWithText(xmlContent, base64Image, placeholder);
            }
        }
        /// <summary>
        /// Добавляет или заменяет изображения в архиве
        /// </summary>
        public void AddOrReplaceImagesInArchive(ZipArchive archive)
        {
            // When no frame was generated, nothing is written: no folder entry and no manifest
            // change.
            if (_imageReplacements.Count == 0)
                return;

            // Adds an explicit directory entry for Pictures/ if the archive lacks one.
            if (archive.GetEntry(PicturesDirectory) == null)
                archive.CreateEntry(PicturesDirectory);

            foreach (var replacement in _imageReplacements)
            {
                var filename = replacement.Key;
                var base64 = replacement.Value;

                // ZipArchive accepts two entries with the same name, so an existing entry is
                // deleted before the new one is created.
                var existingEntry = archive.GetEntry(filename);
                existingEntry?.Delete();
                // Every value in the map passed IsBase64Image in CreateImageElement, so decoding
                // here does not fail for those entries.
                var imageData = Convert.FromBase64String(base64);
                // The decoded bytes are stored uncompressed under a .png name, whatever image
                // format they actually hold.
                var entry = archive.CreateEntry(filename, CompressionLevel.NoCompression);
                using (var stream = entry.Open())
                {
                    stream.Write(imageData, 0, imageData.Length);
                }
            }

            // Uses the same key set that was just written, so the manifest is updated for exactly
            // these files.
            UpdateManifestWithImages(archive);
        }
        #endregion
        #region Приватные методы

        /// <summary>
        /// Генерирует только изображение без текста
        /// </summary>
        private string GenerateImageOnly(string xmlContent, string base64Image, string placeholder)
        {
            // ReplaceImagePlaceholder keeps only the opening table-cell tag, so the frame replaces
            // the whole cell content and not just the placeholder.
            var imageElement = CreateImageElement(base64Image, placeholder);

            // Заменяем плейсхолдер на элемент изображения
            return ReplaceImagePlaceholder(xmlContent, placeholder, imageElement);
        }

        /// <summary>
        /// Генерирует изображение с текстом, разбивая параграф на несколько
        /// </summary>
        private string GenerateImageWithText(string xmlContent, string base64Image, string placeholder)
        {
            // Разбиваем на параграфы: текст до, изображение, текст после
            var paragraphPattern = $@"(<text:p[^>]*>)((?:(?!</?text:p[\s/>]).)*?)({Regex.Escape(placeholder)})(.*?)(</text:p>)";
            // Groups: 1 is the opening text:p tag, 2 the content before the placeholder, 3 the
            // placeholder, 4 the content after it and 5 the first closing tag. The lookahead stops
            // group 2 from crossing another paragraph tag, and only the first such paragraph is
            // handled.
            var match = Regex.Match(xmlContent, paragraphPattern, RegexOptions.Singleline);

            // When no paragraph holds the placeholder, the method falls back to replacing the
            // whole cell.
            if (!match.Success)
                return GenerateImageOnly(xmlContent, base64Image, placeholder);

            // Tags are stripped and the text trimmed, as in HasTextAroundPlaceholder, so
            // whitespace-only text counts as empty.
            var textBefore = ExtractTextWithoutTags(match.Groups[2].Value);
            var textAfter = ExtractTextWithoutTags(match.Groups[4].Value);

            // Если текста нет, делаем картинку отдельно
            if (string.IsNullOrEmpty(textBefore) && string.IsNullOrEmpty(textAfter))
            {
                return GenerateImageOnly(xmlContent, base64Image, placeholder);
            }

            // Создаем элемент изображения
            var imageElement = CreateImageElement(base64Image, placeholder);

            // Формируем новый контент: текст до + параграф с картинкой + текст после
            var newBuilder = new StringBuilder();
            // Example: <text:p>Photo: {{Img}} end</text:p> becomes <text:p>Photo:</text:p>, then
            // the frame, then <text:p>end</text:p>. Spans inside the paragraph are lost because
            // only the tag-stripped text is kept, and the second paragraph has no attributes.
            newBuilder.Append(match.Groups[1].Value); // <text:p>

            if (!string.IsNullOrEmpty(textBefore))
            {
                newBuilder.Append(textBefore);
            }

            // Закрываем параграф, добавляем картинку, открываем новый параграф
            newBuilder.Append("</text:p>")
                     .Append(imageElement)
                     .Append("<text:p>");

            if (!string.IsNullOrEmpty(textAfter))
            {
                newBuilder.Append(textAfter);
            }

            newBuilder.Append(match.Groups[5].Value); // </text:p>

            // string.Replace changes every identical copy of the matched paragraph text, not only
            // the matched position.
            return xmlContent.Replace(match.Value, newBuilder.ToString());
        }

        /// <summary>
        /// Создает элемент изображения для ODS с поддержкой z-index и позиционирования
        /// </summary>
        private string CreateImageElement(string base64Image, string placeholder)
        {
            // Gives an empty element when the value is not an image.
            if (!IsBase64Image(base64Image))
                return string.Empty;

            // Example: {{Logo;w:5;h:2;x:1,5;y:0}} gives a 5 by 2 cm frame at x 1.5 cm and y 0 cm.
            var (width, height) = ExtractDimensions(placeholder);
            var (posX, posY) = ExtractPosition(placeholder);

            // The N format gives 32 hex digits without dashes, so each call makes a new file, even
            // for the same placeholder.
            var imageName = $"img_{Guid.NewGuid():N}";
            var fileName = PicturesDirectory + imageName + ".png";

            // Регистрируем замену
            _imageReplacements[fileName] = base64Image;

            // Создаем frame с draw:z-index
            return
                $@"<draw:frame draw:name=""{imageName}"" svg:width=""{width}cm"" svg:height=""{height}cm"" svg:x=""{posX}cm"" svg:y=""{posY}cm"" draw:z-index=""0"" text:anchor-type=""cell"" draw:style-name=""{DefaultStyleName}""><draw:image xlink:href=""{fileName}"" xlink:type=""simple"" xlink:show=""embed"" xlink:actuate=""onLoad""/></draw:frame>";
        }


        /// <summary>
        /// Finds the first paragraph that contains the placeholder and reports whether
        /// non-whitespace text outside tags sits before or after it. When no paragraph matches, the
        /// result is false, which leads to whole-cell replacement.
        /// </summary>
        private bool HasTextAroundPlaceholder(string xmlContent, string placeholder)
        {
            // Ищем параграф с плейсхолдером
            var paragraphPattern = $@"<text:p[^>]*>(?:(?!</?text:p[\s/>]).)*?{Regex.Escape(placeholder)}.*?</text:p>";
            var match = Regex.Match(xmlContent, paragraphPattern, RegexOptions.Singleline);

            if (!match.Success)
                return false;

            var paragraphContent = match.Value;
            // The regex guarantees the placeholder is inside the matched paragraph, so this
            // ordinal search never returns -1.
            var placeholderIndex = paragraphContent.IndexOf(placeholder, StringComparison.Ordinal);

            // Проверяем текст до плейсхолдера (исключая XML теги)
            var textBeforeRaw = paragraphContent.Substring(0, placeholderIndex);
            var textBefore = ExtractTextWithoutTags(textBeforeRaw);

            // Проверяем текст после плейсхолдера (исключая XML теги)
            var textAfterRaw = paragraphContent.Substring(placeholderIndex + placeholder.Length);
            var textAfter = ExtractTextWithoutTags(textAfterRaw);

            return !string.IsNullOrEmpty(textBefore) || !string.IsNullOrEmpty(textAfter);
        }

        /// <summary>
        /// Извлекает чистый текст, исключая XML теги
        /// </summary>
        private string ExtractTextWithoutTags(string input)
        {
            // Удаляем XML теги, оставляя только текстовое содержимое
            return Regex.Replace(input, @"<[^>]+>", "").Trim();
        }

        /// <summary>
        /// Извлекает размеры изображения из плейсхолдера
        /// </summary>
        private (int width, int height) ExtractDimensions(string placeholder)
        {
            if (string.IsNullOrWhiteSpace(placeholder))
                return (DefaultWidth, DefaultHeight);

            // Sizes are whole centimetres only: w:2.5 matches just the 2.
            return (
                ParseDimension(placeholder, @"(?:w|width)\s*:\s*(\d+)", DefaultWidth),
                ParseDimension(placeholder, @"\b(?:h|height)\s*:\s*(\d+)", DefaultHeight)
            );
        }

        /// <summary>
        /// Извлекает позицию изображения из плейсхолдера
        /// </summary>
        private (string posX, string posY) ExtractPosition(string placeholder)
        {
            if (string.IsNullOrWhiteSpace(placeholder))
                return (DefaultX.ToString(CultureInfo.InvariantCulture), DefaultY.ToString(CultureInfo.InvariantCulture));

            // Coordinates accept a comma or a dot as the decimal separator and come back as
            // invariant strings, so the frame attributes always use a dot.
            return (
                ParseCoordinate(placeholder, @"(?:x|posx)\s*:\s*([\d\.,]+)", DefaultX),
                ParseCoordinate(placeholder, @"(?:y|posy)\s*:\s*([\d\.,]+)", DefaultY)
            );
        }

        private string ParseCoordinate(string text, string pattern, decimal defaultValue)
        {
            var match = Regex.Match(text, pattern, RegexOptions.IgnoreCase);
            if (!match.Success)
                return defaultValue.ToString(CultureInfo.InvariantCulture);

            // A value with more than one separator, such as 1,2.3, becomes 1.2.3, fails to parse
            // and gives the default.
            var valueStr = match.Groups[1].Value.Replace(',', '.');
            return decimal.TryParse(valueStr, NumberStyles.Any, CultureInfo.InvariantCulture, out var value)
                ? value.ToString(CultureInfo.InvariantCulture)
                : defaultValue.ToString(CultureInfo.InvariantCulture);
        }

        private int ParseDimension(string text, string pattern, int defaultValue)
        {
            // A missing match, or a number too large for int, falls back to the default.
            var match = Regex.Match(text, pattern, RegexOptions.IgnoreCase);
            return match.Success && int.TryParse(match.Groups[1].Value, out int value)
                ? value
                : defaultValue;
        }

        private string ReplaceImagePlaceholder(string xmlContent, string placeholder, string imageElement)
        {
            // Заменяем плейсхолдер в ячейке, сохраняя структуру таблицы
            var pattern = $@"(<table:table-cell[^>]*>(?:(?!</?table:table-cell[\s/>]).)*?<text:p[^>]*>(?:(?!</?table:table-cell[\s/>]).)*?){Regex.Escape(placeholder)}(.*?</text:p>.*?</table:table-cell>)";

            // Each match runs from a table-cell opening tag, through the paragraph holding the
            // placeholder, to the next closing cell tag, and is rewritten as the opening tag, the
            // frame and a closing tag. Other paragraphs in that cell are dropped, every cell with
            // this placeholder gets the same frame and file, and a placeholder outside any cell
            // changes nothing.
            return Regex.Replace(xmlContent, pattern, match =>
            {
                // Keeps the cell's opening tag with its attributes, such as style and spans, so
                // the cell keeps its formatting.
                var paragraphMatch = Regex.Match(match.Value, @"(<table:table-cell[^>]*>)");
                if (!paragraphMatch.Success)
                    return match.Value;

                return paragraphMatch.Groups[1].Value + imageElement + "</table:table-cell>";
            }, RegexOptions.IgnoreCase | RegexOptions.Singleline);
        }

        private void UpdateManifestWithImages(ZipArchive archive)
        {
            // An archive without a manifest gets no entries for the images.
            var manifestEntry = archive.GetEntry(ManifestPath);
            if (manifestEntry == null)
                return;

            var manifestContent = ReadArchiveEntry(manifestEntry);
            var newEntriesBuilder = new StringBuilder();

            foreach (var filename in _imageReplacements.Keys)
            {
                // A plain text search on the full-path attribute skips files already listed, so
                // repeated calls do not add duplicate entries.
                if (!manifestContent.Contains($"manifest:full-path=\"{filename}\""))
                {
                    newEntriesBuilder.AppendLine($@"<manifest:file-entry manifest:full-path=""{filename}"" manifest:media-type=""image/png""/>");
                }
            }

            if (newEntriesBuilder.Length == 0)
                return;

            var updatedManifest = InsertManifestEntries(manifestContent, newEntriesBuilder.ToString());
            WriteArchiveEntry(archive, ManifestPath, updatedManifest, manifestEntry);
        }

        private string ReadArchiveEntry(ZipArchiveEntry entry)
        {
            using var reader = new StreamReader(entry.Open(), Encoding.UTF8);
            return reader.ReadToEnd();
        }

        private string InsertManifestEntries(string manifestContent, string newEntries)
        {
            // New entries go just before the last closing root tag. If that tag is not found, the
            // text is returned unchanged and still rewritten by WriteArchiveEntry.
            var insertIndex = manifestContent.LastIndexOf("</manifest:manifest>", StringComparison.Ordinal);
            return insertIndex > 0
                ? manifestContent.Insert(insertIndex, newEntries)
                : manifestContent;
        }
        private void WriteArchiveEntry(ZipArchive archive, string path, string content, ZipArchiveEntry? oldEntry = null)
        {
            // The manifest was read fully into memory beforehand, so its old entry can be deleted
            // before the new one is created under the same path.
            oldEntry?.Delete();
            var entry = archive.CreateEntry(path, CompressionLevel.Optimal);
            // A StreamWriter using Encoding.UTF8 writes a byte order mark at the start of the new
            // entry.
            using var writer = new StreamWriter(entry.Open(), Encoding.UTF8);
            writer.Write(content);
        }

        private bool IsImageValid(byte[] imageData)
        {
            if (imageData == null || imageData.Length == 0)
                return false;

            try
            {
                using var ms = new MemoryStream(imageData);
                // Loading through System.Drawing is the only check, so any format it can read
                // passes, not only PNG.
                using var image = Image.FromStream(ms);
                return true;
            }
            catch
            {
                return false;
            }
        }
        #endregion
    }
}
