/*
 * Extension helpers that turn "empty" values into DBNull.Value for parameters: null or empty
 * strings, structs equal to their default (such as 0 or Guid.Empty), and null nullables.
 */
namespace Welletec.Plm.DbAccess;

/// <summary> Хелпер-методы для вызова скриптов. </summary>
public static class DbScriptHelpers
{
    public static object DbNull(this string value)
    {
        return string.IsNullOrEmpty(value) ? DBNull.Value : value;
    }

    public static object DbNull<T>(this T value) where T : struct
    {
        return value.Equals(default(T)) ? DBNull.Value : value;
    }

    public static object DbNull<T>(this T? value) where T : struct
    {
        return value ?? (object)DBNull.Value;
    }
}
