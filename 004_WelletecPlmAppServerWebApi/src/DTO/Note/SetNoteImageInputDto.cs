/*
 * Holds a note id, a view id and optional image bytes.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.Note;

public class SetNoteImageInputDto
{
    public int NoteId { get; set; }
    public int AlternativeViewId { get; set; }
    public byte[]? Image { get; set; }
}
