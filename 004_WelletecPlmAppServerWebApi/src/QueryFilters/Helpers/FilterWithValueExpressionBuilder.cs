/*
 * Turns one typed filter, made of a value and an operator, into a predicate expression over the
 * given member expression. Most builders wrap the filter's value in a constant and hand it to
 * ExpressionHelper.BuildComparisonExpression. They pass a delegate that maps the filter's operator
 * to an Expression factory, and the helper calls that delegate with the type-reconciled operands.
 * Because the operator is only examined inside the delegate, an unsupported operator throws
 * NotSupportedException during building, and only when the types were compatible. Enum filters
 * take a separate path: the value is parsed from a JSON element, string or int into the member's
 * enum type and compared directly, without the helper's null guard or conversions. Every builder
 * falls back to a constant false if the helper returns null.
 */
using Welletec.Plm.AppServer.WebApi.QueryFilters.Filters;
using System.Linq.Expressions;
using System.Text.Json;

namespace Welletec.Plm.AppServer.WebApi.QueryFilters.Helpers;

public class FilterWithValueExpressionBuilder
{
    private readonly ExpressionHelper _expressionHelper;

    public FilterWithValueExpressionBuilder(ExpressionHelper expressionHelper)
    {
        _expressionHelper = expressionHelper
                            ?? throw new ArgumentNullException(nameof(expressionHelper));
    }

    public Expression BuildIntExpression(Expression parameter, IntFilter intFilter)
    {
        // Expression.Constant(object) takes its type from the boxed runtime value, so a null value
        // yields an object-typed constant. That type decides which reconciliation branch the
        // helper takes.
        var valueExpression = Expression.Constant(intFilter.Value);

        // The delegate receives operands that may already be converted, for example both widened
        // to double.
        var comparison = _expressionHelper.BuildComparisonExpression(
            parameter,
            valueExpression,
            (left, right) => intFilter.Operator switch
            {
                OperatorsEnums.NumericOperators.Equal => Expression.Equal(left, right),
                OperatorsEnums.NumericOperators.NotEqual => Expression.NotEqual(left, right),
                OperatorsEnums.NumericOperators.LessThan => Expression.LessThan(left, right),
                OperatorsEnums.NumericOperators.LessThanOrEqual => Expression.LessThanOrEqual(left, right),
                OperatorsEnums.NumericOperators.GreaterThan => Expression.GreaterThan(left, right),
                OperatorsEnums.NumericOperators.GreaterThanOrEqual => Expression.GreaterThanOrEqual(left, right),
                _ => throw new NotSupportedException($"Оператор {intFilter.Operator} не поддерживается для {nameof(IntFilter)}")
            });

        // The helper's result can be null only through BuildFinalExpression's nullable signature,
        // so false is the fallback.
        return comparison ?? Expression.Constant(false);
    }

    public Expression BuildStringExpression(Expression parameter, StringFilter stringFilter)
    {
        // InvariantCultureIgnoreCase makes every operator case-insensitive, so "ABC" equals "abc".
        var stringComparison = Expression.Constant(StringComparison.InvariantCultureIgnoreCase);

        var valueExpression = Expression.Constant(stringFilter.Value);

        // Each operator is an instance call on the member. The helper's "member != null" guard,
        // combined with AndAlso, keeps null strings from being dereferenced, so a null member
        // yields false for every operator, NotEquals included.
        var comparison = _expressionHelper.BuildComparisonExpression(
            parameter,
            valueExpression,
            (left, right) => stringFilter.Operator switch
            {
                OperatorsEnums.StringOperators.Equals
                    => Expression.Call(left, typeof(string).GetMethod(
                        nameof(string.Equals), new[] { typeof(string), typeof(StringComparison) }
                    )!, right, stringComparison),

                OperatorsEnums.StringOperators.NotEquals
                    => Expression.Not(
                        Expression.Call(left, typeof(string).GetMethod(
                            nameof(string.Equals), new[] { typeof(string), typeof(StringComparison) }
                        )!, right, stringComparison)
                    ),

                OperatorsEnums.StringOperators.Contains
                    => Expression.Call(left, typeof(string).GetMethod(
                        nameof(string.Contains), new[] { typeof(string), typeof(StringComparison) }
                    )!, right, stringComparison),

                OperatorsEnums.StringOperators.StartsWith
                    => Expression.Call(left, typeof(string).GetMethod(
                        nameof(string.StartsWith), new[] { typeof(string), typeof(StringComparison) }
                    )!, right, stringComparison),

                OperatorsEnums.StringOperators.EndsWith
                    => Expression.Call(left, typeof(string).GetMethod(
                        nameof(string.EndsWith), new[] { typeof(string), typeof(StringComparison) }
                    )!, right, stringComparison),

                _ => throw new NotSupportedException($"Оператор {stringFilter.Operator} не поддерживается для {nameof(StringFilter)}")
            });

        return comparison ?? Expression.Constant(false);
    }

