/*
 * Carries one subscriber row for a note: the user id, name, full name and mail, a guid held as a
 * string, and the id from _ADDED_USER_ID.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.Note;

public class GetNoteSubscribersOutputDto
{
    [Column("_ID_USER")]
    public int IdUser { get; set; }

    [Column("_NAME")]
    public string? Name { get; set; }

    [Column("_FULLNAME")]
    public string? FullName { get; set; }

    [Column("_ADDED_USER_ID")]
    public int AddedUserId { get; set; }

    [Column("_MAIL")]
    public string? Mail { get; set; }

    [Column("_GUID")]
    public string? Guid { get; set; }
}
