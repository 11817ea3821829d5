/*
 * Lazy helpers over sequences. ConvertDto builds a new TOut for each source, copies same-named
 * properties by reflection, then hands both objects to a callback. Apply runs an action on each
 * element as it is yielded.
 */
using System.Reflection;

namespace Welletec.Plm.AppServer.WebApi.Extensions;

internal static class DtoExtension
{
    public static IEnumerable<TOut> ConvertDto<TIn, TOut>(this IEnumerable<TIn> sources, Action<TIn, TOut> converter)
        where TIn : class
        where TOut : class, new()
    {
        foreach (var source in sources)
        {
            var element = new TOut();
            var properties = element.GetType().GetProperties();

            foreach (var item in properties)
                item.SetValue(element, source.GetType().GetProperty(item.Name)?.GetValue(source));

            // The callback runs after the copy, so it can overwrite copied values.
            converter.Invoke(source, element);
            yield return element;
        }
    }

    public static IEnumerable<T> Apply<T>(this IEnumerable<T> sources, Action<T> action)
    {
        foreach (var elm in sources)
        {
            // The action runs only while the result is enumerated, once for each element on every
            // enumeration.
            action.Invoke(elm);
            yield return elm;
        }
    }
}
