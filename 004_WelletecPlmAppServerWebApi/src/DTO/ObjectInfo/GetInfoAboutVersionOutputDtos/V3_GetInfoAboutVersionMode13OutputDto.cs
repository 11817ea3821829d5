/*
 * V3 mode 13 row with the mode 13 name and date columns, plus a user id read from _ID_USER.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo.GetInfoAboutVersionOutputDtos;

public class V3_GetInfoAboutVersionMode13OutputDto
{
    [Column("_ID_USER")]
    public int Id { get; set; }

    [Column("_NAME")]
    public string? Name { get; set; }

    [Column("_FULLNAME")]
    public string? FullName { get; set; }

    [Column("_DATEMODIFITY")]
    public DateTime DateModifity { get; set; }

    [Column("_DATEOFCREATE")]
    public DateTime DateOfCreate { get; set; }
}
