/*
 * Expands Excel table templates in a worksheet from JSON data. For each table, ProcessTable scans
 * the rows of its reference range for a {{table:path}} placeholder. The row holding it and the row
 * under it form a two-row template, which ProcessTableTemplate replaces with one row per element
 * of the JSON array at that path, filled by the cell processor. Rows below, table references and
 * merged cells then shift by the array length minus two. Later tables read their already shifted
 * references.
 */
using Welletec.Plm.AppServer.Report.Infrastucture;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using System.Text.RegularExpressions;

namespace Welletec.Plm.AppServer.GlobalReportService.Services;

public class XlsxTableProcessor
{
    /// <summary>
    /// The header row holding the placeholder plus the template row under it; the literal 2 in the
    /// update methods has the same meaning.
    /// </summary>
    private const int TABLE_TEMPLATE_ROWS = 2;
    private readonly XlsxCellProcessor _excelCellProcessor;
    private readonly JsonFileReader _jsonFileReader;

    public XlsxTableProcessor(JsonFileReader jsonFileReader, XlsxCellProcessor excelCellProcessor)
    {
        _excelCellProcessor = excelCellProcessor;
        _jsonFileReader = jsonFileReader;
    }

    /// <summary>
    /// Tables are handled in the order of TableDefinitionParts, and the worksheet is saved once
    /// after all of them.
    /// </summary>
    public void ReplacePlaceholdersInWorksheetTables(SpreadsheetDocument doc, WorksheetPart worksheetPart, string jsonData)
    {
        var tables = worksheetPart.TableDefinitionParts?.Select(t => t.Table).ToList();
        if (tables == null || !tables.Any())
            return;

        var sheetData = worksheetPart.Worksheet.GetFirstChild<SheetData>();
        if (sheetData == null)
            return;

            foreach (var table in tables)
            {
                var tableRange = table.Reference?.Value;
                if (string.IsNullOrEmpty(tableRange))
                    return;

            ProcessTable(doc, worksheetPart, tableRange, jsonData);
        }
        worksheetPart.Worksheet.Save();
    }

    private void ProcessTable(SpreadsheetDocument doc, WorksheetPart worksheetPart, string tableRange, string jsonData)
    {
        var sheetData = worksheetPart.Worksheet.GetFirstChild<SheetData>();
        if (sheetData == null)
            return;

        var (startRow, endRow) = ParseTableRange(tableRange);

        // endRow grows inside the loop as the table expands, so the scan still reaches the table's
        // moved last row; a missing row element ends the scan for this table.
        for (int rowIndex = startRow; rowIndex <= endRow; rowIndex++)
        {
            var row = sheetData.Elements<Row>().FirstOrDefault(r => r.RowIndex == rowIndex);
            if (row == null)
                return;

            var rowContent = GetRowTextContent(doc, row);

            if (TryGetTableTemplatePath(rowContent, out var jsonTablePath))
            {
                ProcessTableTemplate(doc, worksheetPart, sheetData, rowIndex, jsonData, jsonTablePath);
                var arrayLength = _jsonFileReader.GetJsonArrayLength(jsonData, jsonTablePath);
                if (arrayLength > 0)
                {
                    // Example: placeholder in row 5 and 4 items give new rows 5 to 8, and old row
                    // 7 becomes 9; rowIndex becomes 5+3=8, the loop's increment resumes at 9, and
                    // endRow grows by 2. An empty array changes nothing and the scan moves to the
                    // next row.
                    rowIndex = rowIndex + (arrayLength - TABLE_TEMPLATE_ROWS + 1);
                    endRow += arrayLength - TABLE_TEMPLATE_ROWS;
                }


            }
        }
    }

