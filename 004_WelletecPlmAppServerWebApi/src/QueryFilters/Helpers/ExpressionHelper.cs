/*
 * Builds the expression-tree pieces that filters are made of: a null guard for members that can
 * hold null, a typed comparison between a member and a filter value, and emptiness checks for
 * collections. BuildComparisonExpression first asks BuildNullGuardExpression for a guard on the
 * untouched member. It then reconciles the two operand types by numeric widening, conversion to a
 * base type, or a DateTime/DateOnly conversion. It passes the reconciled operands to the caller's
 * comparison delegate, and BuildFinalExpression joins the guard and the result with AndAlso. Type
 * classification comes from the injected TypeHelper.
 */
using System.Linq.Expressions;
using System.Reflection;

namespace Welletec.Plm.AppServer.WebApi.QueryFilters.Helpers;

public class ExpressionHelper
{
    private readonly TypeHelper _typeHelper;

    public ExpressionHelper(TypeHelper typeHelper)
    {
        _typeHelper = typeHelper
                      ?? throw new ArgumentNullException(nameof(typeHelper));
    }

    /// <summary>
    /// Returns null when the member can never be null, so no guard is added. For example, int gives
    /// null, while int? or string gives "member != null".
    /// </summary>
    public Expression? BuildNullGuardExpression(Expression expression)
    {
        var type = Nullable.GetUnderlyingType(expression.Type) ?? expression.Type;

        // The unwrapped type alone cannot tell int from int?, so the helper's check on the
        // original type decides whether a non-nullable value type is excluded.
        var isNullible = _typeHelper.IsNullableType(expression.Type);

        if (type.IsValueType && !isNullible)
        {
            return null;
        }

        // The null constant is typed as the member's own type, because NotEqual needs operands of
        // matching types.
        var nullConstant = Expression.Constant(null, expression.Type);

        return Expression.NotEqual(expression, nullConstant);
    }

    public Expression BuildComparisonExpression(
        Expression currentExpression,
        Expression filterValueExpression,
        Func<Expression, Expression, Expression> comparison)
    {
        // The guard is built from the member before any Convert is applied, so it tests the raw
        // value.
        var nullGuardExpression = BuildNullGuardExpression(currentExpression);

        if (currentExpression.Type == filterValueExpression.Type)
        {
            return BuildFinalExpression(nullGuardExpression, comparison(currentExpression, filterValueExpression));
        }

        // Incompatible types give a constant false with no guard, and the comparison delegate is
        // never invoked. The filter then matches nothing, and an operator the delegate would
        // reject does not throw.
        if (!_typeHelper.IsTypeCompatible(currentExpression.Type, filterValueExpression.Type))
        {
            // Если типы несовместимы, возвращаем фиксированное значение (например, false)
            return Expression.Constant(false);
        }

        // Nullable wrappers are stripped only for classification; the expressions keep their
        // original types until they are converted below.
        var unwrappedCurrentExpType = _typeHelper.GetUnwrappedTypeFromNullable(currentExpression.Type);
        var unwrappedFilterExpType = _typeHelper.GetUnwrappedTypeFromNullable(filterValueExpression.Type);

        // Проверка: оба числовые типы
        if (_typeHelper.IsNumericType(unwrappedCurrentExpType) && _typeHelper.IsNumericType(unwrappedFilterExpType))
        {
            // Both sides are converted to the wider numeric type. For example, an int property
            // compared with a double value becomes (double)property compared with that double.
            var targetType = GetNumericRank(unwrappedCurrentExpType) > GetNumericRank(unwrappedFilterExpType)
                ? unwrappedCurrentExpType
                : unwrappedFilterExpType;
            // The member is always converted, even when it already has the target type. For
            // example, a long member compared with an int value ranks 6 against 4, so the target
            // is long and only the value below is converted.
            currentExpression = Expression.Convert(currentExpression, targetType);
            // When the ranks are equal, for instance an int? member against an int value, the
            // target is the value's type, so the value needs no conversion.
            if (targetType != unwrappedFilterExpType)
            {
                filterValueExpression = Expression.Convert(filterValueExpression, targetType);
            }
            return BuildFinalExpression(nullGuardExpression, comparison(currentExpression, filterValueExpression));
        }

        // Проверка наследования (например, Derived -> Base)
        if (unwrappedCurrentExpType.IsAssignableTo(unwrappedFilterExpType))
        {
            // This also covers members that differ only by nullability. A DateTime? member against
            // a DateTime value is converted to DateTime here, and the AndAlso guard ensures the
            // conversion only runs when the member is not null.
            currentExpression = Expression.Convert(currentExpression, unwrappedFilterExpType);
        }

        // Дополнительные правила: DateTime <-> DateOnly
        if (unwrappedCurrentExpType == typeof(DateTime) && unwrappedFilterExpType == typeof(DateOnly))
        {
            // The member's time of day is dropped, so a value at 15:30 on some day equals a filter
            // for that day.
            currentExpression = ConvertDateTimeToDateOnlyExpression(currentExpression);
            return BuildFinalExpression(nullGuardExpression, comparison(currentExpression, filterValueExpression));
        }

        if (unwrappedCurrentExpType == typeof(DateOnly) && unwrappedFilterExpType == typeof(DateTime))
        {
            // The DateOnly member becomes midnight of its day before it is compared with the
            // DateTime value.
            currentExpression = ConvertDateOnlyToDateTimeExpression(currentExpression);
            return BuildFinalExpression(nullGuardExpression, comparison(currentExpression, filterValueExpression));
        }

        return BuildFinalExpression(nullGuardExpression, comparison(currentExpression, filterValueExpression));
    }

