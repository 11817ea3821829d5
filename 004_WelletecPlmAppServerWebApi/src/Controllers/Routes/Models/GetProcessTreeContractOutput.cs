/*
 * Row shape for one child in a process tree: child id, parent container id (nullable), element
 * type and the child's number.
 */
using Welletec.Plm.Common.Mapping;
using Welletec.Plm.AppServer.WebApi.Enums.Workflow;

namespace Welletec.Plm.AppServer.WebApi.Controllers.Routes.Models;

public sealed class GetProcessTreeContractOutput
{
    [Column("_CHILD_ID")]
    public int Id { get; set; }

    [Column("_PARENT_CONTAINER_ID")]
    public int? ParentContainerId { get; set; }
    
    [Column("_CHILD_TYPE")]
    public RouteElementTypes Type { get; set; }
    
    [Column("_CHILD_NUMB")]
    public int Number { get; set; }
}
