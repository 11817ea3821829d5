/*
 * Carries one row pairing user columns (id, name, full name, mail) with group columns (id, name,
 * full name) and an int _IS_ADMIN, each property tagged by a Column attribute.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.MetaData;

public class CurrentBaseInfoMode51outputDto
{
    [Column("_ID_USER")]
    public int IdUser { get; set; }

    [Column("_USERNAME")]
    public string? UserName { get; set; }

    [Column("_FULLUSERNAME")]
    public string? FullUserName { get; set; }

    [Column("_MAIL")]
    public string? Mail { get; set; }

    [Column("_ID_GROUP")]
    public int IdGroup { get; set; }

    [Column("_GROUPNAME")]
    public string? GroupName { get; set; }

    [Column("_FULLGROUPNAME")]
    public string? FullGroupName { get; set; }

    [Column("_IS_ADMIN")]
    public int IsAdmin { get; set; }
}
