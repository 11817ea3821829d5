using Welletec.Plm.Common.Mapping;
using System;

namespace Welletec.Plm.AppServer.WebApi.DTO.Note
{
    /// <summary>
    /// One note row. IdParent links replies into a thread. State is 0 for open, 1 for closed and 2
    /// for in work; IdUserWorked and the WorkedUser names apply to state 2. The date fields
    /// DateDeleted, DateChanged, DateDecision and DateClosed are non-nullable DateTime, so a note
    /// that was never deleted or closed still gets a DateTime value. NotifySubscribers and
    /// IsReplacement are int flags, while CreateNoteExtDto sends NotifySubscribers as a bool. Image
    /// holds raw bytes read from _IMAGE.
    /// </summary>
    public class GetNotesOutputDto
    {
        /// <summary>
        /// id замечания
        /// </summary>
        [Column("_ID_NOTE")]
        public int IdNote { get; set; }

        /// <summary>
        /// id родителя
        /// </summary>
        [Column("_ID_PARENT")]
        public int IdParent { get; set; }

        /// <summary>
        /// id пользователя
        /// </summary>
        [Column("_ID_USER")]
        public int IdUser { get; set; }

        /// <summary>
        /// дата создания замечания
        /// </summary>
        [Column("_DATE_CREATE")]
        public DateTime DateCreate { get; set; }

        /// <summary>
        /// текст замечания
        /// </summary>
        [Column("_TEXT")]
        public string Text { get; set; }

        /// <summary>
        /// дата удаления
        /// </summary>
        [Column("_DATE_DELETED")]
        public DateTime DateDeleted { get; set; }

        /// <summary>
        /// дата обновления
        /// </summary>
        [Column("_DATE_CHANGED")]
        public DateTime DateChanged { get; set; }

        /// <summary>
        /// дата решения
        /// </summary>
        [Column("_DATE_DECISION")]
        public DateTime DateDecision { get; set; }

        /// <summary>
        /// вложения
        /// </summary>
        [Column("_ATTACHMENTS")]
        public string Attachments { get; set; }

        /// <summary>
        /// имя для входа в систему
        /// </summary>
        [Column("_AUTHOR_NAME")]
        public string AuthorName { get; set; }

        /// <summary>
        /// полное имя пользователя
        /// </summary>
        [Column("_AUTHOR_FULLNAME")]
        public string AuthorFullName { get; set; }

        /// <summary>
        /// дата закрытия
        /// </summary>
        [Column("_DATE_CLOSED")]
        public DateTime DateClosed { get; set; }

        /// <summary>
        /// изображение
        /// </summary>
        [Column("_IMAGE")]
        public byte[] Image { get; set; }

        /// <summary>
        /// id варианта
        /// </summary>
        [Column("_ALTVIEW_ID")]
        public int AltViewId { get; set; }

        /// <summary>
        /// номер варианта
        /// </summary>
        [Column("_ALTVIEW_NUMBER")]
        public string AltViewNumber { get; set; }

        /// <summary>
        /// Признак состояния замечания
        ///<remarks>
        /// 0 - Открыто (красный флаг);
        /// 1 - Закрыто (зеленый флаг);
        /// 2 - В работе (синий флаг)
        ///</remarks>
        ///</summary>
        [Column("_STATE")]
        public int State { get; set; }

        /// <summary>
        /// Исполнитель в работе (для - 2 - “В работе (синий флаг)”)
        /// </summary>
        [Column("_ID_USER_WORKED")]
        public int IdUserWorked { get; set; }

        /// <summary>
        /// имя для входа в систему исполнителя в работе
        /// </summary>
        [Column("_WORKED_USER_NAME")]
        public string WorkedUserName { get; set; }

        /// <summary>
        /// полное имя пользователя исполнителя в работе
        /// </summary>
        [Column("_WORKED_USER_FULLNAME")]
        public string WorkedUserFullName { get; set; }

        /// <summary>
        /// Оповещать подписчиков о событиях по ветви
        /// </summary>
        [Column("_NOTIFY_SUBSCRIBERS")]
        public int NotifySubscribers { get; set; }

        /// <summary>
        /// Замещающее замечание
        /// </summary>
        [Column("_IS_REPLACEMENT")]
        public int IsReplacement { get; set; }
        /// <summary>
        /// _GUID
        /// </summary>
        [Column("_GUID")]
        public string Guid { get; set; }

    }
}
