/*
 * Pairs a route's lock variant with the login of the user holding the lock, each tagged with its
 * column name.
 */
using Welletec.Plm.AppServer.WebApi.Enums.Workflow;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Routes;

public sealed class GetBPIsLockedOutputDto
{
    /// <remarks>Бывший параметр _LOCKED</remarks>
    [Column("_LOCKED")]
    public RouteLockedVariants RouteLockedVariant { get; set; }
    
    [Column("_LOCKED_NAME")]
    public string UserLoginWhoLocked { get; set; }
}
