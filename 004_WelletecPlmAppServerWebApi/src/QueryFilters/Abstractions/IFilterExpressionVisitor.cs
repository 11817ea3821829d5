/*
 * Visitor over the filter tree, with one Visit overload per node kind: the And, Or and Not
 * combinators, property filters, typed value filters, the empty filter, a raw QueryFilter and
 * collection filters. TOut is covariant and TContext contravariant, so a visitor returning a
 * derived result or taking a base context also fits a wider interface.
 */
using Welletec.Plm.AppServer.WebApi.QueryFilters.Filters;

namespace Welletec.Plm.AppServer.WebApi.QueryFilters.Abstractions
{
    public interface IFilterExpressionVisitor<out TOut, in TContext>
    {
        #region And

        public TOut Visit(AndExpression filter, TContext context);

        #endregion

        #region Or

        public TOut Visit(OrExpression filter, TContext context);

        #endregion

        #region Not

        public TOut Visit(NotExpression filter, TContext context);

        #endregion

        #region Property

        public TOut Visit(PropertyFilter filter, TContext context);

        #endregion

        #region Specific filter types

        public TOut Visit(IntFilter filter, TContext context);

        public TOut Visit(StringFilter filter, TContext context);

        public TOut Visit(EnumFilter filter, TContext context);

        public TOut Visit(DateTimeFilter filter, TContext context);

        public TOut Visit(DateOnlyFilter filter, TContext context);

        public TOut Visit(BoolFilter filter, TContext context);

        public TOut Visit(DoubleFilter filter, TContext context);

        public TOut Visit(EmptyFilter filter, TContext context);

        #endregion

        #region Raw QueryFilter

        /// <summary>
        /// C# picks an overload by the static type, so a filter held in a QueryFilter variable
        /// comes here rather than to a typed overload.
        /// </summary>
        public TOut Visit(QueryFilter filter, TContext context);

        #endregion Raw QueryFilter

        public TOut Visit(CollectionFilter filter, TContext context);
    }
}
