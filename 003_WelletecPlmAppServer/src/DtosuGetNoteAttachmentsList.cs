/*
 * Describes one attachment of a note: its id, file name and extension, size, attach date and
 * author. All members use ColumnAttribute except the nullable _AUTHOR_ID.
 */
using Welletec.Plm.Common.Mapping;
using System;

namespace Welletec.Plm.AppServer
{
    internal class DtosuGetNoteAttachmentsList
    {
        [ColumnAttribute]
        public int _ATTACHMENT_ID { get; set; }
        [ColumnAttribute]
        public string _FILE_NAME { get; set; }
        [ColumnAttribute]
        public string _FILE_EXTENSION { get; set; }
        /// <summary>
        /// _SIZE is long, so sizes above 2,147,483,647, the int maximum, still fit.
        /// </summary>
        [ColumnAttribute]
        public long _SIZE { get; set; }
        [ColumnAttribute]
        public DateTime _ATTACH_DATE { get; set; }
        [ColumnNullableAttribute]
        public int? _AUTHOR_ID { get; set; }
        [ColumnAttribute]
        public string _AUTHOR_NAME { get; set; }
        [ColumnAttribute]
        public string _AUTHOR_FULLNAME { get; set; }
    }
}
