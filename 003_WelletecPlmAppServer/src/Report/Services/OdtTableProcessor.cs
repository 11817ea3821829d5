/*
 * Expands placeholders of the form {{table:Name}} in ODF document XML with rows built from the
 * JSON array at the dotted path Name. For each placeholder it finds three adjacent table rows: the
 * one above the placeholder's row, the placeholder's row, and the one after it. It replaces that
 * whole span with the first row followed by one filled copy of the third row per array item. Field
 * placeholders in each copy are resolved through OdtPlaceholderProcessor, and values the image
 * processor accepts as Base64 images become elements built with the archive.
 */
using System;
using System.Collections.Generic;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Text.Json;
using System.Text.RegularExpressions;
using Welletec.Plm.AppServer.GlobalReportService.Infrastucture.Extensions;
using Welletec.Plm.AppServer.GlobalReportService.Models;

namespace Welletec.Plm.AppServer.Report.Services
{
    public class OdtTableProcessor
    {
        private readonly OdtImageProcessor _imageProcessor;
        private readonly OdtPlaceholderProcessor _placeholderProcessor;

        public OdtTableProcessor(OdtPlaceholderProcessor placeholderProcessor, OdtImageProcessor imageProcessor)
        {
            _placeholderProcessor = placeholderProcessor;
            _imageProcessor = imageProcessor;
        }

        /// <summary>
        /// Null or empty content or data, or content with no table placeholder, comes back
        /// unchanged.
        /// </summary>
        public string ReplaceTablePlaceholders(string content, string jsonData, ZipArchive archive)
        {
            if (string.IsNullOrEmpty(content) || string.IsNullOrEmpty(jsonData))
            {   
                return content;
            }

            var tablePlaceholders = FindAllTablePlaceholders(content).ToList();
            if (tablePlaceholders.Count == 0)
            {
                return content;
            }

            // Positions are taken once from the unedited text, so handling matches from last to
            // first keeps edits near later matches from shifting the offsets of earlier ones.
            foreach(var placeholder in tablePlaceholders.AsEnumerable().Reverse())
            {
                content = ProcessTablePlaceholder(content, jsonData, archive, placeholder);
            }

            return content;
        }

        IEnumerable<TablePlaceholderMatch> FindAllTablePlaceholders(string content)
        {
            // The name is everything between "table:" and the first closing brace, so
            // {{table:order.items}} gives the path "order.items".
            var matches = Regex.Matches(content, 
                @"\{\{table:([^}]+)\}\}", 
                RegexOptions.Singleline);
            
            return matches.Cast<Match>().Select(match => new TablePlaceholderMatch
            {
                Position = match.Index,
                TableName = match.Groups[1].Value,
                FullMatch = match.Value
            }).ToList();
        }

        /// <summary>
        /// Any step that finds nothing leaves the content as it was: an empty array, a missing path
        /// or an incomplete row layout.
        /// </summary>
        string ProcessTablePlaceholder(string content, string jsonData, ZipArchive archive, TablePlaceholderMatch placeholder)
        {
            // 1. Извлечь данные таблицы из JSON
            var tableData = ExtractTableDataFromJson(jsonData, placeholder);
            if (tableData == null || !tableData.Any())
            {
                return content;
            }

            // 2. Найти границы всего блока таблицы (заголовок + шаблонные строки данных)
            var tableBlock = LocateTableBlock(content, placeholder.Position);
            if (tableBlock == null)
            {
                return content;
            }
            
            // 3. обработать блок
            var newTableContent = BuildTableContent(tableBlock, tableData, archive);

            // 4. Заменить блок с плейсхолдером на сгенерированную строку
            return content.Replace(tableBlock.OriginalText, newTableContent);
        }

