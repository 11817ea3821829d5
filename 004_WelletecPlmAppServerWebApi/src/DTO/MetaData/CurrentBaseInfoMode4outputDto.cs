/*
 * Carries one row of an id, a short and a full name and an int admin column; the Mode5 row repeats
 * these four columns.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.MetaData;

public class CurrentBaseInfoMode4outputDto
{
    [Column("_ID")]
    public int Id { get; set; }

    [Column("_NAME")]
    public string? Name { get; set; }

    [Column("_FULLNAME")]
    public string? Fullname { get; set; }

    [Column("_IS_ADMIN")]
    public int IsAdmin { get; set; }
}
