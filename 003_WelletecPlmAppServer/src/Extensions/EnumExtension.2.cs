/*
 * Tests whether a struct value equals any of the listed values, using default equality.
 */
using System.Linq;

namespace Welletec.Plm.AppServer.Extensions
{
    public static class EnumExtension
    {
        public static bool In<T>(this T val, params T[] values) where T : struct
        {
            return values.Contains(val);
        }
    }
}