        /// <summary>
        /// Parses the whole JSON again for each placeholder and returns null unless the path ends
        /// at an array.
        /// </summary>
        IEnumerable<Dictionary<string, string>> ExtractTableDataFromJson(string jsonData, TablePlaceholderMatch placeholder)
        {
            using var document = JsonDocument.Parse(jsonData);
            
            // Находим свойство по имени таблицы
            var tableElement = FindJsonElementByPath(document.RootElement, placeholder.TableName);
            
            if (!tableElement.HasValue || tableElement.Value.ValueKind != JsonValueKind.Array)
            {
                return null;
            }

            return ParseJsonArrayToTableData(tableElement.Value);
        }
        /// <summary>
        /// The path is dot-separated property names only, with no array indexes. An element on the
        /// way that is not an object gives null.
        /// </summary>
        JsonElement? FindJsonElementByPath(JsonElement rootElement, string path)
        {
            var currentElement = rootElement;
            var parts = path.Split('.');

            foreach (var part in parts)
            {
                if (currentElement.ValueKind != JsonValueKind.Object || !currentElement.TryGetProperty(part , out var property))
                {
                    return null;
                }
                currentElement = property;
            }

            return currentElement;
        }
        /// <summary>
        /// Each array item must be a JSON object, since EnumerateObject throws for any other kind.
        /// If a name repeats inside one object, the later value overwrites the earlier one.
        /// </summary>
        IEnumerable<Dictionary<string, string>> ParseJsonArrayToTableData(JsonElement arrayElement)
        {
            var tableData = new List<Dictionary<string, string>>();

            foreach (var element in arrayElement.EnumerateArray())
            {
                var row = new Dictionary<string, string>();
                
                foreach (var property in element.EnumerateObject())
                {
                    row[property.Name] = ConvertJsonValueToString(property.Value);
                }
                
                tableData.Add(row);
            }

            return tableData;
        }

        /// <summary>
        /// Numbers keep their raw text, so 1.50 stays "1.50". Booleans become "true" or "false",
        /// null becomes empty text, and objects or arrays become their JSON text.
        /// </summary>
        string ConvertJsonValueToString(JsonElement jsonElement)
        {
            return jsonElement.ValueKind switch
            {
                JsonValueKind.String => jsonElement.GetString() ?? string.Empty,
                JsonValueKind.Number => jsonElement.GetRawText(),
                JsonValueKind.True => "true",
                JsonValueKind.False => "false",
                JsonValueKind.Null => string.Empty,
                _ => jsonElement.ToString()
            };
        }

        /// <summary>
        /// Take rows H, T and D in order, where T holds the placeholder. OriginalText runs from the
        /// start of H to the end of D and so covers all three rows. If any of the rows cannot be
        /// found, the result is null.
        /// </summary>
        TableBlock LocateTableBlock(string content, int placeholderPosition)
        {
            // Находим границы строки с плейсхолдером (шаблонная строка данных)
            var (templateRowStart, templateRowEnd) = FindTemplateRowBounds(content, placeholderPosition);
            if (templateRowStart == -1 || templateRowEnd == -1)
            {
                return null;
            }

            // Находим заголовок таблицы (строка перед шаблонной строкой)
            var (headerRowStart, headerRowEnd) = FindHeaderRowBounds(content, templateRowStart);
            if (headerRowStart == -1 || headerRowEnd == -1)
            {
                return null;
            }

            // Находим следующую строку данных для определения границ для замены
            var (dataRowStart, dataRowEnd) = FindDataRowBounds(content, templateRowEnd);
            if (dataRowStart == -1 || dataRowEnd == -1)
            {
                return null;
            }

            return new TableBlock
            {
                OriginalText = content.Substring(headerRowStart, dataRowEnd - headerRowStart),
                HeaderRow = content.Substring(headerRowStart, headerRowEnd - headerRowStart),
                TemplateRow = content.Substring(templateRowStart, templateRowEnd - templateRowStart),
                DataRow = content.Substring(dataRowStart, dataRowEnd - dataRowStart)
            };
        }
		/// <summary>
		/// Only the exact tag "&lt;table:table-row&gt;" counts, so a row tag with attributes is not
		/// found.
		/// </summary>
		int FindRowStart(string content, int position, bool searchBackward = false)
		{
			return searchBackward
				? content.LastIndexOf("<table:table-row>", position)
				: content.IndexOf("<table:table-row>", position);
		}

		/// <summary>
		/// Returns the offset just past the first closing row tag at or after startPosition, or -1.
		/// </summary>
		int FindRowEnd(string content, int startPosition)
		{
			const string closeTag = "</table:table-row>";
			var closeTagIndex = content.IndexOf(closeTag, startPosition);
			return closeTagIndex != -1 ? closeTagIndex + closeTag.Length : -1;
		}

