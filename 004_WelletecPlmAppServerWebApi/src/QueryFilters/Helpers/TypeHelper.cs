namespace Welletec.Plm.AppServer.WebApi.QueryFilters.Helpers;

/// <summary>
/// Type questions of the filter builders: collections, nullables, numbers and which types compare.
/// </summary>
public class TypeHelper
{
    private static readonly HashSet<Type> NumericTypes =
    [
        typeof(byte), typeof(sbyte), typeof(short), typeof(ushort), typeof(int), typeof(uint),
        typeof(long), typeof(ulong), typeof(float), typeof(double), typeof(decimal)
    ];

    /// <summary>
    /// Any IEnumerable&lt;T&gt; except string.
    /// </summary>
    public bool IsCollectionType(Type type)
    {
        return type != typeof(string) && GetEnumerableInterface(type) != null;
    }

    public Type GetElementType(Type type)
    {
        return type.IsArray ? type.GetElementType()! : GetEnumerableInterface(type)?.GetGenericArguments()[0]
            ?? throw new ArgumentException($"Тип {type.Name} не является коллекцией");
    }

    public bool IsNullableType(Type type)
    {
        return Nullable.GetUnderlyingType(type) != null;
    }

    public Type GetUnwrappedTypeFromNullable(Type type)
    {
        return Nullable.GetUnderlyingType(type) ?? type;
    }

    public bool IsNumericType(Type type)
    {
        return NumericTypes.Contains(type);
    }

    /// <summary>
    /// The same type (nullable or not), two numbers, one assignable to the other, or DateTime with DateOnly.
    /// </summary>
    public bool IsTypeCompatible(Type first, Type second)
    {
        var a = GetUnwrappedTypeFromNullable(first);
        var b = GetUnwrappedTypeFromNullable(second);
        return a == b
            || (IsNumericType(a) && IsNumericType(b))
            || a.IsAssignableTo(b) || b.IsAssignableTo(a)
            || (a == typeof(DateTime) && b == typeof(DateOnly))
            || (a == typeof(DateOnly) && b == typeof(DateTime));
    }

    private static Type? GetEnumerableInterface(Type type)
    {
        if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(IEnumerable<>))
            return type;
        return type.GetInterfaces().FirstOrDefault(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IEnumerable<>));
    }
}
