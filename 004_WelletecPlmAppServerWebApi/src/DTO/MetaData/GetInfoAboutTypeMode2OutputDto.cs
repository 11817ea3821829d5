/*
 * Carries one row of a name and an int _VERSIONING column.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.MetaData;

public class GetInfoAboutTypeMode2OutputDto
{
    [Column("_NAME")]
    public string? Name { get; set; }

    [Column("_VERSIONING")]
    public int Versioning { get; set; }
}