    /// <summary>
    /// Both template rows are removed and the new rows start at the header's index, so the header
    /// row is replaced by data as well.
    /// </summary>
    private void ProcessTableTemplate(SpreadsheetDocument doc, WorksheetPart worksheetPart, SheetData sheetData, int headerRowIndex, string jsonData, string jsonTablePath)
    {
        var headerRow = sheetData.Elements<Row>().FirstOrDefault(r => r.RowIndex == headerRowIndex);
        var templateRow = sheetData.Elements<Row>().FirstOrDefault(r => r.RowIndex == headerRowIndex + 1);

        if (headerRow == null || templateRow == null)
            return;

        var jsonArrayLength = _jsonFileReader.GetJsonArrayLength(jsonData, jsonTablePath);
        if (jsonArrayLength == 0)
            return;

        // Rows are built before the template row is removed, since every clone is taken from it.
        var newRows = CreateRowsFromTemplate(doc, worksheetPart, templateRow, jsonData, jsonTablePath, headerRowIndex, jsonArrayLength);

        sheetData.RemoveChild(headerRow);
        sheetData.RemoveChild(templateRow);

        // Rows below are renumbered before inserting because UpdateRowsIndex shifts every row past
        // headerRowIndex+1; with 4 items, new rows 7 and 8 would otherwise shift again.
        UpdateRowsIndex(sheetData, headerRowIndex, jsonArrayLength);
        UpdateTablesReference(worksheetPart, headerRowIndex, jsonArrayLength);
        // Insert positions are counted from row indices, which only works once the rows below
        // carry their new numbers.
        InsertNewRows(sheetData, newRows);
        UpdateMergedCells(worksheetPart, headerRowIndex, jsonArrayLength);
    }

    /// <summary>
    /// Moves each row bound lying below insertIndex by shiftAmount-2; a bound equal to insertIndex
    /// stays, so the expanded table keeps its first row while its last row grows. References not
    /// shaped like A1:B2 are left as they are.
    /// </summary>
    private void UpdateTablesReference(WorksheetPart worksheetPart, int insertIndex, int shiftAmount)
    {
        var tables = worksheetPart.TableDefinitionParts?.Select(t => t.Table).ToList();
        if (tables == null) return;
        foreach (var table in tables)
        {
            var tableRange = table.Reference?.Value;
            if (string.IsNullOrEmpty(tableRange)) continue;
            var match = Regex.Match(tableRange, @"^([A-Z]+)(\d+):([A-Z]+)(\d+)$");
            if (match.Success)
            {
                string startCol = match.Groups[1].Value;
                int startRow = int.Parse(match.Groups[2].Value);
                string endCol = match.Groups[3].Value;
                int endRow = int.Parse(match.Groups[4].Value);

                if (insertIndex < startRow)
                    startRow += shiftAmount - 2;

                if (insertIndex < endRow)
                    endRow += shiftAmount - 2;

                table.Reference.Value = $"{startCol}{startRow}:{endCol}{endRow}";
            }
        }
    }

    /// <summary>
    /// Only the first MergeCells element is read; merges starting after the old template row move
    /// both ends by shiftAmount-2, others keep their reference.
    /// </summary>
    private void UpdateMergedCells(WorksheetPart worksheetPart, int belowRowIndex, int shiftAmount)
    {
        var mergeCells = worksheetPart.Worksheet.Elements<MergeCells>().FirstOrDefault();
        if (mergeCells == null)
            return;

        foreach (var mergeCell in mergeCells.Elements<MergeCell>())
        {
            var range = mergeCell.Reference.Value.Split(':');
            if (range.Length == 2)
            {
                uint startRow = GetRowNumber(range[0]);
                if(startRow > belowRowIndex +1)
                {
                    uint endRow = GetRowNumber(range[1]);

                    startRow = (uint)(startRow + shiftAmount -2);
                    endRow = (uint)(endRow + shiftAmount -2);

                    mergeCell.Reference = new StringValue(UpdateRowInReference(range[0], startRow) + ":" + UpdateRowInReference(range[1], endRow));
                }
            }
        }
    }





    /// <summary>
    /// Each clone gets RowIndex startIndex+i and its cells are filled from array element i; its
    /// cell references still name the template row until InsertNewRows rewrites them.
    /// </summary>
    private IEnumerable<Row> CreateRowsFromTemplate(SpreadsheetDocument doc, WorksheetPart worksheetPart, Row templateRow, string jsonData, string jsonTablePath, int startIndex, int count)
    {
        var rows = new List<Row>();

        for (int i = 0; i < count; i++)
        {
            // A deep clone carries the template's cells, styles and placeholders into every new
            // row.
            var currenttRow = (Row)templateRow.CloneNode(true);
            currenttRow.RowIndex = (uint)(startIndex + i);

            foreach (var cell in currenttRow.Elements<Cell>())
            {
                _excelCellProcessor.ReplacePlaceholdersFromJson(doc, worksheetPart, currenttRow, cell, jsonData, jsonTablePath, i);
            } 
            rows.Add(currenttRow);
        }

        return rows;
    }

