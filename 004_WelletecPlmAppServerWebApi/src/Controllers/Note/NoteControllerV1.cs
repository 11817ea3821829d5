using Welletec.Plm.AppServer.WebApi.DTO.Note;
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.WebApi.Extensions;
using Microsoft.AspNetCore.Mvc;
using Asp.Versioning;

namespace Welletec.Plm.AppServer.WebApi.Controllers.Note;

/// <summary>
/// Класс операций облегченного сервиса для работы с замечаниями с версионированием API
/// </summary>
[Tags("Note")]
[Route("api/Note")]
[ApiVersion("1.0")]
public class NoteControllerV1: ApiController
{
	/// <summary>
	/// Protected so V2 and V3 reuse this contract instance without holding their own.
	/// </summary>
	protected readonly INoteContract _noteSystem;
	public NoteControllerV1(INoteContract noteSystem)
	{
		_noteSystem = noteSystem;
	}
	/// <summary>
	/// Создание нового замечания
	/// </summary>
	/// <param name="args">
	/// ObjectCode - код(тип) объекта, для которого создается замечание),
	/// ObjectId - идентификатор объекта, для которого создается замечание),
	/// ParentNoteId - родительское замечание (0, если верхнего уровня),
	/// Attachments - список файлов прицикрепленных к замечанию строкой в формате «Имя вложения1.Расширение вложения1;Имя вложения2.Расширение вложения2»
	/// Text - текст замечания
	/// </param>
	/// <returns>Идентификатор созданного замечания</returns>
	[HttpPost("create-note")]
	public int CreateNote(CreateNoteInputDto args)
	{
		// Attachments is forwarded as one string. The controller neither splits it nor checks the
		// name.extension list format.
		return _noteSystem.CreateNote(args.ObjectCode, args.ObjectId, args.ParentNoteId, args.Attachments, args.Text);
	}

	/// <summary>
	/// Создание нового замечания. При необходимости, можно явно указать родительское замечание.
	/// </summary>
	/// <param name="args">
	/// ObjectCode - код(тип) объекта, для которого создается замечание),
	/// ObjectId - идентификатор объекта, для которого создается замечание),
	/// ParentNoteId - родительское замечание (0, если верхнего уровня),
	/// Attachments - список файлов прицикрепленных к замечанию строкой в формате «Имя вложения1.Расширение вложения1;Имя вложения2.Расширение вложения2»
	/// Text - текст замечания
	/// NotifySubscribers - флаг отправления уведомлений
	/// Subscribers - список подписчиков замечания
	/// </param>
	/// <returns>Идентификатор созданного замечания</returns>
	[HttpPost("create-note-ext")]
	public int CreateNoteExt(CreateNoteExtDto args)
	{
		// Extends CreateNote with NotifySubscribers and Subscribers, both forwarded unchanged.
		// Handling of an empty or null subscriber list is left to the contract.
		return _noteSystem.CreateNoteExt(args.ObjectCode, args.ObjectId, args.ParentNoteId, args.Attachments, args.Text, args.NotifySubscribers, args.Subscribers);
	}

	/// <summary>
	/// Получение списка замечаний для объекта. 
	/// Возвращается вся информация о замечании, кроме прикрепленных файлов.
	/// </summary>
	/// <param name="objectCode">код(тип) объекта, для которого запрашивается список замечаний</param>
	/// <param name="objectId">идентификаторы объекта, для которого запрашивается список замечаний</param>
	/// <returns>Список замечаний</returns>
	[HttpGet("get-notes")]
	public IEnumerable<GetNotesOutputDto> GetNotes(int objectCode, int objectId)
	{
		// Rows are returned as read, without ToList. Attachment data comes from the V3 attachment
		// endpoints.
		return _noteSystem.GetNotes(objectCode, objectId).ReadToEnumerable<GetNotesOutputDto>();
	}

	/// <summary>
	/// Обновление заголовка и вложений замечания
	/// </summary>
	/// <param name="args"> параметры методв
	/// Text - новый текст замечания
	/// NoteId - идентификатор замечания
	/// Attachments - список файлов прицикрепленных к замечанию строкой в формате «Имя вложения1.Расширение вложения1;Имя вложения2.Расширение вложения2»
	/// </param>
	[HttpPost("update-note")]
	public IActionResult UpdateNote(UpdateNoteInputDto args)
	{
		// The contract takes NoteId, Text, Attachments in that order, which differs from the order
		// in the summary.
		_noteSystem.UpdateNote(args.NoteId, args.Text, args.Attachments);
		return Ok();
	}

