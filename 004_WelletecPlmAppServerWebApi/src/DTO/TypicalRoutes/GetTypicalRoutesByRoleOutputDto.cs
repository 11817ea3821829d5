/*
 * Reads the same three columns as GetTypicalRoutesByPostOutputDto, with _TBP_STATE bound to the
 * bool CanUse.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.TypicalRoutes;

//Список типовых процессов для роли/шаблона
public class GetTypicalRoutesByRoleOutputDto
{
    [Column("_TBP_ID")]
    public int Id { get; set; }

    [Column("_TBP_NAME")]
    public string Name { get; set; }

    [Column("_TBP_STATE")]
    public bool CanUse { get; set; }
}
