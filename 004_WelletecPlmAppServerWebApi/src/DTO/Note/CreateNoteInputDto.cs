namespace Welletec.Plm.AppServer.WebApi.DTO.Note
{
    /// <summary>
    /// Входные параметры для CreateNote в NoteController
    /// </summary>
    public class CreateNoteInputDto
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
    }
}
