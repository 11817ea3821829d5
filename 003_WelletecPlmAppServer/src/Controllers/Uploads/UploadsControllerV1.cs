/*
 * Handles uploads in two steps. POST registers an upload and answers 201 with a Location that
 * points at the PUT action for the new id. PUT streams the request body into storage under that id
 * and answers 202.
 */
using Welletec.Plm.AppServer.Service;
using Welletec.Plm.AppServer.Service.Files;
using AppServer.Contracts.DTO.Files;
using Welletec.Plm.AppServer.WebApi.Controllers;
using Asp.Versioning;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;

namespace Welletec.Plm.AppServer.Controllers.Uploads;

[Route("api/uploads")]
[ApiVersion("1.0")]
[Tags("Uploads")]
public class UploadsControllerV1(UploadsService uploads) : ApiController
{
    [HttpPost("")]
    public IActionResult CreateUploadLink(UploadFileRequest request)
    {
        var session = ServiceOperationContext.Current.Session;
        var uploadId = uploads.CreateUpload(request);
        // The new id is also recorded in the current session's ProjectUploads.
        session.ProjectUploads.Add(uploadId);

        return CreatedAtAction(nameof(ReceiveUpload), new { uploadId }, null);
    }

    [HttpPut("{uploadId}")]
    public async Task<IActionResult> ReceiveUpload(Guid uploadId)
    {
        await uploads.SaveAsync(new UploadId(uploadId), Request.Body);
        return Accepted();
    }
}

/// <summary>
/// Exposes the same actions under the versioned route for versions 2 to 5.
/// </summary>
[Route("api/v{version:apiVersion}/uploads")]
[ApiVersion("2.0")]
[ApiVersion("3.0")]
[ApiVersion("4.0")]
[ApiVersion("5.0")]
[Tags("Uploads")]
public class UploadsControllerV2(UploadsService uploads) : UploadsControllerV1(uploads)
{
}
