using Welletec.Plm.AppServer.WebApi.DTO.Note;

using Asp.Versioning;
using Microsoft.AspNetCore.Mvc; 

using Welletec.Plm.AppServer.WebApi.Extensions;

namespace Welletec.Plm.AppServer.WebApi.Controllers.ServiceContracts;

/// <summary>
/// Thin HTTP layer over INoteContract: every action forwards its arguments unchanged and adds no
/// validation, so rules about note ids, states and subscribers live in the contract implementation.
/// </summary>
[Route("api/[controller]")]
[ApiController]
[ApiVersion("1.0")]
public class NoteController : ApiController
{
    private readonly Welletec.Plm.AppServer.Contracts.INoteContract _noteSystem;

    public NoteController(Welletec.Plm.AppServer.Contracts.INoteContract noteSystem)
    {
        _noteSystem = noteSystem;
    }

    /// <summary>
    /// Создать заметку
    /// </summary>
    /// <param name="args"></param>
    /// <returns></returns>
    [HttpPost("create-note")]
    public int CreateNote([FromBody] CreateNoteInputDto args)
    {
        // The returned int is passed straight to the client as the response body; the contract
        // decides what it identifies.
        return _noteSystem.CreateNote(args.ObjectCode, args.ObjectId, args.ParentNoteId, args.Attachments, args.Text);
    } 

    /// <summary>
    /// Создать заметку (расширенный аналог CreateNote)
    /// </summary>
    /// <param name="args"></param>
    /// <returns></returns>
    [HttpPost("create-note-ext")]
    public int CreateNoteExt([FromBody] CreateNoteExtDto args)
    {
        // Same as CreateNote but also carries the notify flag and an explicit subscriber list,
        // which go to the contract exactly as received.
        return _noteSystem.CreateNoteExt(args.ObjectCode, args.ObjectId, args.ParentNoteId, args.Attachments, args.Text, args.NotifySubscribers, args.Subscribers);
    }

    
    /// <summary>
    /// Получить все заметки привязанные к объекту
    /// </summary>
    /// <param name="objectCode"></param>
    /// <param name="objectId"></param>
    /// <returns></returns>
    [HttpGet("get-notes")]
    public IEnumerable<GetNotesOutputDto> GetNotes(int objectCode, int objectId)
    {
        // ReadToEnumerable maps the contract's result rows onto the DTO, so column names in the
        // result must keep matching the DTO's properties.
        return _noteSystem.GetNotes(objectCode, objectId).ReadToEnumerable<GetNotesOutputDto>();
    }

    /// <summary>
    /// Обновить заметку
    /// </summary>
    /// <param name="args"></param>
    /// <returns></returns>
    [HttpPost("update-note")]
    public IActionResult UpdateNote([FromBody] UpdateNoteInputDto args)
    {
        // Ok is returned only when the contract call completes; an exception thrown here is not
        // caught in this action.
        _noteSystem.UpdateNote(args.NoteId, args.Text, args.Attachments);
        return Ok();
    } 

    /// <summary>
    /// Удалить заметку
    /// </summary>
    /// <param name="args"></param>
    /// <returns></returns>
    [HttpDelete("delete-note")]
    public IActionResult DeleteNote([FromBody] DeleteNoteInputDto args)
    {
        // The note id comes from the request body even though this is a DELETE, so clients must
        // send a JSON body rather than a query parameter.
        _noteSystem.DeleteNote(args.NoteId);
        return Ok();
    } 
     
    /// <summary>
    /// Завершить заметку
    /// </summary>
    /// <param name="args"></param>
    /// <returns></returns>
    [HttpPost("close-note")]
    public IActionResult CloseNote([FromBody] CloseNoteInputDto args)
    {
        _noteSystem.CloseNote(args.NoteId);
        return Ok();
    }
    
    /// <summary>
    /// Обновлять состояние заметки
    /// </summary>
    /// <param name="args"></param>
    /// <returns></returns>
    [HttpPost("update-note-state")]
    public IActionResult UpdateNoteState([FromBody] UpdateNoteStateInputDto args)
    {
        // The state value is not checked here; which states are allowed is left to the contract.
        _noteSystem.UpdateNoteState(args.NoteId, args.State);
        return Ok();
    }
    /// <summary>
    /// Установить настрйоку уведомления при обновлении заметки
    /// </summary>
    /// <param name="args"></param>
    /// <returns></returns>
    [HttpPost("set-note-notify-setting")]
    public IActionResult SetNoteNotifySetting([FromBody] SetNoteNotifySettingInputDto args)
    {
        _noteSystem.SetNoteNotifySetting(args.NoteId, args.NotifySubscribers);
        return Ok();
    }

    /// <summary>
    /// Назначить подписчика заметки
    /// </summary>
    /// <param name="args"></param>
    /// <returns></returns>
    [HttpPost("add-note-subscriber")]
    public IActionResult AddNoteSubscriber([FromBody] AddNoteSubscriberInputDto args)
    {
        _noteSystem.AddNoteSubscriber(args.NoteId, args.UserId);
        return Ok();
    }
    
    /// <summary>
    /// Удалить подписчика заметки
    /// </summary>
    /// <param name="args"></param>
    /// <returns></returns>
    [HttpDelete("delete-note-subscriber")]
    public IActionResult DeleteNoteSubscriber([FromBody] DeleteNoteSubscriberInputDto args)
    {
        // Like DeleteNote, this DELETE reads both ids from the request body.
        _noteSystem.DeleteNoteSubscriber(args.NoteId, args.UserId);
        return Ok();
    }
    
    /// <summary>
    /// Получить подписчиков заметки
    /// </summary>
    /// <param name="noteId"></param>
    /// <returns></returns>
    [HttpGet("get-note-subscribers")]
    public IEnumerable<GetNoteSubscribersOutputDto> GetNoteSubscribers(int noteId)
    {
        return _noteSystem.GetNoteSubscribers(noteId).ReadToEnumerable<GetNoteSubscribersOutputDto>();
    }
    
    /// <summary>
    /// Записать/редактировать изображение в альтернативное представление заметки
    /// </summary>
    /// <param name="args"></param>
    /// <returns></returns>
    [HttpPost("set-note-image")]
    public IActionResult SetNoteImage([FromBody] SetNoteImageInputDto args)
    {
        // The image is forwarded as received, together with the alternative view it belongs to.
        _noteSystem.SetNoteImage(args.NoteId, args.AlternativeViewId, args.Image);
        return Ok();
    }
}
