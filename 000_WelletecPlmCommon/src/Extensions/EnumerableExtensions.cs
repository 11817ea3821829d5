/*
 * Null-tolerant helpers and shortcuts over sequences.
 */
namespace Welletec.Plm.Common.Extensions;

public static class EnumerableExtensions
{
   public static bool IsNullOrEmpty<T>(this IEnumerable<T> source)
   {
      // Any stops after the first element, but it still starts enumerating a lazy sequence.
      return source == null || !source.Any();
   }

   public static IEnumerable<T> EmptyIfNull<T>(this IEnumerable<T> source) => source ?? [];

   /// <summary> The sequence enumerated now, once (a list). </summary>
   public static IReadOnlyList<T> Eager<T>(this IEnumerable<T> source) => source as IReadOnlyList<T> ?? source.ToList();

   /// <summary>
   /// Projects and materializes in one call.
   /// </summary>
   public static TResult[] ToArray<T, TResult>(this IEnumerable<T> source, Func<T, TResult> selector) => source.Select(selector).ToArray();
}
