/*
 * Fills placeholders in ODS content XML from a JSON string. ReplaceSimplePlaceholders first
 * expands each {{table:Path}} range into one row per array item, using indexed placeholders. It
 * then resolves each remaining {{...}} by path through JsonFileReader, inserting a frame for image
 * values and XML-escaped text for all other values. Finally it has the image processor write the
 * collected images into the archive. Ranges are expanded from last to first so that offsets
 * computed on the original text stay valid, and placeholders whose value is null stay in the
 * content.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text.Json;
using System.Text.RegularExpressions;
using Welletec.Plm.AppServer.GlobalReportService.Infrastucture.Extensions;
using Welletec.Plm.AppServer.GlobalReportService.Models;
using Welletec.Plm.AppServer.Report.Infrastucture;

namespace Welletec.Plm.AppServer.GlobalReportService.Services
{
    /// <summary>
    /// Процессор плейсхолдеров для ODS документов
    /// </summary>
    public class OdsPlaceholderProcessor
    {
        private readonly JsonFileReader _fileReader;
        /// <summary>
        /// Frames created through it are collected on that instance until the archive update at the
        /// end of ReplaceSimplePlaceholders.
        /// </summary>
        private readonly OdsImageProcessor _imageProcessor;

        public OdsPlaceholderProcessor(JsonFileReader jsonFileReader,OdsImageProcessor imageProcessor)
        {
            _fileReader = jsonFileReader;
            _imageProcessor = imageProcessor;
        }

        /// <summary>
        /// Заменяет простые плейсхолдеры на значения из JSON (без обработки диапазонов)
        /// </summary>
        public string ReplaceSimplePlaceholders(string content, string jsonData, ZipArchive archive)
        {
            // Empty content or empty data returns the input as is, and the archive is left
            // untouched.
            if (string.IsNullOrEmpty(content) || string.IsNullOrEmpty(jsonData))
                return content;

            // Runs before key extraction so that the indexed placeholders it creates, such as
            // {{Items[0].Name}}, are resolved in the loop below.
            content = ExpandRangePlaceholders(content, jsonData);

            // Keys are taken after expansion and may repeat, and each key is looked up in the JSON
            // on its own.
            var placeholderKeys = ExtractPlaceholderKeysFromTemplate(content);
            foreach (var placeholder in placeholderKeys)
            {
                // Example: {{Order.Date;format:long}} is looked up as Order.Date, and the format
                // part plays no role here.
                var cleanPlaceholder = GetPlaceholderPath(placeholder);
                var value = _fileReader.GetValueByPath(jsonData, cleanPlaceholder);

                if (value != null)
                {
                    // Images are detected first, so base64 data becomes a frame instead of escaped
                    // text.
                    if (_imageProcessor.IsBase64Image(value))
                    {
                        content = _imageProcessor.GenerateImageElement(content, value, placeholder);
                    }
                    else
                    {
                        // Text is XML-escaped, and every occurrence of the exact placeholder text
                        // is replaced at once.
                        content = content.Replace(placeholder, value.EscapeXml());
                    }
                }
            }

            // Called even when no image was found, in which case the image processor returns
            // without changes.
            _imageProcessor.AddOrReplaceImagesInArchive(archive);
            return content;
        }

        private string ExpandRangePlaceholders(string content, string jsonData)
        {
            // All ranges are located in the unmodified content, and they are handled from last to
            // first so that each replacement leaves the offsets of earlier ranges intact.
            var rangePlaceholders = ExtractRangePlaceholders(content).Reverse().ToList();

            foreach (var template in rangePlaceholders)
            {
                // A missing path gives 0, and a path ending at a non-array value counts as 1.
                var itemCount = GetElementCountFromJson(jsonData, template.Path);
                // Table markers are excluded, so only ordinary placeholders in the template row
                // get an index.
                var placeholdersInPattern = ExtractPlaceholderKeysFromTemplate(template.TemplateRowContent);

                var expandedRange = BuildIndexedPlaceholders(template, placeholdersInPattern.ToList(), itemCount);
                // Replaces the header, template and separator rows with the expanded text.
                content = content.Remove(template.StartIndex, template.EndIndex - template.StartIndex)
                                 .Insert(template.StartIndex, expandedRange);
            }

            return content;
        }

        private IEnumerable<string> ExtractPlaceholderKeysFromTemplate(string content)
        {
            var methodResult = new List<string>();
            // A lazy match from {{ to the nearest }}, across line breaks. Tags between the braces
            // stay in the key, to be stripped later by GetPlaceholderPath, and keys containing
            // table: are skipped.
            var pattern = @"{{.*?}}";

            var placeholderRegex = new Regex(pattern, RegexOptions.Singleline);

            var templatePlaceholders = placeholderRegex.Matches(content);

            foreach (Match item in templatePlaceholders)
            {
                var valueOfPlaceholderInTemplate = item.Value.Trim();

                if(valueOfPlaceholderInTemplate!=string.Empty && !valueOfPlaceholderInTemplate.Contains("table:"))
                    methodResult.Add(valueOfPlaceholderInTemplate);
            }

            return methodResult.ToList();
        }

        /// <summary>
        /// Получает чистый путь из плейсхолдера, включая пути с кастомным форматированием {{Path;format:...}}
        /// Извлекает только путь до первого разделителя ';' или до ':' для формата
        /// </summary>
        /// <param name="placeholder">Плейсхолдер, например {{Path;format:date|label}} или {{Path}}</param>
        /// <returns>Путь из плейсхолдера, например Path</returns>
        private string GetPlaceholderPath(string placeholder)
        {
            if (string.IsNullOrEmpty(placeholder))
                return string.Empty;

            var content = placeholder.Trim();
            if (content.StartsWith("{{") && content.EndsWith("}}"))
                content = content.Substring(2, content.Length - 4).Trim();

            // Убираем XML-теги (если есть)
            var xmlStripped = Regex.Replace(content, @"<[^>]+>", "");

            // Разбиваем по ';' — это разделитель формата форматирования и прочих опций
            var parts = xmlStripped.Split(';', StringSplitOptions.RemoveEmptyEntries);

            // The first part without a colon is the path, so {{format:short;Price}} gives Price.
            // If every part has a colon, as in {{a:b}}, the first part a:b is returned whole.
            foreach (var part in parts)
            {
                var trimmedPart = part.Trim();
                // Если часть не содержит ':', значит это просто путь (без формата)
                if (!trimmedPart.Contains(":"))
                    return trimmedPart;
            }

            // Если все части содержат ":", то берём первую часть как путь (возможно без формата, например "Path")
            // Это означает, что в начале идет путь, затем может быть опции (например, "Path;format:long")
            // Если вообще ничего нет, возвращаем пустую строку
            return parts.Length > 0 ? parts[0].Trim() : string.Empty;
        }

        /// <summary>
        /// Получает количество элементов в коллекции по пути из JSON
        /// </summary>
        private int GetElementCountFromJson(string jsonData, string path)
        {
            // Parses the JSON again for each range, and invalid JSON throws a JsonException out of
            // ReplaceSimplePlaceholders.
            using var document = JsonDocument.Parse(jsonData);
            // The path is a chain of property names separated by dots. A segment such as Items[0]
            // never matches and gives 0, as does a non-object value partway along the path.
            var pathSegments = path.Split('.');
            var currentElement = document.RootElement;

            foreach (var segment in pathSegments)
            {
                if (currentElement.ValueKind != JsonValueKind.Object || !currentElement.TryGetProperty(segment, out var nextElement))
                    return 0;
                currentElement = nextElement;
            }

            // An empty array gives 0, which makes BuildIndexedPlaceholders write the three rows
            // back unchanged.
            return currentElement.ValueKind == JsonValueKind.Array ? currentElement.GetArrayLength() : 1; // На случай если будет не массив, а один объект
        }

        /// <summary>
        /// Извлекает все placeholder с диапазонами
        /// </summary>
        private IEnumerable<RangePlaceholder> ExtractRangePlaceholders(string content)
        {
            var patterns = new List<RangePlaceholder>();
            // Group 1 holds the path text up to the first closing brace.
            var tableRegex = new Regex(@"\{\{table:([^}]+)\}\}", RegexOptions.Singleline);
            var tablePlaceholders = tableRegex.Matches(content);

            foreach (Match match in tablePlaceholders)
            {
                var pattern = ExtractRangePattern(content, match);
                // Markers whose rows do not fit the three-row layout are skipped and stay in the
                // content as literal text.
                if (pattern != null)
                    patterns.Add(pattern);
            }

            return patterns;
        }

        /// <summary>
        /// Извлекает паттерн диапазона
        /// </summary>
        private RangePlaceholder? ExtractRangePattern(string content, Match tablePlaceholderMatch)
        {
            // The header row is the nearest row start before the marker, found by a backward
            // search.
            var placeholderIndex = tablePlaceholderMatch.Index;

            // Шаг 1: Первая строка ({{table:Path}})
            var rowStartIndex = content.LastIndexOf("<table:table-row", placeholderIndex);
            if (rowStartIndex == -1)
                return null;

            var rowEndIndex = content.IndexOf("</table:table-row>", rowStartIndex);
            if (rowEndIndex == -1)
                return null;
            rowEndIndex += "</table:table-row>".Length;

            // Шаг 2: Вторая строка
            var nextRowStart = content.IndexOf("<table:table-row", rowEndIndex);
            if (nextRowStart == -1)
                return null;

            var nextRowEnd = content.IndexOf("</table:table-row>", nextRowStart);
            if (nextRowEnd == -1)
                return null;
            nextRowEnd += "</table:table-row>".Length;

            // The row after the header is the template and must contain braces, otherwise the
            // marker is ignored.
            var patternRowContent = content.Substring(nextRowStart, nextRowEnd - nextRowStart);
            if (!patternRowContent.Contains("{{") || !patternRowContent.Contains("}}"))
                return null;

            // Шаг 3: Третья строка
            var separatorRowStart = content.IndexOf("<table:table-row", nextRowEnd);
            if (separatorRowStart == -1)
                return null;

            var separatorRowEnd = content.IndexOf("</table:table-row>", separatorRowStart);
            if (separatorRowEnd == -1)
                return null;
            separatorRowEnd += "</table:table-row>".Length;

            // StartIndex is the header row's start and EndIndex lies just past the separator's
            // closing tag, so Remove drops exactly these three rows.
            return new()
            {
                Path = tablePlaceholderMatch.Groups[1].Value,
                HeaderRowContent =  content.Substring(rowStartIndex, rowEndIndex - rowStartIndex),
                TemplateRowContent =  patternRowContent,
                SeparatorRowContent =  content.Substring(separatorRowStart, separatorRowEnd - separatorRowStart),
                StartIndex = rowStartIndex,
                EndIndex = separatorRowEnd
            };
        }

        /// <summary>
        /// Строит индексированные placeholder для диапазона
        /// </summary>
        private string BuildIndexedPlaceholders(RangePlaceholder pattern, IEnumerable<string> simplePlaceholders, int itemCount)
        {
            var result = new System.Text.StringBuilder();

            // With no items, the three rows are written back as they were, with the marker and
            // unindexed placeholders included.
            if (itemCount == 0)
            {
                result.AppendLine(pattern.HeaderRowContent);
                result.AppendLine(pattern.TemplateRowContent);
                result.AppendLine(pattern.SeparatorRowContent);
                return result.ToString();
            }

            // Example: path Items with 2 items and {{Name}} in the template gives rows with
            // {{Items[0].Name}} and {{Items[1].Name}}, then the separator row. The header row with
            // the marker is dropped.
            for (int i = 0; i < itemCount; i++)
            {
                var currentRow = ReplacePlaceholdersWithIndex(
                    pattern.TemplateRowContent,
                    pattern.Path,
                    i,
                    simplePlaceholders);

                result.AppendLine(currentRow);
            }

            result.AppendLine(pattern.SeparatorRowContent);
            return result.ToString();
        }

        /// <summary>
        /// Заменяет placeholder с добавлением индекса
        /// </summary>
        private string ReplacePlaceholdersWithIndex(string rowContent, string basePath, int index, IEnumerable<string> placeholders)
        {
            foreach (var placeholder in placeholders)
            {
                var simpleName = ExtractSimpleKeyFromPlaceholder(placeholder);
                if (!string.IsNullOrEmpty(simpleName))
                {
                    // The doubled braces in the interpolated string produce literal {{ and }}
                    // around the indexed path.
                    var indexedPlaceholder = $"{{{{{basePath}[{index}].{simpleName}}}}}";
                    rowContent = rowContent.Replace(placeholder, indexedPlaceholder);
                }
            }
            return rowContent;
        }

        /// <summary>
        /// Извлекает простое имя из placeholder
        /// </summary>
        private string ExtractSimpleKeyFromPlaceholder(string placeholder)
        {
            if (string.IsNullOrEmpty(placeholder))
                return string.Empty;

            // Only the outer braces and spaces are trimmed, so options such as ;format:x remain
            // after the indexed path and are later stripped by GetPlaceholderPath.
            return placeholder.Trim('{', '}', ' ').Trim();
        }
    }
}
