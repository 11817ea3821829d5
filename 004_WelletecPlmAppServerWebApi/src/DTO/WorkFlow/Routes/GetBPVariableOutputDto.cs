using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Routes;

/// <summary>
/// AllowChangeValueFromChild matches the flag in CreateRouteVariableInputDto, but here it is read
/// from the _READONLY column.
/// </summary>
public sealed class GetBPVariableOutputDto
{
    [Column("_NAME")]
    public string Name { get; set; }

    [Column("_VALUE")]
    public string Value { get; set; }

    /// <summary>
    /// This property =&gt; _READONLY &amp;&amp; _IS_CHILD. Reversed due to the NOT READONLY = true in GraphQL schema.
    /// </summary>
    [Column("_READONLY")]
    public bool AllowChangeValueFromChild { get; set; }
}
