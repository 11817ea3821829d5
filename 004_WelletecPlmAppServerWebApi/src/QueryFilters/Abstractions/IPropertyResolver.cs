using System.Linq.Expressions;

namespace Welletec.Plm.AppServer.WebApi.QueryFilters.Abstractions
{
    /// <summary>
    /// Covariant in TOut; for value types TOut? is the plain TOut.
    /// </summary>
    public interface IPropertyResolver<out TOut>
    {
        /// <param name="propertyPath">
        ///     property path with name mapping respects e.g. "PropertyPath1.PropertyPath2" =>
        ///     parameter.PropetyName1.PropertyName2
        /// </param>
        TOut? ResolvePropertyExpression(Expression parameter, string propertyPath);
    }
}
