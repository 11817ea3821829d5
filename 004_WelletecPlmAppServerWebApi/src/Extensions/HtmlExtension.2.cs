using System.Linq.Expressions;
using System.Reflection;
using System.Web;

namespace Welletec.Plm.AppServer.WebApi.Extensions;

internal static class HtmlExtension
{
    /// <summary>
    /// Кодирует строку для представления в формате HTML
    /// </summary>
    /// <param name="sources">Строка</param>
    /// <param name="property">Свойство класса для которого осуществляется кодировка HTML</param>
    /// <typeparam name="T">Тип класса</typeparam>
    /// <typeparam name="TProperty">Тип свойства класса</typeparam>
    /// <returns>Список источников данных с html-кодированными строками</returns>
    public static IEnumerable<T> HtmlEncode<T, TProperty>(this IEnumerable<T> sources,
        Expression<Func<T, TProperty>> property)
    {
        // Пытаемся разобрать свойство
        if (property.Body is MemberExpression memberExpression)
        {
            // Fields and non-property members are skipped, so the sequence comes back unchanged.
            var propertyInfo = memberExpression.Member as PropertyInfo;
            if (propertyInfo != null)
            {
                // Encodes the items in place; the same objects are returned, and encoding is
                // repeated on every enumeration.
                return sources.Select(a => HtmlToText(a, propertyInfo));
            }
        }

        return sources;
    }

    private static T HtmlToText<T>(T source, PropertyInfo? propertyInfo)
    {
        if (propertyInfo == null)
        {
            return source;
        }

        // Any failure to read or write the property leaves the item unchanged instead of stopping
        // the sequence.
        try
        {
            var hempText = propertyInfo.GetValue(source) as string;

            // Null and empty strings are left as they are.
            if (string.IsNullOrEmpty(hempText))
            {
                return source;
            }

            propertyInfo.SetValue(source, HttpUtility.HtmlEncode(hempText));
            return source;
        }
        catch
        {
            return source;
        }
    }
}
