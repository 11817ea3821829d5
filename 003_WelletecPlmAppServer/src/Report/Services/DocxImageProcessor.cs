/*
 * Replaces a paragraph's content with an embedded base64 image. ReplaceImagePlaceholder decodes
 * the data into a new image part, reads a width and height from the placeholder through the base
 * class's ExtractDimensions, and builds an inline drawing that points at the part by relationship
 * id. If the paragraph is inside a table cell, the cell's properties are rebuilt first; the
 * paragraph is then emptied and given the drawing as its only run.
 */
using Welletec.Plm.AppServer.GlobalReportService.Services;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;
using System.Linq;
using System.IO;
using Welletec.Plm.AppServer.GlobalReportService.Infrastucture.Converter;
using DrawingWP = DocumentFormat.OpenXml.Drawing.Wordprocessing;
using DrawingPictures = DocumentFormat.OpenXml.Drawing.Pictures;
using Drawing = DocumentFormat.OpenXml.Drawing;
using Picture = DocumentFormat.OpenXml.Drawing.Pictures.Picture;
using Stretch = DocumentFormat.OpenXml.Drawing.Stretch;
using FillRectangle = DocumentFormat.OpenXml.Drawing.FillRectangle;
using PresetGeometry = DocumentFormat.OpenXml.Drawing.PresetGeometry;
using Extents = DocumentFormat.OpenXml.Drawing.Extents;
using Offset = DocumentFormat.OpenXml.Drawing.Offset;
using System;

namespace Welletec.Plm.AppServer.Report.Services;

public class DocxImageProcessor : BaseImageProcessor
{
    public void ReplaceImagePlaceholder(WordprocessingDocument doc, Paragraph paragraph, string base64Image, string placeholder)
    {
        // The part must exist before the drawing is built, because the drawing refers to it by the
        // relationship id it is given here.
        var imagePart = AddImageToDocument(doc, base64Image);
        var (width, height) = ExtractDimensions(placeholder);
        var drawing = CreateImageElement(doc, imagePart, width, height);

        var run = new Run(drawing);

        var parentCell = paragraph.Ancestors<TableCell>().FirstOrDefault();
	    if (parentCell != null)
	    {
		    var tcPr = parentCell.TableCellProperties;
            // The new properties always get 100 dxa (5 pt) top and bottom margins and centred
            // vertical alignment, replacing any margins or alignment the cell had.
            TableCellProperties newTcPr = new TableCellProperties(
                 new TableCellMargin
                 {
                     TopMargin = new TopMargin { Width = "100", Type = TableWidthUnitValues.Dxa },
                     BottomMargin = new BottomMargin { Width = "100", Type = TableWidthUnitValues.Dxa }
                 },
                 new TableCellVerticalAlignment { Val = TableVerticalAlignmentValues.Center }
                 );
		    // Only borders, width, shading, grid span and both merge settings are deep-cloned into
		    // the new element; any other cell setting is lost when the properties are replaced
		    // below.
		    if (tcPr != null)
		    {
			    var borders = tcPr.GetFirstChild<TableCellBorders>();
			    if (borders != null)
			    {
				    newTcPr.TableCellBorders = (TableCellBorders)borders.CloneNode(true);
			    }

			    var cellWidth = tcPr.GetFirstChild<TableCellWidth>();
			    if (cellWidth != null)
			    {
				    newTcPr.TableCellWidth = (TableCellWidth)cellWidth.CloneNode(true);
			    }

			    var shading = tcPr.GetFirstChild<Shading>();
			    if (shading != null)
			    {
				    newTcPr.Shading = (Shading)shading.CloneNode(true);
			    }

			    var gridSpan = tcPr.GetFirstChild<GridSpan>();
			    if (gridSpan != null)
			    {
				    newTcPr.GridSpan = (GridSpan)gridSpan.CloneNode(true);
			    }

			    var vMerge = tcPr.GetFirstChild<VerticalMerge>();
			    if (vMerge != null)
			    {
				    newTcPr.VerticalMerge = (VerticalMerge)vMerge.CloneNode(true);
			    }

			    var hMerge = tcPr.GetFirstChild<HorizontalMerge>();
			    if (hMerge != null)
			    {
				    newTcPr.HorizontalMerge = (HorizontalMerge)hMerge.CloneNode(true);
			    }
		    }

		    parentCell.TableCellProperties = newTcPr;
	    }

        // Removes every child, including the old paragraph properties and any other text, so the
        // image ends up alone in the paragraph.
        paragraph.RemoveAllChildren();

	    // Zero spacing before and after keeps the paragraph no taller than the image.
	    paragraph.ParagraphProperties = new ParagraphProperties(
			new SpacingBetweenLines { After = "0", Before = "0", LineRule = LineSpacingRuleValues.Auto },
			new Justification { Val = JustificationValues.Center }
    );

        paragraph.AppendChild(run);
    }

