/*
 * Turns a QueryFilter into a predicate expression over T, which can be passed to
 * IQueryable<T>.Where.
 */
using System;
using System.Linq.Expressions;
using Welletec.Plm.AppServer.WebApi.QueryFilters.Filters;

namespace Welletec.Plm.AppServer.WebApi.QueryFilters.Abstractions
{
    public interface IFilterExpressionBuilder
    {
        Expression<Func<T, bool>> BuildExpression<T>(QueryFilter filter);
    }
}
