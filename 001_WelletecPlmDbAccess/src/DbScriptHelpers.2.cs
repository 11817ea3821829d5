/*
 * Turns "empty" values into DBNull.Value for database parameters: a null or empty string, a struct
 * equal to its default such as 0 or false, or a nullable without a value.
 */
using System;

// ReSharper disable once CheckNamespace
namespace Welletec.Plm.DbAccess;

public static class DbScriptHelpers
{
    public static object DbNull(string value)
    {
        return string.IsNullOrEmpty(value) ? (object)DBNull.Value : value;
    }

    public static object DbNull<T>(T value) where T : struct
    {
        return value.Equals(default(T)) ? DBNull.Value : (object)value;
    }

    public static object DbNull<T>(T? value) where T : struct
    {
        return value ?? (object)DBNull.Value;
    }
}
