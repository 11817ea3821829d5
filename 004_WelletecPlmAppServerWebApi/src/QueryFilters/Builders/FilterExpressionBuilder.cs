/*
 * Turns a QueryFilter into an Expression<Func<T, bool>> by handing the filter to a visitor. Both
 * share one BuildContext.
 */
using System.Linq.Expressions;
using Welletec.Plm.AppServer.WebApi.QueryFilters.Abstractions;
using Welletec.Plm.AppServer.WebApi.QueryFilters.Contexts;
using Welletec.Plm.AppServer.WebApi.QueryFilters.Filters;

#pragma warning disable S2302
#pragma warning disable S2325

namespace Welletec.Plm.AppServer.WebApi.QueryFilters.Builders;

public class FilterExpressionBuilder : IFilterExpressionBuilder
{
    private readonly IFilterExpressionVisitor<Expression, BuildContext> _visitor;

    public FilterExpressionBuilder(IFilterExpressionVisitor<Expression, BuildContext> visitor)
    {
        // A null visitor fails at construction rather than at the first build.
        _visitor = visitor ?? throw new ArgumentNullException(nameof(visitor));
    }

    public Expression<Func<T, bool>> BuildExpression<T>(QueryFilter filter)
    {
        // The single parameter "x" is passed through BuildContext, so every member access the
        // visitor builds refers to it. Lambda binds the same instance; Expression.Lambda throws
        // ArgumentException if the visitor's body is not bool.
        var parameter = Expression.Parameter(typeof(T), "x");
        var context = new BuildContext(parameter, typeof(T));
        var body = _visitor.Visit(filter, context);
        return Expression.Lambda<Func<T, bool>>(body, parameter);
    }
}
