/*
 * Describes the polymorphic QueryFilter hierarchy in the schema. Each subtype gets a required
 * $type discriminator property whose enum is limited to its own discriminator value, and
 * EnumFilter's value property is widened to accept either a string or a 32-bit integer.
 */
using System.Reflection;
using System.Text.Json.Serialization;
using Welletec.Plm.AppServer.WebApi.QueryFilters.Filters;
using Microsoft.OpenApi.Any;
using Microsoft.OpenApi.Models;
using Swashbuckle.AspNetCore.SwaggerGen;

namespace Welletec.Plm.AppServer.Swagger.SchemaFilters;

/// <summary>
/// Фильтр схемы для QueryFilter
/// </summary>
public class QueryFilterSchemaFilter : ISchemaFilter
{
    /// <inheritdoc />
    public void Apply(OpenApiSchema schema, SchemaFilterContext context)
    {
        // The base QueryFilter itself is excluded; only its subtypes get a discriminator.
        if (typeof(QueryFilter).IsAssignableFrom(context.Type) && context.Type != typeof(QueryFilter))
        {
            schema.Discriminator = new OpenApiDiscriminator() { PropertyName = "$type" };
            if (!schema.Required.Contains("$type"))
                schema.Required.Add("$type");
            // Dictionary Add throws if the schema already has a $type property.
            schema.Properties.Add("$type", new OpenApiSchema()
            {
                Type = "string",
                Enum = new List<IOpenApiAny>() { new OpenApiString(GetDiscriminator(context.Type)) },
                Description = "Тип фильтра"
            });

            if (context.Type == typeof(EnumFilter))
            {
                // The generated schema must already have a value property, because the indexer
                // throws otherwise.
                schema.Properties["value"].AnyOf = new List<OpenApiSchema>()
                {
                    new() { Type = "string" },
                    new() { Type = "integer", Format = "int32" }
                };
            }
        }
    }

    /// <summary>
    /// Looks only at the direct base type's JsonDerivedType registrations. A match with
    /// discriminator "x" yields "x", an integer discriminator yields its digits, and no match falls
    /// back to the class name, for example EnumFilter.
    /// </summary>
    private string GetDiscriminator(Type type)
    {
        var attribute = type.BaseType?
            .GetCustomAttributes<JsonDerivedTypeAttribute>()
            .FirstOrDefault(x => x.DerivedType == type);
        return attribute?.TypeDiscriminator?.ToString() ?? type.Name;
    }
}
