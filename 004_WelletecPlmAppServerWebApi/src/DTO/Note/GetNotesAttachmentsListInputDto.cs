/*
 * Input carrying an array of note ids for an attachment list lookup.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.Note;

public class GetNotesAttachmentsListInputDto
{
    public int[] NoteIds { get; set; }
}
