using System.Linq.Expressions;

namespace Welletec.Plm.AppServer.WebApi.QueryFilters.Contexts;

/// <summary>
/// Where the visitor stands while building: the expression of the current value, the type whose
/// filter configuration applies, and the name of the property the value came from.
/// </summary>
public sealed record BuildContext(Expression CurrentExpression, Type? TypeFromConfiguration)
{
    public string? PropertyName { get; init; }
}
