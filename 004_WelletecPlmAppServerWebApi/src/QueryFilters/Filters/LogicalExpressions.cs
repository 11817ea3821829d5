using System.Text.Json.Serialization;

namespace Welletec.Plm.AppServer.WebApi.QueryFilters.Filters;

/// <summary>
/// Every filter holds (an empty list matches everything).
/// </summary>
public sealed class AndExpression : QueryFilter
{
    [JsonPropertyName("filters")]
    public List<QueryFilter> Filters { get; set; } = [];
}

/// <summary>
/// At least one filter holds (an empty list matches nothing).
/// </summary>
public sealed class OrExpression : QueryFilter
{
    [JsonPropertyName("filters")]
    public List<QueryFilter> Filters { get; set; } = [];
}

/// <summary>
/// The filter does not hold.
/// </summary>
public sealed class NotExpression : QueryFilter
{
    [JsonPropertyName("filter")]
    public QueryFilter Filter { get; set; } = null!;
}

/// <summary>
/// Applies the filter to the named property (a path "A.B" steps into nested properties).
/// </summary>
public sealed class PropertyFilter : QueryFilter
{
    [JsonPropertyName("name")]
    public string Name { get; set; } = null!;

    [JsonPropertyName("filter")]
    public QueryFilter Filter { get; set; } = null!;
}

/// <summary>
/// Applies the filter to the elements of a collection property: any element or every element.
/// </summary>
public sealed class CollectionFilter : QueryFilter
{
    [JsonPropertyName("operator")]
    public OperatorsEnums.CollectionFilterOperators Operator { get; set; }

    [JsonPropertyName("filter")]
    public QueryFilter Filter { get; set; } = null!;
}

/// <summary>
/// The value is null, an empty collection or a blank string.
/// </summary>
public sealed class EmptyFilter : QueryFilter
{
}
