/*
 * One letter in an outgoing list: letter and parent ids, send time, author role and identity,
 * subject and body, route id, and a set of bool flags.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.Correspondence
{
    public class GetOutcomingLetterListOutputDto
    {
        [Column("_ID_LETTER")]
        public int LetterId { get; set; }

        /// <summary>
        /// ColumnNullable marks just the four nullable properties, ParentId, DateTimeSend,
        /// AuthorRoleId and RouteId, while every other property uses Column.
        /// </summary>
        [ColumnNullable("_ID_PARENT")]
        public int? ParentId { get; set; }

        [ColumnNullable("_DATE_SEND")]
        public DateTime? DateTimeSend { get; set; }

        [Column("_ISDELETED")]
        public bool IsDeleted { get; set; }

        /// <summary>
        /// AuthorRoleId may be null, while AuthorRoleName is a plain string and AuthorId a non-null
        /// int.
        /// </summary>
        [ColumnNullable("_AUTHOR_ROLE_ID")]
        public int? AuthorRoleId { get; set; }

        [Column("_AUTHOR_ROLE")]
        public string AuthorRoleName { get; set; }

        [Column("_AUTHOR_ID")]
        public int AuthorId { get; set; }

        [Column("_AUTHOR_USER")]
        public string AuthorLogin { get; set; }

        [Column("_AUTHOR_FULLNAME")]
        public string AuthorFullName { get; set; }

        [Column("_MSG_SUBJECT")]
        public string Subject { get; set; }

        [Column("_MSG_BODY")]
        public string Body { get; set; }

        [ColumnNullable("_ID_ROUTE")]
        public int? RouteId { get; set; }

        /// <summary>
        /// From here to the end, every property is a bool bound to one flag column, from _CREATOR
        /// through _HAS_MARKS.
        /// </summary>
        [Column("_CREATOR")]
        public bool IsCreator { get; set; }

        [Column("_AUDITOR")]
        public bool IsAuditor { get; set; }

        [Column("_ISDRAFT")]
        public bool IsDraft { get; set; }

        [Column("_ISROOT")]
        public bool IsRoot { get; set; }

        [Column("_ATTACHMENTS")]
        public bool HasAttachments { get; set; }

        [Column("_HAS_MARKS")]
        public bool HasMarks { get; set; }
    }
}
