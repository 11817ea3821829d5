/*
 * Offers the non-versioned secondary-view endpoints that pass straight through to the contract.
 * Request DTOs are unpacked into plain arguments, and packet results are read into output DTOs
 * with ReadToEnumerable. Actions with no result return an empty 200. The contract field is
 * protected so that the V2 controller can reuse it.
 */
using System.Collections.Generic;
using Asp.Versioning;

namespace Welletec.Plm.AppServer.WebApi.Controllers.SecondaryView;

using AppServer.Contracts;

using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;

using Welletec.Plm.AppServer.WebApi.Attributes;

using DTO.SecondaryView;

using Extensions;

[Tags("SecondaryView")]
[Route("api/SecondaryView")]
[ApiVersion("1.0")]
public class SecondaryViewControllerV1 : ApiController
{
    #region Fields

    /// <summary>
    /// Protected so that derived versions can call the contract directly, as V3_SaveSecondaryView
    /// in the V2 controller does.
    /// </summary>
    protected readonly ISecondaryViewContract _secondaryViewSystem;

    #endregion

    #region .ctor

    public SecondaryViewControllerV1(ISecondaryViewContract secondaryViewSystem)
    {
        _secondaryViewSystem = secondaryViewSystem;
    }

    #endregion

    #region Methods

    #region GetInfoAboutSecondaryViews

    [TestCoverage("1.0", "2.0", "3.0", "4.0")]
    [HttpPost("get-info-about-secondary-views")]
    public IEnumerable<GetInfoAboutSecondaryViewsOutputDto> GetInfoAboutSecondaryViews([FromBody] GetInfoAboutSecondaryViewsInputDto objectParams)
    {
        // The id collection from the body is copied into an array for the contract, and the packet
        // rows are mapped onto output DTOs.
        return _secondaryViewSystem.GetInfoAboutSecondaryViews(objectParams.Ids.ToArray())
            .ReadToEnumerable<GetInfoAboutSecondaryViewsOutputDto>();
    }

    #endregion

    #region SaveSecondaryView

    [ApiExplorerSettings(IgnoreApi = true)]
    [HttpPost("save-secondary-view")]
    public IActionResult SaveSecondaryView([FromBody] SaveSecondaryViewInputDto objectParams)
    {
        // This overload sends only a document id and a file name. The V2 form upload sends
        // content, size and checksum as well.
        _secondaryViewSystem.SaveSecondaryView(
            objectParams.DocumentId,
            objectParams.FileName);
        return Ok();
    }

    #endregion

    #region GetSecondaryViewRevisions

    [TestCoverage("1.0", "2.0", "3.0", "4.0")]
    [HttpGet("get-secondary-view-revisions")]
    public IEnumerable<GetSecondaryViewRevisionsOutputDto> GetSecondaryViewRevisions(int documentId)
    {
        return _secondaryViewSystem.GetSecondaryViewRevisions(documentId)
            .ReadToEnumerable<GetSecondaryViewRevisionsOutputDto>();
    }

    #endregion

    #region SetViewLock

    [TestCoverage("1.0", "2.0", "3.0", "4.0")]
    [HttpPost("set-view-lock")]
    public IActionResult SetViewLock(int documentId, bool boLock)
    {
        // The lock flag is passed through unchanged. Success is an empty 200, unlike the C3D
        // controller's set-view-lock, which returns true.
        _secondaryViewSystem.SetViewLock(documentId, boLock);
        return Ok();
    }

    #endregion

    #region DelSecondaryViewRevision

    [TestCoverage("1.0", "2.0", "3.0", "4.0")]
    [HttpDelete("del-secondary-view-revision")]
    public IActionResult DelSecondaryViewRevision(int documentId, int revisionId)
    {
        // Calls DeleteSecondaryViewRevision, not the DelSecondaryViewRevision method used by the
        // C3D controller.
        _secondaryViewSystem.DeleteSecondaryViewRevision(documentId, revisionId);
        return Ok();
    }

    #endregion

    #endregion
}
