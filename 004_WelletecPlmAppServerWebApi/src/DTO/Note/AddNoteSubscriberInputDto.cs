namespace Welletec.Plm.AppServer.WebApi.DTO.Note
{
    /// <summary>
    /// Входные параметры для AddNoteSubscriber в NoteController
    /// </summary>
    public class AddNoteSubscriberInputDto
    {
        /// <summary>
        /// <para>ID замечания</para>
        /// </summary>
        public int NoteId { get; set; }
        /// <summary>
        /// <para>ID пользователя</para>
        /// </summary>
        public int UserId { get; set; }
    }
}
