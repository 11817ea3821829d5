using System.Text.Json.Serialization;

namespace Welletec.Plm.AppServer.WebApi.QueryFilters.Filters;

/// <summary>
/// A node of a filter tree, read from JSON by its "$type" (first property of the object):
/// logical nodes (and, or, not), a property step (property) and the value tests.
/// </summary>
[JsonPolymorphic(TypeDiscriminatorPropertyName = "$type")]
[JsonDerivedType(typeof(AndExpression), "and")]
[JsonDerivedType(typeof(OrExpression), "or")]
[JsonDerivedType(typeof(NotExpression), "not")]
[JsonDerivedType(typeof(PropertyFilter), "property")]
[JsonDerivedType(typeof(CollectionFilter), "collection")]
[JsonDerivedType(typeof(IntFilter), "int")]
[JsonDerivedType(typeof(DoubleFilter), "double")]
[JsonDerivedType(typeof(StringFilter), "string")]
[JsonDerivedType(typeof(BoolFilter), "bool")]
[JsonDerivedType(typeof(EnumFilter), "enum")]
[JsonDerivedType(typeof(DateTimeFilter), "datetime")]
[JsonDerivedType(typeof(DateOnlyFilter), "dateonly")]
[JsonDerivedType(typeof(EmptyFilter), "empty")]
public abstract class QueryFilter
{
}
