/*
 * Tests whether a struct value equals any listed value.
 */
namespace Welletec.Plm.AppServer.Extensions;
public static class EnumExtension
{
    public static bool In<T>(this T val, params T[] values) where T : struct
    {
        return values.Contains(val);
    }
}
