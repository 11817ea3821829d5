namespace Welletec.Plm.AppServer.WebApi.Extensions;

internal static class DtoExtension
{
    /// <summary>
    ///  Преобразует DTO объект
    /// </summary>
    /// <param name="sources">
    ///  Входная коллекция данных
    /// </param>
    /// <param name="converter">
    ///  Дополнительные манипуляции с выходной коллекцией
    /// </param>
    /// <typeparam name="TIn">
    ///  Тип входной коллекции
    /// </typeparam>
    /// <typeparam name="TOut">
    ///  Тип выходной коллекции
    /// </typeparam>
    /// <returns>
    ///  Новая выходная коллекция
    /// </returns>
    public static IEnumerable<TOut> ConvertDto<TIn, TOut>(this IEnumerable<TIn> sources, Action<TIn, TOut> converter)
        where TOut : class, new()
        where TIn : class
    {
        // Lazy: nothing is copied until the result is enumerated, and each enumeration builds new
        // destination objects again.
        foreach (var source in sources)
        {
            var destination = new TOut();
            var outProperties = destination.GetType()
                .GetProperties();

            foreach (var outProperty in outProperties)
            {
                // Copies by matching property name only; a missing source property sets null,
                // which throws for a non-nullable value-type target.
                outProperty.SetValue(destination, source.GetType()
                    .GetProperty(outProperty.Name)?.GetValue(source));
            }

            // The converter runs after the name-based copy, so it can overwrite or fill properties
            // the copy could not match.
            converter.Invoke(source, destination);
            yield return destination;
        }
    }

    /// <summary>
    /// Lazy: the action runs once per item on each enumeration, not when Apply is called.
    /// </summary>
    public static IEnumerable<T> Apply<T>(this IEnumerable<T> sources, Action<T> action)
    {
        foreach (var source in sources)
        {
            action(source);
            yield return source;
        }
    }
}
