/*
 * Describes one attachment across several notes. It has the members of DtosuGetNoteAttachmentsList
 * plus _NOTE_ID, which tells which note each row belongs to.
 */
using Welletec.Plm.Common.Mapping;
using System;

namespace Welletec.Plm.AppServer
{
    internal class DtosuGetNotesAttachmentsList
    {
        [ColumnAttribute]
        public int _ATTACHMENT_ID { get; set; }
        [ColumnAttribute]
        public int _NOTE_ID { get; set; }
        [ColumnAttribute]
        public string _FILE_NAME { get; set; }
        [ColumnAttribute]
        public string _FILE_EXTENSION { get; set; }
        [ColumnAttribute]
        public long _SIZE { get; set; }
        [ColumnAttribute]
        public DateTime _ATTACH_DATE { get; set; }
        /// <summary>
        /// _AUTHOR_ID can be null, while the author name strings beside it are not marked
        /// ColumnNullableAttribute.
        /// </summary>
        [ColumnNullableAttribute]
        public int? _AUTHOR_ID { get; set; }
        [ColumnAttribute]
        public string _AUTHOR_NAME { get; set; }
        [ColumnAttribute]
        public string _AUTHOR_FULLNAME { get; set; }
    }
}
