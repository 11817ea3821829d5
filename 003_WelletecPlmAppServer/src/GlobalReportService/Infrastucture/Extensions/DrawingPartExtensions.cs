/*
 * Links an image part to a drawings part under a new random relationship id and returns the id.
 */
using DocumentFormat.OpenXml.Packaging;

namespace Welletec.Plm.AppServer.GlobalReportService.Infrastucture.Extensions;
public static class DrawingPartExtensions
{
    public static string AddImagePart(this DrawingsPart drawingsPart, ImagePart imagePart)
    {
        var url = "rId" + Guid.NewGuid().ToString("N");
        drawingsPart.CreateRelationshipToPart(imagePart, url);

        return url;
    }
}
