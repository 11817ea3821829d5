namespace Welletec.Plm.AppServer.WebApi.DTO.Note
{
    /// <summary>
    /// Входные параметры для DeleteNote в NoteController
    /// </summary>
    public class DeleteNoteInputDto
    {
        /// <summary>
        /// <para>ID удаляемого замечания</para>
        /// </summary>
        public int NoteId { get; set; }
    }
}
