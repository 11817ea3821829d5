/*
 * Replaces placeholder cells in an OpenXML worksheet with embedded pictures, then gives the rows
 * holding them a fixed height. ReplaceImagePlaceholder decodes the Base64 text into an image part
 * and makes sure the worksheet has a drawings part with a drawing root. It then widens the cell's
 * column, anchors a picture scaled to fit 150 pixels at the cell, empties the cell and records its
 * row. ApplyFinalTableSizing must be called afterwards to set each recorded row to 130 points; it
 * then forgets those rows. The recorded rows and the fallback picture-id counter live on the
 * instance, so one instance carries state from call to call.
 */
using Welletec.Plm.AppServer.GlobalReportService.Infrastucture.Extensions;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Drawing.Spreadsheet;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;

namespace Welletec.Plm.AppServer.GlobalReportService.Services;
using FromMarker = DocumentFormat.OpenXml.Drawing.Spreadsheet.FromMarker;

public class XlsxImageProcessor
{
    /// <summary>
    /// Row indexes of placed pictures, kept until ApplyFinalTableSizing runs; they carry no
    /// worksheet, so sizing applies all of them to whichever worksheet it is given.
    /// </summary>
    private readonly HashSet<uint> _processedRows = new();
    /// <summary>
    /// A 150-pixel side is 150 × 9525 = 1,428,750 EMU, which divided by EmuPerPoint is 112.5
    /// points.
    /// </summary>
    private const long EmuPerPixel = 9525L;
    private const long EmuPerPoint = 12700L;
    private const double DefaultCharWidth = 8.43;
    private const double ImagePaddingRatio = 0.05;
    private const double ColumnWidthPaddingRatio = 1.2;
    /// <summary>
    /// Used for picture ids only while the drawing holds no ids yet; see GetNextDrawingId.
    /// </summary>
    private uint _currentDrawingId = 1;
    private const int TargetImageSize = 150; // 150x150 пикселей
    /// <summary>
    /// A 150-pixel picture is 112.5 points tall and its top inset is at most 71,437 EMU, about 5.6
    /// points, so a 130-point row holds it.
    /// </summary>
    private const double UniformRowHeight = 130; // Высота строки в точках

    public void ReplaceImagePlaceholder(SpreadsheetDocument doc, WorksheetPart worksheetPart,
        Row row, Cell cell, string base64Image)
    {
        // Runs first so that the column index below is read from a reference whose row number
        // matches the row element.
        ValidateCellReference(row, cell);

        // Convert.FromBase64String throws on invalid text here, before any drawings part is
        // created.
        var imagePart = AddImageToDocument(worksheetPart, base64Image);

        var drawingPart = GetOrCreateDrawingPart(worksheetPart);
        var worksheetDrawing = GetOrCreateWorksheetDrawing(drawingPart);

        var rowIndex = row.RowIndex!.Value;
        // 1-based, so column A gives 1.
        var columnIndex = GetColumnIndex(cell.CellReference!.Value!);

        // Запоминаем строку для последующей обработки
        _processedRows.Add(rowIndex);

        AddImageToWorksheet(drawingPart, worksheetPart, worksheetDrawing, imagePart,
            rowIndex, columnIndex);

        // The anchored picture stays, and only the placeholder text under it is removed.
        ClearCellContent(cell);
    }

    public void ApplyFinalTableSizing(WorksheetPart worksheetPart)
    {
        // Nothing recorded means nothing to size, and the worksheet is not saved.
        if (_processedRows.Count == 0)
            return;

        var minRow = _processedRows.OrderBy(r => r).ToArray();

        // Устанавливаем постоянную высоту для всех строк с изображениями
        SetUniformRowHeight(worksheetPart, minRow, UniformRowHeight);

        // Cleared so that a later call, possibly for another worksheet, does not resize these rows
        // again.
        _processedRows.Clear();
    }

    private void SetUniformRowHeight(WorksheetPart worksheetPart,
        uint[] rowIndexes, double height)
    {
        var worksheet = worksheetPart.Worksheet;
        var sheetData = worksheet.GetFirstChild<SheetData>()!;

        foreach (var rowIndex in rowIndexes)
        {
            // A recorded row missing from SheetData is created, so the height still applies.
            var row = GetOrCreateRow(sheetData, rowIndex);
            row.Height = height;
            // Marks the height as set explicitly rather than derived from the row's content.
            row.CustomHeight = true;
        }

        worksheet.Save();
    }