    /// <summary>
    /// Builds "!Any(collection)". There is no null check here; BuildEmptyExpression adds one with
    /// OrElse before this call.
    /// </summary>
    public Expression BuildCollectionEmptyCheck(Expression collectionExpression)
    {
        var collectionType = collectionExpression.Type;
        var elementType = _typeHelper.GetElementType(collectionType);

        // This selects the overload of Any that takes only the source and closes it over the
        // collection's element type.
        var anyMethod = typeof(Enumerable)
            .GetMethods(BindingFlags.Static | BindingFlags.Public)
            .First(m => m.Name == nameof(Enumerable.Any) && m.GetParameters().Length == 1)
            .MakeGenericMethod(elementType);

        var anyCall = Expression.Call(anyMethod, collectionExpression);

        // Используем Not, так как Any возвращает true, если есть элементы
        return Expression.Not(anyCall);
    }

    public Expression BuildCollectionNotEmptyCheck(Expression collectionExpression)
    {
        var collectionType = collectionExpression.Type;
        var elementType = _typeHelper.GetElementType(collectionType);

        var anyMethod = typeof(Enumerable)
            .GetMethods(BindingFlags.Static | BindingFlags.Public)
            .First(m => m.Name == nameof(Enumerable.Any) && m.GetParameters().Length == 1)
            .MakeGenericMethod(elementType);

        var anyCall = Expression.Call(anyMethod, collectionExpression);

        return Expression.IsTrue(anyCall);
    }

    /// <summary>
    /// AndAlso short-circuits, so the comparison, including any method call or nullable conversion,
    /// is skipped when the guard is false.
    /// </summary>
    private Expression? BuildFinalExpression(Expression? guardNulExpression, Expression comparisonExpression)
    {
        if (guardNulExpression == null)
        {
            return comparisonExpression;
        }

        return Expression.AndAlso(guardNulExpression, comparisonExpression);
    }

    /// <summary>
    /// Ranks follow the order of the array: byte is 0, int is 4, double is 9 and decimal is 10. Any
    /// type not in the list gets -1.
    /// </summary>
    private static int GetNumericRank(Type type)
    {
        return Array.IndexOf(new[]
        {
            typeof(byte), typeof(sbyte), typeof(short), typeof(ushort), typeof(int), typeof(uint),
            typeof(long), typeof(ulong), typeof(float), typeof(double), typeof(decimal)
        }, type);
    }

    // Конвертация DateOnly -> DateTime
    private Expression ConvertDateOnlyToDateTimeExpression(Expression expression)
    {
        // ToDateTime is an instance method, so a nullable DateOnly is unwrapped first.
        if (Nullable.GetUnderlyingType(expression.Type) == typeof(DateOnly))
        {
            expression = Expression.Convert(expression, typeof(DateOnly));
        }

        var toDateTimeMethod = typeof(DateOnly).GetMethod(
            nameof(DateOnly.ToDateTime),
            new Type[] { typeof(TimeOnly) }
        );

        // TimeOnly.MinValue makes the result midnight of the member's date.
        return Expression.Call(expression, toDateTimeMethod!, Expression.Constant(TimeOnly.MinValue));
    }

    // Конвертация DateTime -> DateOnly
    private Expression ConvertDateTimeToDateOnlyExpression(Expression expression)
    {
        // FromDateTime takes a non-nullable DateTime, so a nullable member is unwrapped first.
        if (Nullable.GetUnderlyingType(expression.Type) == typeof(DateTime))
        {
            expression = Expression.Convert(expression, typeof(DateTime));
        }

        var fromDateTimeMethod = typeof(DateOnly).GetMethod(
            nameof(DateOnly.FromDateTime),
            new Type[] { typeof(DateTime) }
        );

        // The static call uses a null instance expression.
        return Expression.Call(null, fromDateTimeMethod!, expression);
    }
}
