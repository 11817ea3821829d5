/*
 * Exposes the version 5 correspondence (letters) HTTP API. Each action takes values from the
 * route, query or body and makes one call on the injected correspondence contract. Enum inputs are
 * cast to their int values, and parameters the API does not expose get fixed values. Read actions
 * map the contract's result into DTOs with ReadToEnumerable, materialize them with ToList and
 * return them with status 200. Write actions return an empty 200, or the new id for creations. The
 * only state the actions share is the contract instance; no action depends on another having been
 * called first.
 */
using Welletec.Plm.AppServer.Contracts.WorkFlow;
using Welletec.Plm.AppServer.WebApi.DTO.Correspondence;
using Welletec.Plm.AppServer.WebApi.Enums.Correspondence;
using Welletec.Plm.AppServer.WebApi.Extensions;
using Asp.Versioning;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;

namespace Welletec.Plm.AppServer.WebApi.Controllers.Correspondence;

/// <summary>
/// Routes resolve under the version segment declared by ApiVersion, so NewLetter, for example, is
/// reached at api/v5/Correspondence/letters.
/// </summary>
[Tags("Correspondence")]
[Route("api/v{version:apiVersion}/Correspondence")]
[ApiVersion("5.0")]
public class CorrespondenceControllerV5 : ApiController
{
    /// <summary>
    /// Set once in the constructor and never null afterwards, so no action checks it before use.
    /// </summary>
    private readonly ICorrespondenceContract _correspondenceSystem;

    public CorrespondenceControllerV5(ICorrespondenceContract correspondenceSystem)
    {
        // A missing contract fails here when the controller is built, rather than with a
        // NullReferenceException inside the first action that uses it.
        _correspondenceSystem = correspondenceSystem ?? throw new ArgumentNullException(nameof(correspondenceSystem));
    }

    /// <summary>
    /// Создать новое письмо
    /// </summary>
    [ProducesResponseType(typeof(int), 200)]
    [HttpPost("letters")]
    public IActionResult NewLetter(NewLetterInputDto dto)
    {
        // A missing ParentId is sent as 0. Output, priorityCode, deliveryTypeFlag,
        // notifyAboutReadFlag and acknowledgementDeadline cannot be set through this endpoint and
        // are always sent as the fixed values shown. Priority and read notification can only be
        // changed later through UpdateMessage2.
        var letterId = _correspondenceSystem.NewLetter(
            parentId: dto.ParentId ?? 0,
            topic: dto.Topic,
            body: dto.Body,
            association: (int)dto.Association,
            output: null,
            priorityCode: 0,
            deliveryTypeFlag: -1,
            notifyAboutReadFlag: 0,
            acknowledgementDeadline: null);

        // The body is the id returned by the contract; later calls take it as the route id, as in
        // letters/{id}/attachments.
        return Ok(letterId);
    }

    /// <summary>
    /// Создать вложение письма
    /// </summary>
    [ProducesResponseType(typeof(int), 200)]
    [HttpPost("letters/{id:int}/attachments")]
    public IActionResult NewLetterAttachment(int id, NewLetterAttachmentInputDto dto)
    {
        // The route id names the owning letter. fromObjectFlag is always 0 and output is always
        // null here, and the entity type enum is passed as its int value.
        var attachmentId = _correspondenceSystem.NewLetterAttachment(
            letterId: id,
            attachmentUrl: dto.Url,
            attachmentName: dto.Name,
            fromObjectFlag: 0,
            attachmentEntityId: dto.AttachmentEntityId,
            attachmentEntityType: (int)dto.AttachmentEntityType,
            attachmentDescription: dto.Description,
            output: null);

        return Ok(attachmentId);
    }

    /// <summary>
    /// Добавить получателя письма
    /// </summary>
    [HttpPost("letters/{letterId:int}/recipients/{actorId:int}")]
    public IActionResult AddRecipient(int letterId, int actorId)
    {
        // recipientTypeFlag is always 1 on this route. AddLetterRecipient further down is a
        // separate path that takes a role id and a user id instead of a single actor id.
        _correspondenceSystem.AddRecipient(letterId, actorId, recipientTypeFlag: 1);
        return Ok();
    }

