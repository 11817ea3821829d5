/*
 * Adds a multipart save action for API versions 2.0 to 5.0 that sends the uploaded file content to
 * the secondary view contract. The read, the lookups and the lock endpoints come from the V1 base
 * controller.
 */
using Asp.Versioning;

namespace Welletec.Plm.AppServer.WebApi.Controllers.SecondaryView;

using AppServer.Contracts;
using AppServer.Contracts.Models;

using Microsoft.AspNetCore.Http;

using Microsoft.AspNetCore.Mvc;

using Welletec.Plm.AppServer.WebApi.AppServerDTO;
using Welletec.Plm.AppServer.WebApi.Attributes;
using Welletec.Plm.Common;

using DTO.SecondaryView;

using Extensions;

using Tools;

[Tags("SecondaryView")]
[Route("api/v{version:apiVersion}/SecondaryView")]
[ApiVersion("2.0")]
[ApiVersion("3.0")]
[ApiVersion("4.0")]
[ApiVersion("5.0")]
public class SecondaryViewControllerV2 : SecondaryViewControllerV1
{
    #region .ctor

    public SecondaryViewControllerV2(ISecondaryViewContract secondaryViewSystem)

        : base(secondaryViewSystem)
    {
    }

    #endregion

    #region Methods

    #region V3_SaveSecondaryView

    [TestCoverage("2.0", "3.0", "4.0")]
    [MapToApiVersion("2.0")]
    [MapToApiVersion("3.0")]
    [MapToApiVersion("4.0")]
    [MapToApiVersion("5.0")]
    [HttpPost("save-secondary-view")]
    public ActionResult<int> V3_SaveSecondaryView([FromForm] SaveSecondaryViewInputDto item)
    {
        // The uploaded part is opened once. Its CRC32 checksum and its length are computed from
        // this stream before the save.
        using var input = item.Content.OpenReadStream();
        var fileProperties = new FileProperties()
        {
            Checksum = (FileProperties.Crc32)Crc32.ComputeHash(input),
            Size = input.Length
        };
        // Hashing moved the stream position, so it is reset to the start for the contract to read
        // the full content.
        input.Position = 0;
        var pdmFile = _secondaryViewSystem.SaveSecondaryView(
            item.DocumentId,
            item.FileName,
            fileProperties,
            input
            );
        // The id of the stored PDM file record goes back to the client as the action result.
        return Ok(pdmFile.Id);
    }

    #endregion

    #endregion
}
