/*
 * Describes one named variable of an automatic operation; Name must not be blank, Value starts as
 * an empty string, and IsReadonly starts as true.
 */
using System.ComponentModel.DataAnnotations;
using Welletec.Plm.AppServer.WebApi.Enums.Workflow;

using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.RouteItems;

public sealed class AutoOperationVariable
{
    [Required(AllowEmptyStrings = false)]
    public string Name { get; set; }
    
    public AutoOperationVariablesTypes Type { get; set; }
    
    public string Value { get; set; } = string.Empty;

    public bool IsReadonly { get; set; } = true;
}