    /// <summary>
    /// The member's type must itself be an enum. A Nullable of an enum reports IsEnum as false and
    /// is rejected here.
    /// </summary>
    public Expression BuildEnumExpression(Expression parameter, EnumFilter enumFilter)
    {
        var enumType = parameter.Type;
        if (!enumType.IsEnum)
        {
            throw new NotSupportedException($"Тип {enumType.Name} не является перечислением.");
        }

        object convertedValue;
        // The value may arrive as a JsonElement after JSON deserialization, so it is first reduced
        // to a string or int.
        var valueObj = enumFilter.Value;

        // Проверяем, является ли Value JsonElement и преобразуем его
        if (valueObj is JsonElement jsonElement)
        {
            if (jsonElement.ValueKind == JsonValueKind.String)
            {
                valueObj = jsonElement.GetString();
            }
            else if (jsonElement.ValueKind == JsonValueKind.Number)
            {
                // GetInt32 throws when the number does not fit an Int32, for example 1.5. JSON
                // kinds other than string and number stay a JsonElement and reach the final
                // ArgumentException.
                valueObj = jsonElement.GetInt32();
            }
        }

        // Преобразуем значение в зависимости от типа
        if (valueObj is string stringValue)
        {
            // Преобразуем строку в Enum для заданного типа
            if (!Enum.TryParse(enumType, stringValue, out convertedValue))
            {
                throw new ArgumentException($"Неверное значение перечисления: {stringValue} для {enumType.Name}");
            }
        }
        else if (valueObj is int intValue)
        {
            // Integers are accepted only when the enum defines a member with that value, and
            // ToObject then boxes the value as the enum type.
            if (!Enum.IsDefined(enumType, intValue))
            {
                throw new ArgumentException($"Неверное значение перечисления: {intValue} для {enumType.Name}");
            }
            convertedValue = Enum.ToObject(enumType, intValue);
        }
        else
        {
            throw new ArgumentException("Значение должно для Value должно быть строкой или целым числом, а текущее значение " + (valueObj?.GetType().Name ?? "null"));
        }

        // Создаем константу для enum с правильным типом
        var valueExpression = Expression.Constant(convertedValue);

        // Строим сравнение
        return enumFilter.Operator switch
        {
            OperatorsEnums.EnumOperators.Equals
                => Expression.Equal(parameter, valueExpression),

            OperatorsEnums.EnumOperators.NotEquals
                => Expression.NotEqual(parameter, valueExpression),

            _ => throw new NotSupportedException($"Оператор {enumFilter.Operator} не поддерживается для {nameof(EnumFilter)}")
        };
    }

