namespace Welletec.Plm.AppServer.WebApi.DTO.Note
{
    /// <summary>
    /// Входные параметры для CreateNote в NoteController
    /// </summary>
    public class CreateNoteExtDto
    {
        /// <summary>
        /// <para>ID кода объекта</para>
        /// </summary>
        public int ObjectCode { get; set; }

        /// <summary>
        /// <para>ID объекта</para>
        /// <para>Может быть:</para>
        /// <para>- объект из _SE_VERSION;</para>
        /// <para>- объект из _SE_PROCESS;</para>
        /// <para>- объект из _SE_ENTITY;</para>
        /// </summary>
        public int ObjectId { get; set; }
        
        /// <summary>
        /// <para>Ссылка на ветку обсуждения</para>
        /// </summary>
        public int ParentNoteId { get; set; }

        /// <summary>
        /// <para>Вложения</para>
        /// </summary>
        public string Attachments { get; set; }

        /// <summary>
        /// <para>Текст замечания</para>
        /// </summary>
        public string Text { get; set; }

        /// <summary>
        /// Уведомлять участников
        /// </summary>
        public bool NotifySubscribers { get; set; }

        /// <summary>
        /// Участники
        /// </summary>
        public int[] Subscribers { get; set; }
        }
}