    /// <summary>
    /// Удалить получателя письма
    /// </summary>
    [HttpDelete("letters/{letterId:int}/recipients/{actorId:int}")]
    public IActionResult RemoveRecipient(int letterId, int actorId)
    {
        _correspondenceSystem.RemoveRecipient(letterId, actorId);
        return Ok();
    }

    /// <summary>
    /// Отправить письмо
    /// </summary>
    [HttpPost("letters/{id:int}/send")]
    public IActionResult SendLetter(int id)
    {
        _correspondenceSystem.SendLetter(id);
        return Ok();
    }

    /// <summary>
    /// Получить список получателй по списку ID писем
    /// </summary>
    [HttpPost("letters/group-recipients/by-filter")]
    [ProducesResponseType(typeof(IEnumerable<GetGroupLetterRecipientsOutputDto>), 200)]
    public IActionResult GetGroupLetterRecipients(GetGroupLetterRecipientsInputDto dto)
    {
        // The ids are joined into one comma-separated string, so [3, 7, 9] becomes "3,7,9" and an
        // empty list becomes an empty string. GetGroupLetterRecipients2 passes its LetterIds
        // unjoined instead.
        string ids = string.Join(',', dto.LetterIds);
        var res = _correspondenceSystem
            .GetGroupLetterRecipients(ids, (int)dto.RecipientDeletionFilter)
            .ReadToEnumerable<GetGroupLetterRecipientsOutputDto>().ToList();
        return Ok(res);
    }

    /// <summary>
    /// Обновить вложение в письме
    /// </summary>
    [HttpPut("letters/attachments/{id:int}")]
    public IActionResult UpdateLetterAttachment(int id, UpdateAttachmentInputDto dto)
    {
        // Only name and description come from the request; fromObjectFlag is always 0, as in
        // NewLetterAttachment.
        _correspondenceSystem.UpdateLetterAttachment(id, dto.Name, dto.Description, fromObjectFlag: 0);
        return Ok();
    }

    /// <summary>
    /// Удалить вложение из письма
    /// </summary>
    [HttpDelete("letters/attachments/{id:int}")]
    public IActionResult DeleteLetterAttachment(int id)
    {
        _correspondenceSystem.DeleteLetterAttachment(id);
        return Ok();
    }

    /// <summary>
    /// Добавить метку письма
    /// </summary>
    [HttpPost("letters/{id:int}/marks")]
    public IActionResult NewLetterMark(int id, NewLetterMarkInputDto dto)
    {
        // The mark is created from the body's code and name. DeleteLetterMark later takes an int
        // from the route as its mark.
        _correspondenceSystem.NewLetterMark(id, dto.MarkCode, dto.MarkName);
        return Ok();
    }

    /// <summary>
    /// Удалить метку письма
    /// </summary>
    [HttpDelete("letters/{id:int}/marks/{mark:int}")]
    public IActionResult DeleteLetterMark(int id, int mark)
    {
        // Both route segments are constrained to int, so a non-numeric mark never reaches this
        // action.
        _correspondenceSystem.DeleteLetterMark(id, mark);
        return Ok();
    }

    /// <summary>
    /// Получить письмо
    /// </summary>
    [HttpGet("letters/{id:int}")]
    [ProducesResponseType(typeof(IEnumerable<GetLetterOutputDto>), 200)]
    public IActionResult GetLetter(int id)
    {
        // Channel is fixed to 1 here, while the list endpoints take it from the query with default
        // 0. The response is a list even though it is asked for one id.
        var res = _correspondenceSystem
            .GetLetter(id, channel: 1)
            .ReadToEnumerable<GetLetterOutputDto>().ToList();
        return Ok(res);
    }