    private DocumentFormat.OpenXml.Packaging.ImagePart AddImageToDocument(WordprocessingDocument doc, string base64Image)
    {
        byte[] imageData = Base64DataConverter.ConvertBase64StringToBytes(base64Image);
        // The part is always registered as PNG, whatever the decoded bytes are.
        DocumentFormat.OpenXml.Packaging.ImagePart imagePart = doc.MainDocumentPart.AddImagePart(DocumentFormat.OpenXml.Packaging.ImagePartType.Png);

        using (MemoryStream stream = new MemoryStream(imageData))
        {
            imagePart.FeedData(stream);
        }

        return imagePart;
    }

    private DocumentFormat.OpenXml.Wordprocessing.Drawing CreateImageElement(WordprocessingDocument doc, DocumentFormat.OpenXml.Packaging.ImagePart imagePart, int width = 1, int height = 1)
    {
        string relationshipId = doc.MainDocumentPart.GetIdOfPart(imagePart);

        // 360000 is the number of EMUs in a centimetre, so a width of 5 becomes 1,800,000 EMU in
        // the outer extent.
        long widthEmu = width * 360000L;
        long heightEmu = height * 360000L;

        // Drawing ids must be unique in the document, so this takes the highest existing id plus
        // one: ids 1 and 4 give 5, and a document without drawings gives 1.
        uint docPrId = doc.MainDocumentPart.Document.Descendants<DrawingWP.DocProperties>()
            .Select(p => p.Id?.Value ?? 0U).DefaultIfEmpty(0U).Max() + 1U;

        // The outer Extent sets the displayed size; the inner Transform2D extents stay fixed at
        // 990000 by 792000 EMU whatever size is requested.
        DrawingWP.Inline inline = new DrawingWP.Inline(
             new DrawingWP.Extent { Cx = widthEmu, Cy = heightEmu },
             new DrawingWP.EffectExtent { LeftEdge = 0, TopEdge = 0, RightEdge = 0, BottomEdge = 0 },
             new DrawingWP.DocProperties { Id = docPrId, Name = "Image" },
             new DrawingWP.NonVisualGraphicFrameDrawingProperties(
                 new Drawing.GraphicFrameLocks { NoChangeAspect = true }),
             new Drawing.Graphic(
                 new Drawing.GraphicData(
                     new DrawingPictures.Picture(
                         new DrawingPictures.NonVisualPictureProperties(
                             new DrawingPictures.NonVisualDrawingProperties { Id = 0, Name = "Image" },
                             new DrawingPictures.NonVisualPictureDrawingProperties()),
                         new DrawingPictures.BlipFill(
                             new Drawing.Blip { Embed = relationshipId },
                             new Drawing.Stretch(new Drawing.FillRectangle())),
                         new DrawingPictures.ShapeProperties(
                             new Drawing.Transform2D(
                                 new Drawing.Offset { X = 0, Y = 0 },
                                 new Drawing.Extents { Cx = 990000, Cy = 792000 }),
                             new Drawing.PresetGeometry(
                                 new Drawing.AdjustValueList()
                             )
                             { Preset = Drawing.ShapeTypeValues.Rectangle })))
                 { Uri = "http://schemas.openxmlformats.org/drawingml/2006/picture" })
         );

       return new DocumentFormat.OpenXml.Wordprocessing.Drawing(inline);
    }
}
