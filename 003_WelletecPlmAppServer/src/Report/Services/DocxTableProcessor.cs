using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;
using Welletec.Plm.AppServer.Report.Infrastucture;
using System.Text.RegularExpressions;

namespace Welletec.Plm.AppServer.Report.Services
{
    /// <summary>
    /// Процессор таблиц Word документа
    /// </summary>
    public class DocxTableProcessor
    {
        private readonly DocxParagraphProcessor _wordParagraphProcessor;
        private readonly JsonFileReader _jsonFileReader;

        public DocxTableProcessor(DocxParagraphProcessor wordParagraphProcessor,
            JsonFileReader jsonFileReader)
        {
            _wordParagraphProcessor = wordParagraphProcessor;
            _jsonFileReader = jsonFileReader;
        }

        /// <summary>
        /// Заменяет плейсхолдеры в таблицах Word документа
        /// </summary>
        /// <param name="doc">Word документ</param>
        /// <param name="jsonData">JSON данные</param>
        public void ReplacePlaceholdersInDocumentTables(WordprocessingDocument doc, string jsonData)
        {
            var body = doc.MainDocumentPart.Document.Body;
            if (body == null)
                return;

            foreach (var table in body.Descendants<Table>())
            {
                ProcessTable(doc, table, jsonData);
            }
        }

        /// <summary>
        /// Обрабатывает таблицу Word документа
        /// </summary>
        /// <param name="doc">Word документ</param>
        /// <param name="table">Таблица</param>
        /// <param name="jsonData">JSON данные</param>
        private void ProcessTable(WordprocessingDocument doc, Table table, string jsonData)
        {
            // The row list is captured before any change because each row is removed and
            // re-appended while the loop runs. Indexes refer to this list, not to the live table.
            var rows = table.Elements<TableRow>().ToList();
            
            // Rows are handled strictly in order, and each handled row ends up appended to the end
            // of the table. The rebuilt table therefore keeps the original row order, with each
            // template expanded in place.
            for (int rowIndex = 0; rowIndex < rows.Count; rowIndex++)
            {
                var row = rows[rowIndex];
                string rowContent = GetRowTextContent(row);

                // A row whose text holds {{table:path}} is a control row. The row after it is the
                // template, repeated once per array item.
                if (TryGetTableTemplatePath(rowContent, out string jsonTablePath))
                {
                    ProcessTableTemplate(doc, table, rows, rowIndex, jsonData, jsonTablePath);
                    // Together with the loop increment, this skips the template row, which
                    // ProcessTableTemplate has already handled. A control row in the last position
                    // has no template and stays where it is.
                    rowIndex++; // Пропускаем строку-шаблон
                }
                else
                {
                    ProcessTableRow(doc, table, rows[rowIndex], rowIndex, jsonData);
                }
            }
        }

        /// <summary>
        /// Обрабатывает строку таблицы
        /// </summary>
        /// <param name="doc">Word документ</param>
        /// <param name="table">Таблица</param>
        /// <param name="row">Строка таблицы</param>
        /// <param name="rowIndex">Индекс строки</param>
        /// <param name="jsonData">JSON данные</param>
        private void ProcessTableRow(WordprocessingDocument doc, Table table, TableRow row, int rowIndex, string jsonData)
        {
            // The row is cloned and removed, and the filled clone is appended, so it lands after
            // the rows already rebuilt. No array path is passed; the row position goes in as the
            // item index.
            var newRow = (TableRow)row.CloneNode(true);
            table.RemoveChild(row);

            FillTableRowWithData(doc, newRow, jsonData, null, rowIndex);
            table.AppendChild(newRow);
        }

        /// <summary>
        /// Обрабатывает шаблон таблицы Word
        /// </summary>
        /// <param name="doc">Word документ</param>
        /// <param name="table">Таблица</param>
        /// <param name="allRows">Список всех строк таблицы</param>
        /// <param name="headerRowIndex">Индекс строки таблицы</param>
        /// <param name="jsonData">JSON данные</param>
        /// <param name="jsonTablePath">Путь к таблице в JSON</param>
        private void ProcessTableTemplate(WordprocessingDocument doc, Table table, 
            List<TableRow> allRows, int headerRowIndex, string jsonData, string jsonTablePath)
        {
            // Получаем шапку и шаблон строки
            var headerRow = allRows.ElementAtOrDefault(headerRowIndex);
            // Without a following template row, nothing is removed or filled.
            var templateRow = allRows.ElementAtOrDefault(headerRowIndex + 1);
            if (templateRow == null)
                return;

            // Удаляем управляющую строку и строку-шаблон
            table.RemoveChild(allRows[headerRowIndex]);
            table.RemoveChild(templateRow);
            // Заменяем все строки по шаблону
            int count = _jsonFileReader.GetJsonArrayLength(jsonData, jsonTablePath);
            // One template clone is made per array item. For example, three items give three rows
            // filled with indexes 0, 1 and 2; the control row itself is not output.
            for (int itemIndex = 0; itemIndex < count; itemIndex++)
            {
                var newRow = (TableRow)templateRow.CloneNode(true);
                FillTableRowWithData(doc, newRow, jsonData, jsonTablePath, itemIndex);
                table.AppendChild(newRow);
            }
            // Восстанавливаем удалённые строки если таблица пустая
            if (count == 0)
            {
                // With an empty array, both removed rows are put back unfilled, so their
                // placeholders stay visible in the output.
                table.AppendChild(headerRow);
                table.AppendChild(templateRow);
            }
        }

        /// <summary>
        /// Заполняет строку таблицы данными
        /// </summary>
        /// <param name="doc">Word документ</param>
        /// <param name="row">Строка таблицы</param>
        /// <param name="jsonData">JSON данные</param>
        /// <param name="jsonArrayPath">Путь в JSON</param>
        /// <param name="itemIndex">Индекс элемента</param>
        private void FillTableRowWithData(WordprocessingDocument doc, TableRow row, string jsonData, 
            string jsonArrayPath, int itemIndex)
        {
            // Every paragraph in every cell is filled with the same array path and item index.
            foreach (var cell in row.Descendants<TableCell>())
            {
                foreach (var paragraph in cell.Descendants<Paragraph>())
                {
                    _wordParagraphProcessor.ReplacePlaceholdersFromJson(doc, paragraph, jsonData, jsonArrayPath, itemIndex);
                }
            }
        }

        /// <summary>
        /// Пытается получить путь к таблице из строки
        /// </summary>
        /// <param name="rowContent">Содержимое строки</param>
        /// <param name="jsonTablePath">Путь к таблице</param>
        /// <returns>True если путь найден</returns>
        private bool TryGetTableTemplatePath(string rowContent, out string jsonTablePath)
        {
            // The path is everything up to the first closing brace, so "{{table:items}}" gives
            // "items".
            var match = Regex.Match(rowContent, @"\{\{table:([^\}]+)\}\}");
            jsonTablePath = match.Success ? match.Groups[1].Value : null;
            return match.Success;
        }

        /// <summary>
        /// Получает текстовое содержимое строки
        /// </summary>
        /// <param name="row">Строка таблицы</param>
        /// <returns>Текстовое содержимое</returns>
        private string GetRowTextContent(TableRow row)
        {
            // The text of all runs is joined so that a marker split across several runs is still
            // found.
            return string.Concat(row.Descendants<Text>().Select(t => t.Text));
        }
    }

}
