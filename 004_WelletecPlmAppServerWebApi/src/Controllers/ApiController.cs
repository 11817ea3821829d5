/*
 * Base controller that gives derived API controllers two helpers: one unpacks a byte-array data
 * packet into typed objects through the mapping library, and the other picks a MIME type from a
 * file's extension.
 */
#nullable enable

using Welletec.Plm.Common.Mapping;
using Welletec.Plm.DataPacket;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.StaticFiles;

namespace Welletec.Plm.AppServer.WebApi.Controllers;

/// <summary>
///     Контроллер API
/// </summary>
[ApiController]
public class ApiController : ControllerBase
{
    protected IEnumerable<T> Mapper<T>(object data) where T : class
    {
        IEnumerable<T> result = Enumerable.Empty<T>();

        // The cast throws InvalidCastException unless data is a byte array, and the reader is
        // disposed as soon as MapToEnumerable returns.
        using (var dataPacketReader = new DataPacketReader((byte[])data))
        {
            result = DbMapper.MapToEnumerable<T>(dataPacketReader);
        }

        return result;
    }


    protected string GetFileMimeType(string filePath)
    {
        var provider = new FileExtensionContentTypeProvider();
        if (provider.TryGetContentType(filePath, out var contentType))
        {
            return contentType;
        }
        else
        {
            // Used when the provider's extension table has no entry, for example for a file with
            // no extension.
            return "application/octet-stream";
        }
    }
}
