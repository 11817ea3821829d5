using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.WebApi.DTO.SecondaryView;
using Welletec.Plm.AppServer.WebApi.Extensions;
using Asp.Versioning;
using Microsoft.AspNetCore.Mvc;

namespace Welletec.Plm.AppServer.WebApi.Controllers.ServiceContracts;

/// <summary>
/// Методы работы вторжным профилем документа
/// </summary>
[ApiController]
[Route("api/[controller]")]
[ApiVersion("1.0")]
public class SecondaryViewController : ApiController
{
    protected readonly ISecondaryViewContract _secondaryViewSystem;

    /// <summary>
    /// Конструктор контроллера
    /// </summary>
    /// <param name="secondaryViewSystem"></param>
    public SecondaryViewController(ISecondaryViewContract secondaryViewSystem)
    {
        _secondaryViewSystem = secondaryViewSystem;
    }

    /// <summary>
    /// P4482
    /// Возвращает информацию о вторжных профилях документов
    /// </summary>
    /// <param name="objectParams"></param>
    /// <returns></returns>
    [HttpPost("get-info-about-secondary-views")]
    public IEnumerable<GetInfoAboutSecondaryViewsOutputDto> GetInfoAboutSecondaryViews([FromBody] GetInfoAboutSecondaryViewsInputDto objectParams)
    {
        // Ids are copied to an array because the contract takes an array; a null Ids list throws
        // here.
        return _secondaryViewSystem
            .GetInfoAboutSecondaryViews(objectParams.Ids.ToArray())
            .ReadToEnumerable<GetInfoAboutSecondaryViewsOutputDto>();
    }

    /// <summary>
    /// P4472
    /// Сохраняет вторжный профиль док-та
    /// </summary>
    /// <param name="objectParams"></param>
    /// <returns></returns>
    [ApiExplorerSettings(IgnoreApi = true)]
    [HttpPost("save-secondary-view")]
    public IActionResult SaveSecondaryView([FromBody] SaveSecondaryViewInputDto objectParams)
    {
        // Only the document id and file name are sent; the file content itself is not part of this
        // request.
        _secondaryViewSystem.SaveSecondaryView(objectParams.DocumentId, objectParams.FileName);
        return Ok();
    }

    /// <summary>
    /// P4474
    /// Получает информацию о ревизиях профиля док-та
    /// </summary>
    /// <param name="documentId"></param>
    /// <returns></returns>
    [HttpGet("get-secondary-view-revisions")]
    public IEnumerable<GetSecondaryViewRevisionsOutputDto> GetSecondaryViewRevisions(int documentId)
    {
        // The result is read lazily during response serialization.
        return _secondaryViewSystem
            .GetSecondaryViewRevisions(documentId)
            .ReadToEnumerable<GetSecondaryViewRevisionsOutputDto>();
    }

    /// <summary>
    /// P4475
    /// Блокирует или снимает блокировку документной версии
    /// </summary>
    /// <param name="documentId"></param>
    /// <param name="boLock"></param>
    /// <returns></returns>
    [HttpPost("set-view-lock")]
    public IActionResult SetViewLock(int documentId, bool boLock)
    {
        // One endpoint does both: true sets the lock and false removes it.
        _secondaryViewSystem.SetViewLock(documentId, boLock);
        return Ok();
    }

    /// <summary>
    /// P4473
    /// Удаляет ревизию профиля док-та
    /// </summary>
    /// <param name="documentId"></param>
    /// <param name="revisionId"></param>
    /// <returns></returns>
    [HttpDelete("del-secondary-view-revision")]
    public IActionResult DelSecondaryViewRevision(int documentId, int revisionId)
    {
        // Both the document and the revision id are needed, since the revision is addressed within
        // its document.
        _secondaryViewSystem.DeleteSecondaryViewRevision(documentId, revisionId);
        return Ok();
    }
}
