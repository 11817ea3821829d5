/*
 * One attachment row: id, file name, extension, size, attach date and author details, each tied to
 * a column through its Column attribute.
 */
using System;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.Note;

public class GetNoteAttachmentsOutputDto
{
    [Column("_ATTACHMENT_ID")]
    public int Id { get; set; }

    [Column("_FILE_NAME")]
    public string Name { get; set; }

    [Column("_FILE_EXTENSION")]
    public string Extension { get; set; }

    /// <summary>
    /// Size is a long, so values above the int range still fit.
    /// </summary>
    [Column("_SIZE")]
    public long Size { get; set; }

    [Column("_ATTACH_DATE")]
    public DateTime DateOfAttachment { get; set; }

    /// <summary>
    /// AuthorId is nullable, so a row without an author holds null rather than 0.
    /// </summary>
    [Column("_AUTHOR_ID")]
    public int? AuthorId { get; set; }

    /// <summary>
    /// AuthorLogin is filled from _AUTHOR_NAME, not from a column named after the property.
    /// </summary>
    [Column("_AUTHOR_NAME")]
    public string AuthorLogin { get; set; }

    [Column("_AUTHOR_FULLNAME")]
    public string AuthorFullName { get; set; }
}
