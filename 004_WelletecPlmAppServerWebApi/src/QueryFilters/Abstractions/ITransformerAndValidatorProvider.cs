using System;
using System.Linq.Expressions;

namespace Welletec.Plm.AppServer.WebApi.QueryFilters.Abstractions
{
    public interface ITransformerAndValidatorProvider
    {
        /// <summary>
        /// Results are untyped LambdaExpression, so a mismatch with propertyType surfaces only when
        /// the expression is built or run.
        /// </summary>
        LambdaExpression GetTransformerForProperty(Type propertyType, string propertyName, Type filterType = null);
        LambdaExpression GetValidatorForProperty(Type propertyType, string propertyName, Type filterType = null);

        /// <summary>
        /// Get selector for named property. Generates selector by default if not configured
        /// </summary>
        LambdaExpression GetSelectorForProperty(Type propertyType, string propertyName);
    }
}
