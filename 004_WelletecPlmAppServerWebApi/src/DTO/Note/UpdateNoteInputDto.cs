/*
 * Holds a note id with new text and attachments, both as strings.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.Note;

public class UpdateNoteInputDto
{
    public int NoteId { get; set; }
    public string? Text { get; set; }
    public string? Attachments { get; set; }
}