    /// <summary>
    /// Получить список входящих или исходящих писем
    /// </summary>
    [HttpGet("letters")]
    [ProducesResponseType(typeof(IEnumerable<GetLettersOutputDto>), 200)]
    public IActionResult GetLetters(LetterFolders letterFolder, int channel = 0)
    {
        // letterFolder is sent as its int value. Channel is 0 when the query omits it.
        var res = _correspondenceSystem
            .GetLetters((int)letterFolder, channel)
            .ReadToEnumerable<GetLettersOutputDto>().ToList();

        return Ok(res);
    }

    /// <summary>
    /// Получить вложения в письме
    /// </summary>
    [HttpGet("letters/{id:int}/attachments")]
    [ProducesResponseType(typeof(IEnumerable<GetLetterAttachmentsOutputDto>), 200)]
    public IActionResult GetLetterAttachments(int id)
    {
        var res = _correspondenceSystem
            .GetLetterAttachments(id)
            .ReadToEnumerable<GetLetterAttachmentsOutputDto>().ToList();
        return Ok(res);
    }

    /// <summary>
    /// Установить\снять признак архивации письма
    /// </summary>
    [HttpPut("letters/{id:int}/archive")]
    public IActionResult SetLetterArchived(int id, SetLetterArchivedInputDto dto)
    {
        // IsArchived true is sent as 1 and false as 0, so the same route both sets and clears the
        // flag, according to the archive mode.
        _correspondenceSystem.SetLetterArchived(id, dto.IsArchived ? 1 : 0, (int)dto.LetterArchiveMode);
        return Ok();
    }

    /// <summary>
    /// Получить список архивных писем
    /// </summary>
    [HttpGet("archive")]
    [ProducesResponseType(typeof(IEnumerable<GetArchivedCorrespondenceOutputDto>), 200)]
    public IActionResult GetArchivedCorrespondence(
        GetArchivedCorrespondenceOutputModes mode = GetArchivedCorrespondenceOutputModes.ArchivedLetters,
        int channel = 0)
    {
        // When the query omits mode, ArchivedLetters is used. Channel defaults to 0, as in the
        // other list actions.
        var res = _correspondenceSystem
            .GetArchivedCorrespondence((int)mode, channel)
            .ReadToEnumerable<GetArchivedCorrespondenceOutputDto>()
            .ToList();
        return Ok(res);
    }

    /// <summary>
    /// Удалить письмо
    /// </summary>
    [HttpDelete("letters/{id:int}")]
    [ProducesResponseType(200)]
    public IActionResult DelLetter2(int id, DeleteLetterModes mode = DeleteLetterModes.Both)
    {
        // When the query omits mode, Both is used.
        _correspondenceSystem.DelLetter2(id, (int)mode);
        return Ok();
    }

    /// <summary>
    /// Получить список получателй по списку ID писем
    /// </summary>
    [HttpPost("letters/group-recipients")]
    [ProducesResponseType(typeof(IEnumerable<GetGroupLetterRecipientsOutputDto>), 200)]
    public IActionResult GetGroupLetterRecipients2(GetGroupLetterRecipients2InputDto dto)
    {
        // Returns the same output DTO as the by-filter route but passes no deletion filter.
        var res = _correspondenceSystem
            .GetGroupLetterRecipients2(dto.LetterIds)
            .ReadToEnumerable<GetGroupLetterRecipientsOutputDto>().ToList();
        return Ok(res);
    }

    /// <summary>
    /// Получить данные писем
    /// </summary>
    [HttpPost("letters/group")]
    [ProducesResponseType(typeof(IEnumerable<GetLetterOutputDto>), 200)]
    public IActionResult GetGroupLetters(GetGroupLettersInputDto dto)
    {
        // The second argument is always 0 here. Rows map to GetLetterOutputDto, the same type that
        // GetLetter returns for a single id.
        var res = _correspondenceSystem
            .GetGroupLetters(dto.LetterIds, 0)
            .ReadToEnumerable<GetLetterOutputDto>().ToList();
        return Ok(res);
    }

