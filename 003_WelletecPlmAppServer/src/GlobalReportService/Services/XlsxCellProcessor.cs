/*
 * Replaces {{key}} placeholders in the cells of an Excel worksheet with values looked up in a JSON
 * string. ReplacePlaceholdersInWorksheetCells walks every cell and calls
 * ReplacePlaceholdersFromJson. That method reads the cell text with GetCellText and builds a JSON
 * path for each placeholder through JsonFileReader. Image values go to XlsxImageProcessor, and
 * other values are written back with SetCellValue. After all cells, the image processor applies
 * its final table sizing and the worksheet is saved.
 */
using Welletec.Plm.AppServer.Report.Infrastucture;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using System.Globalization;

namespace Welletec.Plm.AppServer.GlobalReportService.Services;

public class XlsxCellProcessor
{
    private readonly JsonFileReader _jsonFileReader;
    private readonly XlsxImageProcessor _imageProcessor;
    
    public XlsxCellProcessor(JsonFileReader jsonFileReader, XlsxImageProcessor imageProcessor)
    {
        _jsonFileReader = jsonFileReader;
        _imageProcessor = imageProcessor;
    }
    
    public void ReplacePlaceholdersInWorksheetCells(SpreadsheetDocument doc, WorksheetPart worksheetPart, string jsonData)
    {
        var worksheet = worksheetPart.Worksheet;
        // A worksheet without SheetData has no cells, so nothing is replaced, sized or saved.
        var sheetData = worksheet.GetFirstChild<SheetData>();
        
        if (sheetData == null)
        {
            return;
        }
        
        foreach (var row in sheetData.Elements<Row>())
        {
            foreach (var cell in row.Elements<Cell>())
            {
                ReplacePlaceholdersFromJson(doc, worksheetPart, row, cell, jsonData);
            }
        }
        
        _imageProcessor.ApplyFinalTableSizing(worksheetPart);
        
        worksheet.Save();
    }

    /// <summary>
    /// arrayPath and itemIndex are passed to BuildJsonPath so the same placeholder can resolve to
    /// different array items. Text accumulates across placeholders. For "{{a}} / {{b}}" with a=1
    /// and b=2, the cell becomes "1 / {{b}}" and then "1 / 2", and both are written as shared
    /// strings.
    /// </summary>
    public void ReplacePlaceholdersFromJson(
        SpreadsheetDocument doc, 
        WorksheetPart worksheetPart, 
        Row row, 
        Cell cell, 
        string jsonData, 
        string arrayPath = null, 
        int? itemIndex = null)
    {
        var text = GetCellText(doc, cell);
        if (string.IsNullOrEmpty(text))
        {
            return;
        }

        var placeholders = PlaceholderExtractor.ExtractPlaceholderKeysFromTemplate(text);
        foreach (var placeholder in placeholders)
        {
            var path = _jsonFileReader.BuildJsonPath(placeholder, arrayPath, itemIndex);
            var value = _jsonFileReader.GetValueByPath(jsonData, path);

            // An empty or missing value leaves that placeholder text in the cell unchanged.
            if (!string.IsNullOrEmpty(value))
            {
                // For base64 image values the image processor handles the cell, and the text is
                // not updated for that placeholder.
                if (_imageProcessor.IsBase64Image(value))
                {
                    _imageProcessor.ReplaceImagePlaceholder(doc, worksheetPart, row, cell, value);
                }
                else
                {
                    text = text.Replace("{{" + placeholder + "}}", value);
                    SetCellValue(doc, cell, text);
                }
            }
        }
    }
    
    /// <summary>
    /// For a shared-string cell the cell holds an index, which is parsed and looked up in the
    /// shared string table. If the table is absent or the index does not parse, the raw cell value
    /// is returned. Cells without a value give an empty string.
    /// </summary>
    public string GetCellText(SpreadsheetDocument doc, Cell cell)
    {
        if (cell.DataType != null && cell.DataType.Value == CellValues.SharedString)
        {
            SharedStringTablePart? shareStringPart = doc.WorkbookPart.GetPartsOfType<SharedStringTablePart>().FirstOrDefault();
            if (shareStringPart != null && int.TryParse(cell.InnerText, out var id))
            {
                return shareStringPart.SharedStringTable.ElementAt(id).InnerText;
            }
        }

        return cell.CellValue?.Text ?? string.Empty;
    }

    /// <summary>
    /// Values that parse as invariant-culture numbers become numeric cells. "1e3" is stored as 1000
    /// in round-trip form, while "1,5" does not parse and is stored as text.
    /// </summary>
    private void SetCellValue(SpreadsheetDocument doc, Cell cell, string value)
    {
        if (!double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out var number))
        {
            var shareStringPart = doc.WorkbookPart.GetPartsOfType<SharedStringTablePart>().FirstOrDefault();
            if (shareStringPart == null)
            {
                shareStringPart = doc.WorkbookPart.AddNewPart<SharedStringTablePart>();
                shareStringPart.SharedStringTable = new SharedStringTable();
            }

            // The count is taken before appending, so it equals the new item's zero-based index. A
            // table with 4 items gives index 4.
            var index = shareStringPart.SharedStringTable.Elements<SharedStringItem>().Count();
            // Every text write appends a new item rather than reusing an existing one.
            shareStringPart.SharedStringTable.AppendChild(new SharedStringItem(new Text(value)));
            shareStringPart.SharedStringTable.Save();

            cell.DataType = new EnumValue<CellValues>(CellValues.SharedString);
            cell.CellValue = new CellValue(index.ToString());
        }
        else
        {
            cell.DataType = new EnumValue<CellValues>(CellValues.Number);
            cell.CellValue = new CellValue(number.ToString("R", CultureInfo.InvariantCulture));
        }
    }
}