    private Row GetOrCreateRow(SheetData sheetData, uint rowIndex)
    {
        // Matches on RowIndex, so rows without an index are never returned.
        var row = sheetData.Elements<Row>().FirstOrDefault(r => r.RowIndex == rowIndex);
        if (row != null)
            return row;

        row = new Row { RowIndex = rowIndex };

        // Вставляем строку в правильную позицию
        var insertBefore = sheetData.Elements<Row>().FirstOrDefault(r => r.RowIndex > rowIndex);

        // Keeps rows sorted by index: with rows 2 and 5 present, row 4 goes before 5 and row 9 is
        // appended.
        if (insertBefore != null)
            sheetData.InsertBefore(row, insertBefore);
        else
            sheetData.Append(row);

        return row;
    }

    /// <summary>
    /// True only when the text decodes through the shared converter and System.Drawing can load the
    /// bytes. Null or whitespace input, decoding errors and unreadable images all give false.
    /// </summary>
    public bool IsBase64Image(string base64String)
    {
        if (string.IsNullOrWhiteSpace(base64String))
            return false;

        try
        {
            var bytes = Infrastucture.Converter.Base64DataConverter
                .ConvertBase64StringToBytes(base64String);
            return IsImageDataValid(bytes);
        }
        catch
        {
            return false;
        }
    }


    private void ValidateCellReference(Row row, Cell cell)
    {
        // Keeps the column letters and takes the number from the row, so a cell marked C7 inside
        // row 9 is rewritten to C9.
        var expectedReference = GetCellReference(row.RowIndex!.Value, cell);
        if (cell.CellReference!.Value != expectedReference)
        {
            cell.CellReference = new StringValue(expectedReference);
        }
    }

    private void ClearCellContent(Cell cell)
    {
        cell.CellValue = new CellValue(string.Empty);
        // Dropping the data type keeps the empty value from being read under the cell's old type.
        cell.DataType = null;
    }

    private string GetCellReference(uint rowIndex, Cell cell)
    {
        var columnName = GetColumnName(cell.CellReference!.Value!);
        return $"{columnName}{rowIndex}";
    }

    private string GetColumnName(string cellReference)
    {
        // Leading letters only, so "AB12" gives "AB".
        return new string(cellReference.TakeWhile(char.IsLetter).ToArray());
    }

    private ImagePart AddImageToDocument(WorksheetPart worksheetPart, string base64Image)
    {
        var imageBytes = Convert.FromBase64String(base64Image);

        var contentType = GetImageContentType(imageBytes);
        // A GUID in "N" format gives each image part its own relationship id, even when the same
        // picture is added twice.
        var imagePart =
            worksheetPart.AddNewPart<ImagePart>(contentType, $"rId{Guid.NewGuid():N}");

        using var stream = new MemoryStream(imageBytes);
        imagePart.FeedData(stream);

        return imagePart;
    }

    private string GetImageContentType(byte[] imageData)
    {
        // Data shorter than 8 bytes is labelled PNG without any signature check.
        if (imageData.Length < 8)
            return "image/png";

        // Проверка сигнатур файлов
        if (imageData[0] == 0x89 && imageData[1] == 0x50 &&
            imageData[2] == 0x4E && imageData[3] == 0x47)
            return "image/png";

        if (imageData[0] == 0xFF && imageData[1] == 0xD8 && imageData[2] == 0xFF)
            return "image/jpeg";

        if (imageData[0] == 0x47 && imageData[1] == 0x49 && imageData[2] == 0x46)
            return "image/gif";

        if (imageData[0] == 0x42 && imageData[1] == 0x4D)
            return "image/bmp";

        // Leading bytes that match none of the checks also fall back to PNG.
        return "image/png";
    }

    private DrawingsPart GetOrCreateDrawingPart(WorksheetPart worksheetPart)
    {
        var drawingPart = worksheetPart.DrawingsPart;
        if (drawingPart != null)
            return drawingPart;

        drawingPart = worksheetPart.AddNewPart<DrawingsPart>();
        var worksheet = worksheetPart.Worksheet;
        var drawing = new Drawing { Id = worksheetPart.GetIdOfPart(drawingPart) };
        // The worksheet schema fixes the order of its children, so the drawing reference goes
        // before the first element that must follow it, or at the end when there is none.
        var following = worksheet.ChildElements.FirstOrDefault(e => e is LegacyDrawing ||
            e is LegacyDrawingHeaderFooter || e is DrawingHeaderFooter ||
            e is DocumentFormat.OpenXml.Spreadsheet.Picture || e is OleObjects || e is Controls ||
            e is WebPublishItems || e is TableParts || e is WorksheetExtensionList);
        if (following != null)
            worksheet.InsertBefore(drawing, following);
        else
            worksheet.Append(drawing);
        worksheetPart.Worksheet.Save();

        return drawingPart;
    }