    /// <summary>
    /// Получить список входящих писем
    /// </summary>
    [HttpGet("letters/incoming")]
    [ProducesResponseType(typeof(IEnumerable<GetIncomingLetterListOutputDto>), 200)]
    public IActionResult GetIncomingLetterList(GetIncomingLetterListOutputModes mode, int channel = 0)
    {
        // mode has no default, so the caller chooses the incoming list variant; channel defaults
        // to 0.
        var res = _correspondenceSystem.GetIncomingLetterList((int)mode, channel)
            .ReadToEnumerable<GetIncomingLetterListOutputDto>().ToList();
        return Ok(res);
    }

    /// <summary>
    /// Получить список исходящих писем
    /// </summary>
    [HttpGet("letters/outcoming")]
    [ProducesResponseType(typeof(IEnumerable<GetOutcomingLetterListOutputDto>), 200)]
    public IActionResult GetOutcomingLetterList(GetOutcomingLetterListOutputModes mode, int channel = 0)
    {
        // Mirrors GetIncomingLetterList with the outgoing modes and DTO.
        var res = _correspondenceSystem.GetOutcomingLetterList((int)mode, channel)
            .ReadToEnumerable<GetOutcomingLetterListOutputDto>().ToList();
        return Ok(res);
    }

    /// <summary>
    /// Изменить письмо
    /// </summary>
    [HttpPut("letters/{id:int}")]
    public IActionResult UpdateMessage2(int id, UpdateMessage2InputDto dto)
    {
        // Subject, body, priority and read notification are passed from the DTO unchanged.
        _correspondenceSystem.UpdateMessage2(id, dto.Subject, dto.Body, dto.Priority, dto.NotifyAboutRead);
        return Ok();
    }

    /// <summary>
    /// Восстановить письмо
    /// </summary>
    [HttpPost("letters/{id:int}/restore")]
    public IActionResult RestoreLetter(int id)
    {
        // Reverses a deletion through the contract; which delete modes can be restored is decided
        // there.
        _correspondenceSystem.RestoreLetter(id);
        return Ok();
    }

    /// <summary>
    /// Получить список получателей письма
    /// </summary>
    [HttpGet("letters/{id:int}/recipients")]
    [ProducesResponseType(typeof(IEnumerable<GetLetterRecipients2OutputDto>), 200)]
    public IActionResult GetLetterRecipients2(int id)
    {
        // Takes no deletion filter, unlike GetLetterRecipients, which maps to a different DTO.
        var res = _correspondenceSystem
            .GetLetterRecipients2(id)
            .ReadToEnumerable<GetLetterRecipients2OutputDto>().ToList();
        return Ok(res);
    }

    /// <summary>
    /// Получить метки письма
    /// </summary>
    [HttpGet("letters/{id:int}/marks")]
    [ProducesResponseType(typeof(IEnumerable<GetLetterMarksOutputDto>), 200)]
    public IActionResult GetLetterMarks(int id)
    {
        var res = _correspondenceSystem
            .GetLetterMarks(id)
            .ReadToEnumerable<GetLetterMarksOutputDto>().ToList();
        return Ok(res);
    }

    /// <summary>
    /// Получить письма по метке
    /// </summary>
    [HttpGet("letters/by-mark/{code:int}")]
    [ProducesResponseType(typeof(IEnumerable<GetLetterOutputDto>), 200)]
    public IActionResult GetLettersByMark(int code, int channel = 0)
    {
        // The route code is passed as the mark code; channel defaults to 0.
        var res = _correspondenceSystem
            .GetLettersByMark(code, channel)
            .ReadToEnumerable<GetLetterOutputDto>().ToList();
        return Ok(res);
    }

    /// <summary>
    /// Поиск писем по заданному шаблону
    /// </summary>
    [HttpGet("letters/search")]
    [ProducesResponseType(typeof(IEnumerable<GetLetterOutputDto>), 200)]
    public IActionResult FindLetters(string pattern, FindLettersModes mode, int channel = 0)
    {
        // pattern and mode come from the query, and pattern reaches the contract unchanged.
        var res = _correspondenceSystem
            .FindLetters(pattern, (int)mode, channel)
            .ReadToEnumerable<GetLetterOutputDto>().ToList();
        return Ok(res);
    }

