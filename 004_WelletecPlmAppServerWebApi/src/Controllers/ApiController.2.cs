/*
 * Shared base for the API controllers shown here. Mapper unpacks a byte-array result through
 * DataPacketReader and DbMapper into typed rows, and GetFileMimeType picks a content type from a
 * file path.
 */
using Welletec.Plm.Common.Mapping;
using Welletec.Plm.DataPacket;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.StaticFiles;

namespace Welletec.Plm.AppServer.WebApi.Controllers;

[ApiController]
public class ApiController : ControllerBase
{
    protected IEnumerable<T> Mapper<T>(object data) where T : class
    {
        IEnumerable<T> rez = Enumerable.Empty<T>();

        // The cast requires data to be a byte array; any other type throws.
        using (DataPacketReader reader = new DataPacketReader((byte[])data))
        {
            rez = DbMapper.MapToEnumerable<T>(reader);
        }

        return rez;
    }
    
    protected string GetFileMimeType(string filePath)
    {
        var provider = new FileExtensionContentTypeProvider();
        // Only the extension is looked at: "a.pdf" gives "application/pdf", and an unknown
        // extension falls back to the generic binary type.
        if (provider.TryGetContentType(filePath, out string mimeType))
        {
            return mimeType;
        }

        return "application/octet-stream";
    }
}
