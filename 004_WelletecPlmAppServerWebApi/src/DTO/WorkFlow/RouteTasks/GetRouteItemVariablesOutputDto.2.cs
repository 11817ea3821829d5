/*
 * Holds one route item variable as a name and value pair, read from the _NAME and _VALUE columns.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.RouteTasks;

public sealed class GetRouteItemVariablesOutputDto
{
    [Column("_NAME")]
    public string Name { get; set; } = null!;
    
    [Column("_VALUE")]
    public string Value { get; set; } = null!;
}