    /// <summary>
    /// Rows after the old template row are renumbered in ascending order with their cell
    /// references; with one item the shift is -1 and rows move up to close the gap.
    /// </summary>
    private void UpdateRowsIndex(SheetData sheetData, int belowRowIndex, int shiftAmount)
    {
        var rowsBelow = sheetData.Elements<Row>().Where(r => r.RowIndex > belowRowIndex + 1).OrderBy(r => r.RowIndex);

        foreach (var row in rowsBelow)
        {
            row.RowIndex = (uint)(row.RowIndex.Value + shiftAmount - 2);
            UpdateCellReferences(row);
        }
    }

    /// <summary>
    /// Each row goes in front of the first row with a larger index, found by counting rows with
    /// smaller ones, which keeps SheetData sorted as Excel expects.
    /// </summary>
    private void InsertNewRows(SheetData sheetData, IEnumerable<Row> newRows)
    {

        foreach (var row in newRows.OrderBy(r => r.RowIndex))
        {
            UpdateCellReferences(row);

            int insertIndex = sheetData.Elements<Row>().Count(r => r.RowIndex < row.RowIndex);
            sheetData.InsertAt(row, insertIndex);
        }
    }

    /// <summary>
    /// Keeps the leading column letters and appends the row index, so C6 in row 9 becomes C9; every
    /// cell needs a CellReference.
    /// </summary>
    private void UpdateCellReferences(Row row)
    {
        foreach (var cell in row.Elements<Cell>())
        {
            string columnRef = Regex.Match(cell.CellReference.Value, @"^[A-Z]+").Value;
            cell.CellReference = new StringValue($"{columnRef}{row.RowIndex}");
        }
    }


    /// <summary>
    /// Reads the first run of digits, so B12 gives 12; no digits gives 1.
    /// </summary>
    private uint GetRowNumber(string cellReference)
    {
        var match = Regex.Match(cellReference, @"\d+");
        return match.Success ? uint.Parse(match.Value) : 1;
    }

    /// <summary>
    /// Replaces every digit run with newRow; an A1-style reference has exactly one.
    /// </summary>
    private string UpdateRowInReference(string reference, uint newRow)
    {
        return Regex.Replace(reference, @"\d+", newRow.ToString());
    }

    /// <summary>
    /// Example: A5:D10 gives (5, 10); anything without exactly one colon gives (1, 1).
    /// </summary>
    private (int StartRow, int EndRow) ParseTableRange(string tableRange)
    {
        var parts = tableRange.Split(':');
        if (parts.Length != 2)
            return (1, 1);

        return (ExtractRowNumber(parts[0]), ExtractRowNumber(parts[1]));
    }

    /// <summary>
    /// All digits are joined, so D10 gives 10; a reference without digits gives 1.
    /// </summary>
    private int ExtractRowNumber(string cellReference)
    {
        string rowNumber = new string(cellReference.Where(char.IsDigit).ToArray());
        if (!int.TryParse(rowNumber, out var rowIndex))
            return 1;

        return rowIndex;
    }

    // Получить путь к данным из плэйсхолдера {{table:path}} (Плэйсхолдер массива)
    private bool TryGetTableTemplatePath(string rowContent, out string jsonTablePath)
    {
        // The path runs up to the first closing brace, so {{table:items}} gives items; only the
        // first match in the row counts.
        var tableMatch = Regex.Match(rowContent, @"\{\{table:([^\}]+)\}\}");
        jsonTablePath  = tableMatch.Success ? tableMatch.Groups[1].Value : null;
        return tableMatch.Success;
    }
    /// <summary>
    /// Cell texts are joined with spaces so a placeholder in any cell of the row is found.
    /// </summary>
    private string GetRowTextContent(SpreadsheetDocument doc, Row row)
    {
        var textContent = row.Elements<Cell>().Select(c => _excelCellProcessor.GetCellText(doc, c));
        return string.Join(" ", textContent);
    }
}
