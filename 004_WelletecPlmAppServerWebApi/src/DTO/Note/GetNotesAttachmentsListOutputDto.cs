/*
 * One attachment row for a list covering several notes: the attachment id, its note id, file name,
 * extension, size, date and author details, each bound by a Column attribute.
 */
using System;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.Note;

public class GetNotesAttachmentsListOutputDto
{
    [Column("_ATTACHMENT_ID")]
    public int Id { get; set; }

    /// <summary>
    /// NoteId tells which requested note each row belongs to, since a single list mixes attachments
    /// from several notes.
    /// </summary>
    [Column("_NOTE_ID")]
    public int NoteId { get; set; }

    [Column("_FILE_NAME")]
    public string Name { get; set; }

    [Column("_FILE_EXTENSION")]
    public string Extension { get; set; }

    [Column("_SIZE")]
    public long Size { get; set; }

    [Column("_ATTACH_DATE")]
    public DateTime DateOfAttachment { get; set; }

    /// <summary>
    /// A nullable AuthorId can hold a missing author as null.
    /// </summary>
    [Column("_AUTHOR_ID")]
    public int? AuthorId { get; set; }

    [Column("_AUTHOR_NAME")]
    public string AuthorLogin { get; set; }

    [Column("_AUTHOR_FULLNAME")]
    public string AuthorFullName { get; set; }
}
