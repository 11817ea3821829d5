namespace Welletec.Plm.AppServer.WebApi.DTO.Note
{
    /// <summary>
    /// Входные параметры для CloseNote в Notecontroller
    /// </summary>
    public class CloseNoteInputDto
    {
        /// <summary>
        /// <para>ID закрываемого замечания</para>
        /// </summary>
        public int NoteId { get; set; }
    }
}