    /// <summary>
    /// For a DateOnly member, the helper truncates the DateTime value's side by converting the
    /// member instead, as described in ExpressionHelper.
    /// </summary>
    public Expression BuildDateTimeExpression(Expression parameter, DateTimeFilter dateTimeFilter)
    {
        var valueExpression = Expression.Constant(dateTimeFilter.Value);

        var comparison = _expressionHelper.BuildComparisonExpression(
            parameter,
            valueExpression,
            (left, right) => dateTimeFilter.Operator switch
            {
                OperatorsEnums.DateOperators.Equals => Expression.Equal(left, right),
                OperatorsEnums.DateOperators.NotEquals => Expression.NotEqual(left, right),
                OperatorsEnums.DateOperators.Before => Expression.LessThan(left, right),
                OperatorsEnums.DateOperators.After => Expression.GreaterThan(left, right),
                OperatorsEnums.DateOperators.BeforeOrEquals => Expression.LessThanOrEqual(left, right),
                OperatorsEnums.DateOperators.AfterOrEquals => Expression.GreaterThanOrEqual(left, right),
                _ => throw new NotSupportedException($"Оператор {dateTimeFilter.Operator} не поддерживается для {nameof(DateTimeFilter)}")
            });

        return comparison ?? Expression.Constant(false);
    }

    /// <summary>
    /// Against a DateTime member, the member is converted with DateOnly.FromDateTime, so only its
    /// date is compared.
    /// </summary>
    public Expression BuildDateOnlyExpression(Expression parameter, DateOnlyFilter dateOnlyFilter)
    {
        var valueExpression = Expression.Constant(dateOnlyFilter.Value);

        var comparison = _expressionHelper.BuildComparisonExpression(
            parameter,
            valueExpression,
            (left, right) => dateOnlyFilter.Operator switch
            {
                OperatorsEnums.DateOperators.Equals => Expression.Equal(left, right),
                OperatorsEnums.DateOperators.NotEquals => Expression.NotEqual(left, right),
                OperatorsEnums.DateOperators.Before => Expression.LessThan(left, right),
                OperatorsEnums.DateOperators.After => Expression.GreaterThan(left, right),
                OperatorsEnums.DateOperators.BeforeOrEquals => Expression.LessThanOrEqual(left, right),
                OperatorsEnums.DateOperators.AfterOrEquals => Expression.GreaterThanOrEqual(left, right),
                _ => throw new NotSupportedException($"Оператор {dateOnlyFilter.Operator} не поддерживается для {nameof(DateOnlyFilter)}")
            });

        return comparison ?? Expression.Constant(false);
    }

    /// <summary>
    /// Only equality operators exist for bool filters.
    /// </summary>
    public Expression BuildBoolExpression(Expression parameter, BoolFilter boolFilter)
    {
        var valueExpression = Expression.Constant(boolFilter.Value);

        var comparison = _expressionHelper.BuildComparisonExpression(
            parameter,
            valueExpression,
            (left, right) => boolFilter.Operator switch
            {
                OperatorsEnums.BoolOperators.Equals => Expression.Equal(left, right),
                OperatorsEnums.BoolOperators.NotEquals => Expression.NotEqual(left, right),
                _ => throw new NotSupportedException($"Оператор {boolFilter.Operator} не поддерживается для {nameof(BoolFilter)}")
            });

        return comparison ?? Expression.Constant(false);
    }

    /// <summary>
    /// The same operators as IntFilter apply. An int member compared with a double value is widened
    /// to double by the helper before the comparison.
    /// </summary>
    public Expression BuildDoubleExpression(Expression parameter, DoubleFilter doubleFilter)
    {
        var valueExpression = Expression.Constant(doubleFilter.Value);

        var comparison = _expressionHelper.BuildComparisonExpression(
            parameter,
            valueExpression,
            (left, right) => doubleFilter.Operator switch
            {
                OperatorsEnums.NumericOperators.Equal => Expression.Equal(left, right),
                OperatorsEnums.NumericOperators.NotEqual => Expression.NotEqual(left, right),
                OperatorsEnums.NumericOperators.LessThan => Expression.LessThan(left, right),
                OperatorsEnums.NumericOperators.LessThanOrEqual => Expression.LessThanOrEqual(left, right),
                OperatorsEnums.NumericOperators.GreaterThan => Expression.GreaterThan(left, right),
                OperatorsEnums.NumericOperators.GreaterThanOrEqual => Expression.GreaterThanOrEqual(left, right),
                _ => throw new NotSupportedException($"Оператор {doubleFilter.Operator} не поддерживается для {nameof(DoubleFilter)}")
            });

        return comparison ?? Expression.Constant(false);
    }
}
