/*
 * Adds a version 2 upload action that computes a checksum and size for an uploaded file and then
 * saves it as a secondary view.
 */
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.Contracts.Models;
using Welletec.Plm.AppServer.WebApi.DTO.SecondaryView;
using Welletec.Plm.Common;
using Asp.Versioning;
using Microsoft.AspNetCore.Mvc;
using WebApiDto = Welletec.Plm.AppServer.WebApi.DTO;

namespace Welletec.Plm.AppServer.WebApi.Controllers.NewVersions;
[Route("api/v{version:apiVersion}/[controller]")]
[ApiVersion(Constants.VersionV2)]
public sealed class SecondaryViewController : ServiceContracts.SecondaryViewController
{
    public SecondaryViewController(ISecondaryViewContract secondaryViewSystem) : base(secondaryViewSystem)
    {
    }

    /// <summary>
    /// Mapped to version 2 even though the method name starts with V3_.
    /// </summary>
    [MapToApiVersion(Constants.VersionV2)]
    [HttpPost("save-secondary-view")]
    public ActionResult<int> V3_SaveSecondaryView([FromForm] SaveSecondaryViewInputDto item)
    {
        using var contentStream = item.Content.OpenReadStream();

        // Hashing reads the stream to its end; Size comes from the stream's Length, not from a
        // count of bytes read.
        var fileProperties = new FileProperties
        {
            Checksum = (FileProperties.Crc32)Crc32.ComputeHash(contentStream),
            Size = contentStream.Length
        };
        var params_ = (item.DocumentId, item.FileName, fileProperties);

        // Rewinds after hashing so that Save reads the content from the first byte; without this
        // step Save would start at the end and get no data.
        contentStream.Position = 0;
        var secondaryViewFile = _secondaryViewSystem.Save(params_, contentStream);

        return Ok(secondaryViewFile.Id);
    }

}
