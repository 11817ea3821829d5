/*
 * Unit row for get-m-unit-list; IdUnit and Name are non-nullable strings, and BasicUnit is an int.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.BoReference;

public class GetMUnitListOutputDto
{
    [Column("_ID_UNIT")]
    public string IdUnit { get; set; }

    [Column("_NAME")]
    public string Name { get; set; }

    [Column("_BASICUNIT")]
    public int BasicUnit { get; set; }
}