    /// <summary>
    /// Получить письма по объекту
    /// </summary>
    [HttpGet("letters/by-object/{objectId:int}")]
    [ProducesResponseType(typeof(IEnumerable<GetLetterByObjectOutputDto>), 200)]
    public IActionResult GetLettersByObject(int objectId, LetterEntityTypes entityType, LettersFindByObjectModes mode, int channel = 0)
    {
        // The argument order differs from the action signature: entity type comes first, then
        // object id, channel and mode. Reordering these silently swaps ints of the same type.
        var res = _correspondenceSystem
            .GetLettersByObject((int)entityType, objectId, channel, (int)mode)
            .ReadToEnumerable<GetLetterByObjectOutputDto>().ToList();
        return Ok(res);
    }

    /// <summary>
    /// Присоединить письмо к бизнес-процессу
    /// </summary>
    [HttpPost("letters/attach-to-business-process")]
    [ProducesResponseType(typeof(int), 200)]
    public IActionResult AttachLetterToProcess(AttachLetterToProcessInputDto dto)
    {
        // The contract's return value is cast to int before it is sent as the body.
        int result = (int)_correspondenceSystem.AttachLetterToProcess(dto.RouteId, dto.AuthorRoleId, dto.MessageSubject, dto.MessageBody);
        return Ok(result);
    }

    /// <summary>
    /// Получить список писем, присоединённых к бизнес-процессу
    /// </summary>
    [HttpGet("business-processes/{routeId:int}/letters")]
    [ProducesResponseType(typeof(IEnumerable<GetCorrespondenceListOutputDto>), 200)]
    public IActionResult GetCorrespondenceList(int routeId)
    {
        // routeId identifies the business process whose attached letters are listed, as in
        // AttachLetterToProcess's RouteId.
        var res = _correspondenceSystem.GetCorrespondenceList(routeId)
            .ReadToEnumerable<GetCorrespondenceListOutputDto>().ToList();
        return Ok(res);
    }

    /// <summary>
    /// Получить список получателей письма
    /// </summary>
    [HttpGet("letters/{id:int}/recipients/by-filter")]
    [ProducesResponseType(typeof(IEnumerable<GetLetterRecipientsOutputDto>), 200)]
    public IActionResult GetLetterRecipients(int id, RecipientDeletionFilters mode)
    {
        // mode is the recipient deletion filter, sent as its int value, like the one in the group
        // by-filter route.
        var res = _correspondenceSystem
            .GetLetterRecipients(id, (int)mode)
            .ReadToEnumerable<GetLetterRecipientsOutputDto>().ToList();
        return Ok(res);
    }

    /// <summary>
    /// Добавить получателя письма
    /// </summary>
    [ProducesResponseType(200)]
    [HttpPost("letters/{id:int}/recipients")]
    public IActionResult AddLetterRecipient(int id, AddLetterRecipientInputDto dto)
    {
        // Role id and user id come from the body rather than the route, unlike AddRecipient.
        _correspondenceSystem.AddLetterRecipient(id, dto.RoleId, dto.UserId);
        return Ok();
    }

    /// <summary>
    /// Удалить получателя письма
    /// </summary>
    [HttpDelete("letters/{id:int}/recipients")]
    public IActionResult DelLetterRecipient(int id, DelLetterRecipientInputDto dto)
    {
        // This DELETE reads role and user from a request body, so clients must send one with the
        // DELETE.
        _correspondenceSystem.DelLetterRecipient(id, dto.RoleId, dto.UserId);
        return Ok();
    }

    /// <summary>
    /// Поставить отметку о прочтении письма
    /// </summary>
    [HttpPut("letters/{id:int}/read")]
    public IActionResult SetLetterRead(int id, SetLetterReadInputDto dto)
    {
        // IsRead true is sent as 1 and false as 0, for the recipient role given in the body.
        _correspondenceSystem.SetLetterRead(id, dto.RoleId, dto.IsRead ? 1 : 0);
        return Ok();
    }
}