    private WorksheetDrawing GetOrCreateWorksheetDrawing(DrawingsPart drawingPart)
    {
        if (drawingPart.WorksheetDrawing != null)
            return drawingPart.WorksheetDrawing;

        var worksheetDrawing = new WorksheetDrawing();
        // Starts as an empty drawing root; anchors are appended to it per picture.
        drawingPart.WorksheetDrawing = worksheetDrawing;

        return worksheetDrawing;
    }

    private void AddImageToWorksheet(DrawingsPart drawingPart, WorksheetPart worksheetPart,
        WorksheetDrawing worksheetDrawing, ImagePart imagePart, uint rowIndex,
        uint columnIndex)
    {
        // Reads pixel size, scales it to fit 150 pixels, then converts to EMU for the column width
        // and the anchor.
        var originalSize = GetImageSize(imagePart);
        var (scaledWidth, scaledHeight) = CalculateScaledSize(originalSize);
        var (widthEmu, heightEmu) = ConvertToEmu(scaledWidth, scaledHeight);

        // The column is widened from the picture width before the picture is anchored to it.
        AdjustColumnWidth(worksheetPart, columnIndex, widthEmu);

        // The returned relationship id is what the picture's blip embeds.
        var imageRelId = drawingPart.AddImagePart(imagePart);

        // 5% of 1,428,750 EMU gives a 71,437 EMU inset from the top and left of the cell.
        var padding = (long)(widthEmu * ImagePaddingRatio);
        var anchor = CreateImageAnchor(worksheetDrawing, imageRelId, rowIndex, columnIndex,
            widthEmu, heightEmu, padding);

        worksheetDrawing.Append(anchor);
        // Saves the drawing part so the new anchor is written to the package.
        drawingPart.WorksheetDrawing!.Save();
    }

    private (int width, int height) CalculateScaledSize(System.Drawing.Size originalSize)
    {
        // The smaller ratio makes the longer side 150 pixels: 300×200 scales by 0.5 to 150×100,
        // and 50×40 scales by 3 to 150×120, so small pictures are enlarged. Results are truncated
        // to whole pixels.
        var scaleFactor = Math.Min((double)TargetImageSize / originalSize.Width,
            (double)TargetImageSize / originalSize.Height);
        return ((int)(originalSize.Width * scaleFactor),
            (int)(originalSize.Height * scaleFactor));
    }

    private (long widthEmu, long heightEmu) ConvertToEmu(int width, int height)
    {
        // For example, 150×100 pixels becomes 1,428,750 × 952,500 EMU.
        return (width * EmuPerPixel, height * EmuPerPixel);
    }

    private OneCellAnchor CreateImageAnchor(WorksheetDrawing worksheetDrawing,
        string imageRelId, uint rowIndex, uint columnIndex, long imageWidthEmu,
        long imageHeightEmu, long paddingEmu)
    {
        // Anchor markers are 0-based while RowIndex and the column index are 1-based. The start
        // marker is the picture's own cell, inset by 5% of the width, and the extent is the scaled
        // picture's size, so the aspect ratio is kept.
        var anchor = new OneCellAnchor(
            new FromMarker
            {
                ColumnId = new ColumnId((columnIndex - 1).ToString()),
                RowId = new RowId((rowIndex - 1).ToString()),
                ColumnOffset = new ColumnOffset(paddingEmu.ToString()),
                RowOffset = new RowOffset(paddingEmu.ToString())
            },

            new Extent { Cx = imageWidthEmu, Cy = imageHeightEmu },

            new DocumentFormat.OpenXml.Drawing.Spreadsheet.Picture(
                new NonVisualPictureProperties(
                    new NonVisualDrawingProperties
                    {
                        Id = (uint)GetNextDrawingId(worksheetDrawing),
                        Name = $"Image_{rowIndex}_{columnIndex}"
                    },

                    new NonVisualPictureDrawingProperties(
                        new DocumentFormat.OpenXml.Drawing.PictureLocks { NoChangeAspect = true })
                ),

                new BlipFill(
                    new DocumentFormat.OpenXml.Drawing.Blip
                    {
                        Embed = imageRelId,
                        CompressionState = DocumentFormat.OpenXml.Drawing.BlipCompressionValues
                            .Print
                    },
                    new DocumentFormat.OpenXml.Drawing.Stretch(
                        new DocumentFormat.OpenXml.Drawing.FillRectangle())
                ),

                new ShapeProperties(
                    new DocumentFormat.OpenXml.Drawing.Transform2D(
                        new DocumentFormat.OpenXml.Drawing.Offset
                        {
                            X = 0,
                            Y = 0
                        },

                        new DocumentFormat.OpenXml.Drawing.Extents
                        {
                            Cx = imageWidthEmu,
                            Cy = imageHeightEmu
                        }
                    ),

                    new DocumentFormat.OpenXml.Drawing.PresetGeometry(
                        new DocumentFormat.OpenXml.Drawing.AdjustValueList())
                    {
                        Preset = DocumentFormat.OpenXml.Drawing.ShapeTypeValues
                            .Rectangle
                    }
                )
            ),

            new ClientData()
        );

        // A one-cell anchor moves the picture with its cell but does not resize it when the row or
        // column changes.
        return anchor;
    }


