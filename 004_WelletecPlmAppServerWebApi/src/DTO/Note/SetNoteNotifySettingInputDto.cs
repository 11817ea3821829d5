/*
 * Holds a note id and a bool that chooses whether subscribers are notified.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.Note;

public class SetNoteNotifySettingInputDto
{
    public int NoteId { get; set; }

    public bool NotifySubscribers { get; set; }
}