		(int Start, int End) FindRowBounds(string content, int searchPosition, bool searchBackward = false, int? endSearchOffset = null)
		{
			// When endSearchOffset is given, the closing tag is looked for from there rather than
			// from the row start. A missing start or end yields (-1, -1).
			var start = FindRowStart(content, searchPosition, searchBackward);
			if (start == -1)
				return (-1, -1);

			var searchFrom = endSearchOffset ?? start;
			var end = FindRowEnd(content, searchFrom);

			return end != -1 ? (start, end) : (-1, -1);
		}

		(int Start, int End) FindTemplateRowBounds(string content, int placeholderPosition)
		{
			// The end search starts at the placeholder itself, so the closing tag found is the
			// first one after the placeholder.
			return FindRowBounds(content, placeholderPosition, searchBackward: true, endSearchOffset: placeholderPosition);
		}

		(int Start, int End) FindHeaderRowBounds(string content, int beforePosition)
		{
			// Starting one character before the template row's tag keeps the backward search from
			// returning that same row, so the row just above it is found.
			return FindRowBounds(content, beforePosition - 1, searchBackward: true);
		}

		(int Start, int End) FindDataRowBounds(string content, int afterPosition)
		{
			return FindRowBounds(content, afterPosition, searchBackward: false);
		}

        /// <summary>
        /// The result holds the header row and then one copy of DataRow per item, where DataRow is
        /// the row after the placeholder's row; the placeholder's own row is not copied. Three
        /// items give the header followed by three filled rows.
        /// </summary>
        string BuildTableContent(TableBlock tableBlock, IEnumerable<Dictionary<string, string>> tableData, ZipArchive archive)
        {   
            var result = new StringBuilder();
            
            // Добавляем заголовок таблицы
            result.Append(tableBlock.HeaderRow);
            
            // Для каждой строки данных создаем новую строку на основе шаблонной
            foreach (var rowData in tableData)
            {
                var newRow = ProcessTableRow(tableBlock.DataRow, rowData, archive);
                result.Append(newRow);
            }

            return result.ToString();
        }
        /// <summary>
        /// Fields are applied one at a time, and each call works on the row text left by the
        /// previous one.
        /// </summary>
        string ProcessTableRow(string rowTemplate, Dictionary<string, string> rowData, ZipArchive archive)
        {
            var newRow = rowTemplate;
            
            // Заменяем плейсхолдеры в строке данными из JSON
            foreach (var fieldData in rowData)
            {
				newRow = ReplaceFieldInRow(newRow, fieldData.Key, fieldData.Value, archive);
            }

            return newRow;
        }
        /// <summary>
        /// Scans the row's placeholder keys. For the first key whose path equals fieldName, it
        /// replaces every occurrence of that key text with the value and returns. A row with no
        /// matching key is returned unchanged.
        /// </summary>
        string ReplaceFieldInRow(string rowContent, string fieldName, string fieldValue, ZipArchive archive)
		{
			if (rowContent == null)
				return rowContent;
			// Ищем плейсхолдеры в строке
			var placeholders = _placeholderProcessor.ExtractPlaceholderKeysFromTemplate(rowContent);

			foreach (var placeholder in placeholders)
            {
                var placeholderName = _placeholderProcessor.GetPlaceholderPath(placeholder);
                if (placeholderName == fieldName)
                {
                    string replaceValue = GetReplacementValue(fieldValue, archive, placeholder);
                    return rowContent.Replace(placeholder, replaceValue);
                }
            }

            return rowContent;
        }
        /// <summary>
        /// Empty values give empty text. A value that IsBase64Image accepts becomes the element
        /// from GenerateImageElement, which receives the archive and placeholder, and any other
        /// value goes through EscapeXml before it enters the XML.
        /// </summary>
        string GetReplacementValue(string value, ZipArchive archive, string placeholder)
        {
            if (string.IsNullOrEmpty(value))
                return string.Empty;

            // Проверяем, является ли значение base64 изображением
            if (_imageProcessor.IsBase64Image(value))
            {
                return _imageProcessor.GenerateImageElement(value, archive, placeholder);
            }

            return value.EscapeXml();
        }
    }
}