    private void AdjustColumnWidth(WorksheetPart worksheetPart, uint columnIndex,
        long widthEmu)
    {
        var worksheet = worksheetPart.Worksheet;
        // For 1,428,750 EMU: 112.5 points / 8.43 × 1.2 ≈ 16.01, which lies inside the clamp range.
        var widthInPoints = widthEmu / (double)EmuPerPoint;
        var columnWidth = widthInPoints / DefaultCharWidth * ColumnWidthPaddingRatio;

        // Минимальная и максимальная ширина
        columnWidth = Math.Clamp(columnWidth, 2.0, 50.0);

        // When the worksheet has no Columns element, one is created after the sheet properties,
        // dimension, views and format elements.
        var columns = worksheet.Elements<Columns>().FirstOrDefault() ??
                      CreateColumns(worksheet);
        var column = GetOrCreateColumn(columns, columnIndex);

        column.Width = columnWidth;
        column.CustomWidth = true;

        worksheet.Save();
    }

    private Columns CreateColumns(Worksheet worksheet)
    {
        var columns = new Columns();
        // Inserted after the last of these elements, or at the very start when the worksheet has
        // none of them.
        var preceding = worksheet.ChildElements.LastOrDefault(e => e is SheetProperties ||
            e is SheetDimension || e is SheetViews || e is SheetFormatProperties);
        if (preceding != null)
            worksheet.InsertAfter(columns, preceding);
        else
            worksheet.InsertAt(columns, 0);
        return columns;
    }

    private Column GetOrCreateColumn(Columns columns, uint columnIndex)
    {
        // Only an entry covering exactly this one column matches; otherwise a new single-column
        // entry is appended.
        var column = columns.Elements<Column>()
            .FirstOrDefault(c => c.Min == columnIndex && c.Max == columnIndex);

        if (column == null)
        {
            // The zero width is overwritten by AdjustColumnWidth right after this returns.
            column = new Column
            {
                Min = columnIndex,
                Max = columnIndex,
                Width = 0.0,
                CustomWidth = true
            };
            columns.Append(column);
        }

        return column;
    }

    private System.Drawing.Size GetImageSize(ImagePart imagePart)
    {
        using var stream = imagePart.GetStream();
        // Loads the stored bytes with System.Drawing only to read the pixel size.
        using var image = System.Drawing.Image.FromStream(stream);
        return image.Size;
    }

    private uint GetNextDrawingId(WorksheetDrawing worksheetDrawing)
    {
        // Collects ids from every picture already in the drawing, not only those added by this
        // instance.
        var existingIds = worksheetDrawing.Descendants<NonVisualDrawingProperties>()
            .Where(anchor => anchor.Id != null)
            .Select(anchor => anchor.Id!.Value);

        // With no ids present, the counter supplies 1, then 2 and so on; otherwise the next id is
        // the maximum plus one, so ids 1, 2 and 4 give 5.
        if (!existingIds.Any())
            return _currentDrawingId++;

        return existingIds.Max() + 1;
    }

    private uint GetColumnIndex(string cellReference)
    {
        uint columnIndex = 0;

        foreach (var c in cellReference)
        {
            if (!char.IsLetter(c))
                break;

            // Base-26 with A = 1, read until the first non-letter: "AB12" gives 1 × 26 + 2 = 28.
            // Lowercase letters count the same as uppercase.
            columnIndex = (columnIndex * 26) + (uint)((char.ToUpper(c) - 'A') + 1);
        }

        return columnIndex;
    }

    private bool IsImageDataValid(byte[] imageData)
    {
        if (imageData is null || imageData.Length == 0)
            return false;

        try
        {
            using var ms = new MemoryStream(imageData);
            // The bytes count as an image only if System.Drawing can load them; any exception
            // gives false.
            System.Drawing.Image.FromStream(ms).Dispose();
            return true;
        }
        catch
        {
            return false;
        }
    }
}
