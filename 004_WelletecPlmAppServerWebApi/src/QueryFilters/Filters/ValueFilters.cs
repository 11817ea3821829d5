using System.Text.Json.Serialization;
using Welletec.Plm.AppServer.WebApi.QueryFilters.OperatorsEnums;

namespace Welletec.Plm.AppServer.WebApi.QueryFilters.Filters;

/// <summary>
/// A test of the current value against Value with Operator.
/// </summary>
public abstract class QueryFilter<TValue, TOperator> : QueryFilter where TOperator : struct, Enum
{
    [JsonPropertyName("value")]
    public TValue Value { get; set; } = default!;

    [JsonPropertyName("operator")]
    public TOperator Operator { get; set; }
}

public sealed class IntFilter : QueryFilter<int, NumericOperators>
{
}

public sealed class DoubleFilter : QueryFilter<double, NumericOperators>
{
}

public sealed class StringFilter : QueryFilter<string, StringOperators>
{
}

public sealed class BoolFilter : QueryFilter<bool, BoolOperators>
{
}

public sealed class DateTimeFilter : QueryFilter<DateTime, DateOperators>
{
}

public sealed class DateOnlyFilter : QueryFilter<DateOnly, DateOperators>
{
}

/// <summary>
/// Value is the member's name or number (a JSON string or number).
/// </summary>
public sealed class EnumFilter : QueryFilter<object, EnumOperators>
{
}
