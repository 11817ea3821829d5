/*
 * Holds a note id and its new state as an int.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.Note;

public class UpdateNoteStateInputDto
{
    public int NoteId { get; set; }
    public int State { get; set; }
}