	/// <summary>
	/// Удаление замечания
	/// </summary>
	/// <param name="args"> параметры методв
	/// NoteId - идентификатор замечания
	/// </param>
	[HttpDelete("delete-note")]
	public IActionResult DeleteNote(DeleteNoteInputDto args)
	{
		// The note id comes from the bound DTO, not from a route segment, even though the verb is
		// DELETE.
		_noteSystem.DeleteNote(args.NoteId);
		return Ok();
	}

	/// <summary>
	/// Закрытие замечания
	/// </summary>
	/// <param name="args"> параметры методв
	/// NoteId - идентификатор замечания
	/// </param>
	[HttpPost("close-note")]
	public IActionResult CloseNote(CloseNoteInputDto args)
	{
		// Closing uses its own contract call and is not routed through UpdateNoteState.
		_noteSystem.CloseNote(args.NoteId);
		return Ok();
	}

	/// <summary>
	/// Обновление состояния замечания
	/// </summary>
	/// <param name="args"> параметры методв
	/// NoteId - идентификатор замечания
	/// State - новое состояние замечания
	/// </param>
	[HttpPost("update-note-state")]
	public IActionResult UpdateNoteState(UpdateNoteStateInputDto args)
	{
		// State is forwarded without any check in the controller.
		_noteSystem.UpdateNoteState(args.NoteId, args.State);
		return Ok();
	}

	/// <summary>
	/// Установка/обновление настройки уведомлений подписчиков об изменениях в замечании.
	/// </summary>
	/// <param name="args"> параметры методв
	/// NotifySubscribers - флаг отправления уведомлений
	/// NoteId - идентификатор замечания
	/// </param>
	[HttpPost("set-note-notify-setting")]
	public IActionResult SetNoteNotifySetting(SetNoteNotifySettingInputDto args)
	{
		_noteSystem.SetNoteNotifySetting(args.NoteId, args.NotifySubscribers);
		return Ok();
	}

	/// <summary>
	/// Добавление подписчика замечания.
	/// </summary>
	/// <param name="args"> параметры методв
	/// NoteId - идентификатор замечания
	/// UserId - пользователь-подписчик на замечание
	/// </param>
	[HttpPost("add-note-subscriber")]
	public IActionResult AddNoteSubscriber(AddNoteSubscriberInputDto args)
	{
		// Adding a subscriber who is already subscribed is not guarded here. Duplicates are left
		// to the contract.
		_noteSystem.AddNoteSubscriber(args.NoteId, args.UserId);
		return Ok();
	}

	/// <summary>
	/// Удаление подписчика замечания.
	/// </summary>
	/// <param name="args"> параметры методв
	/// NoteId - идентификатор замечания
	/// UserId - пользователь-подписчик на замечание
	/// </param>
	[HttpDelete("delete-note-subscriber")]
	public IActionResult DeleteNoteSubscriber(DeleteNoteSubscriberInputDto args)
	{
		// Like DeleteNote, the ids come from the bound DTO rather than the route.
		_noteSystem.DeleteNoteSubscriber(args.NoteId, args.UserId);
		return Ok();
	}

	/// <summary>
	/// Получение списка подписчиков замечания.
	/// </summary>
	/// <param name="noteId"> Идентификатор замечания</param>
	/// <returns>Список подписчиков замечания</returns>
	[HttpGet("get-note-subscribers")]
	public IEnumerable<GetNoteSubscribersOutputDto> GetNoteSubscribers(int noteId)
	{
		return _noteSystem.GetNoteSubscribers(noteId).ReadToEnumerable<GetNoteSubscribersOutputDto>();
	}

	/// <summary>
	/// Сохраняет изображение в формате BLOB для замечания
	/// </summary>
	/// <param name="args"> параметры методв
	/// NoteId - идентификатор замечания
	/// AlternativeViewId - комментарий (не дублируется заголовок замечания):
	/// 0 - обычный комментарий,
	/// 1 - Решение,
	/// 2 - Обоснование,
	/// 3 - Изменения
	/// Image - завершенный JPEG row-architecture образ
	/// </param>
	[HttpPost("set-note-image")]
	public IActionResult SetNoteImage(SetNoteImageInputDto args)
	{
		// AlternativeViewId and Image are forwarded unchecked, so values outside 0 to 3 reach the
		// contract as sent.
		_noteSystem.SetNoteImage(args.NoteId, args.AlternativeViewId, args.Image);
		return Ok();
	}
}
