using Asp.Versioning;
using Microsoft.AspNetCore.Mvc;

using Welletec.Plm.AppServer.WebApi.DTO.Note;
using Welletec.Plm.AppServer.WebApi.Extensions;
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.WebApi.Utilities;

namespace Welletec.Plm.AppServer.WebApi.Controllers.Note;

/// <summary>
/// Класс операций облегченного сервиса для работы с замечаниями с версионированием API
/// </summary>
[Tags("Note")]
[ApiVersion("3.0")]
[ApiVersion("4.0")]
[ApiVersion("5.0")]
public class NoteControllerV3: NoteControllerV2
{
	/// <summary>
	/// No Route of its own, so the versioned Note route comes from V2.
	/// </summary>
	public NoteControllerV3(INoteContract noteSystem)
		: base(noteSystem)
	{ }

	/// <summary>
	/// Загрузка файла-вложения для замечания и получение идентификатора вложения
	/// </summary>
	/// <param name="id">Идентификатор замечания</param>
	/// <param name="objectParams">
	/// Body - бинарные данные файла
	/// Name - имя файла вложения с типом String - имя из Body.
	/// Extension - расширение файла вложения в виде строки тип String - расширение из Body.
	/// </param>
	/// <returns>
	/// Фактическое значение идентификатора загруженного файла. 
	/// При загрузке файла, заменяется значение параметра id на новый идентификатор загруженного файла.
	/// </returns>
	[HttpPost("{id:int}/attachments")]
	public ActionResult<int> UploadNoteAttachment(int id, [FromForm] UploadNoteAttachmentInputDto objectParams)
	{
		var handleFile = new FileHelper();
		byte[] body = handleFile.ReadFromFormFile(objectParams.Body);
		// A blank or whitespace Name or Extension falls back to the uploaded file name, each
		// independently. A file "report.tar.gz" gives name "report.tar" and extension "gz". A file
		// name with no dot gives extension "".
		string name = string.IsNullOrWhiteSpace(objectParams.Name) ? Path.GetFileNameWithoutExtension(objectParams.Body.FileName) : objectParams.Name;
		string extension = string.IsNullOrWhiteSpace(objectParams.Extension) ? Path.GetExtension(objectParams.Body.FileName).Replace(".", "") : objectParams.Extension;

		int result = _noteSystem.UploadNoteAttachment(id, body, name, extension);

		return Ok(result);
	}

	/// <summary>
	/// Удаление вложения из замечания
	/// </summary>
	/// <param name="id">Идентификатор загруженного файла</param>
	[HttpDelete("attachments/{id:int}")]
	public IActionResult DeleteNoteAttachment(int id)
	{
		// Only the attachment id is sent. Unlike the body download, it is not checked against a
		// note here.
		_noteSystem.DeleteNoteAttachment(id);
		return Ok();
	}

	/// <summary>
	/// Получение списка вложений замечания
	/// </summary>
	/// <param name="id">идентификатор замечания</param>
	/// <returns>
	/// Список вложений замечания
	/// </returns>
	[HttpGet("{id:int}/attachments")]
	public ActionResult<IEnumerable<GetNoteAttachmentsOutputDto>> GetNoteAttachments(int id)
	{
		var result = _noteSystem.GetNoteAttachmentsList(id).ReadToEnumerable<GetNoteAttachmentsOutputDto>();
		return Ok(result);
	}

	/// <summary>
	/// Получение списка вложений замечаний
	/// </summary>
	/// <param name="noteIds">Идентификаторы замечаний</param>
	/// <returns>
	/// Список вложений замечаний
	/// </returns>
	[HttpGet("attachments")]
	public ActionResult<IEnumerable<GetNotesAttachmentsListOutputDto>> GetNotesAttachmentsList([FromQuery] int[] noteIds)
	{
		// With no noteIds in the query string the array binds empty and is passed on as is.
		var result = _noteSystem.GetNotesAttachmentsList(noteIds).ReadToEnumerable<GetNotesAttachmentsListOutputDto>();
		return Ok(result);
	}

	/// <summary>
	/// Получение списка вложений замечаний
	/// </summary>
	/// <param name="objectParams">Объект с параметрами</param>
	/// <returns>
	/// Список вложений замечаний
	/// </returns>
	[HttpPost("attachments/by-ids")]
	public ActionResult<IEnumerable<GetNotesAttachmentsListOutputDto>> GetNotesAttachmentsList(GetNotesAttachmentsListInputDto objectParams)
	{
		// Same contract call as the GET form, with the ids taken from the request body.
		var result = _noteSystem.GetNotesAttachmentsList(objectParams.NoteIds).ReadToEnumerable<GetNotesAttachmentsListOutputDto>();
		return Ok(result);
	}

	/// <summary>
	/// Получение содержимого файла вложения
	/// </summary>
	/// <param name="noteId">Идентификатор замечания</param>
	/// <param name="id">Идентификатор загруженного файла</param>
	/// <returns>
	/// Содержимое файла вложения в видк FileContentResult. 
	/// </returns>
	[ProducesResponseType(typeof(FileContentResult), 200)]
	[ProducesResponseType(typeof(String), 404)]
	[HttpGet("{noteId:int}/attachments/{id:int}/body")]
	public IActionResult GetNoteAttachmentBody(int noteId, int id)
	{
		// The attachment must appear in this note's list, because the body is then fetched by
		// attachment id alone. Reading the body before this check would serve attachments of other
		// notes.
		var result = _noteSystem.GetNoteAttachmentsList(noteId)
			.ReadToEnumerable<GetNoteAttachmentsOutputDto>()
			.FirstOrDefault(a => a.Id == id);

		if (result == null)
		{
			return NotFound($"Для замечания с идентификатором \"{noteId}\" не существует вложения с идентификатором \"{id}\"");
		}

		// Name "report" with extension "pdf" gives "report.pdf". An empty extension leaves a
		// trailing dot, "report.".
		var fileName = $"{result.Name}.{result.Extension}";
		byte[] body = _noteSystem.GetNoteAttachmentBody(id);
	    // The content type is always octet-stream. Passing a file name makes the response a
	    // download carrying that name in Content-Disposition.
	    return File(body, "application/octet-stream", fileName);
	}
}
