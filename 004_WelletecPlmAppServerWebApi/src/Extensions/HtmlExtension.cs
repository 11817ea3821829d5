/*
 * HTML-encodes, in place, a string property picked by a lambda on each element of a sequence.
 */
using System.Linq.Expressions;
using System.Reflection;
using System.Web;

namespace Welletec.Plm.AppServer.WebApi.Extensions;

internal static class HtmlExtension
{
    public static IEnumerable<T> HtmlEncode<T, TProperty>(this IEnumerable<T> sources,
        Expression<Func<T, TProperty>> property)
    {
        // Only a direct property access such as x => x.Name is used; any other expression returns
        // the sequence untouched.
        if (property.Body is MemberExpression memberExpression && memberExpression.Member is PropertyInfo
                propertyInfo)
            return sources.Select(a => HtmlToText(a, propertyInfo));
        return sources;
    }

    private static T HtmlToText<T>(T source, PropertyInfo? propertyInfo)
    {
        if (propertyInfo is null) return source;
        // Null, empty or non-string values are left alone. Any exception from reading or writing
        // the property is swallowed, and the element comes back unchanged.
        try
        {
            if (propertyInfo.GetValue(source) is not string data || string.IsNullOrEmpty(data)) return source;
            propertyInfo.SetValue(source, HttpUtility.HtmlEncode(data));
            return source;
        }
        catch
        {
            // ignored
        }

        return source;
    }
}
