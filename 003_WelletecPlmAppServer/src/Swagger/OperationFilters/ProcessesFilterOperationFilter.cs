/*
 * Attaches a fixed request-body example to the Swagger operation for
 * RoutesControllerV3.GetProcessesWithFilter and leaves every other operation unchanged. The
 * example is set only when the operation has a request body with an application/json entry.
 */
using Microsoft.OpenApi.Any;
using Swashbuckle.AspNetCore.SwaggerGen;
using Welletec.Plm.AppServer.WebApi.Controllers.Routes;
using Welletec.Plm.AppServer.WebApi.QueryFilters.OperatorsEnums;

namespace Welletec.Plm.AppServer.Swagger.OperationFilters;

/// <summary>
/// Фильтр операций для примера запроса метода GetFilteredProcesses
/// </summary>
public class ProcessesFilterOperationFilter : IOperationFilter
{
    /// <inheritdoc />
    public void Apply(Microsoft.OpenApi.Models.OpenApiOperation operation, OperationFilterContext context)
    {
        if (context.MethodInfo.DeclaringType == typeof(RoutesControllerV3)
            && context.MethodInfo.Name == nameof(RoutesControllerV3.GetProcessesWithFilter))
        {
            var requestBody = operation.RequestBody?.Content;
            if (requestBody is not null)
            {
                if (requestBody.ContainsKey("application/json"))
                {
                    // The example is attached to the body's schema object, not to the media type
                    // entry.
                    var schema = requestBody["application/json"].Schema;
                    // The outer object is a filter of $type property for the name amount; its
                    // filter member, set below, holds the nested and filter.
                    var example = new OpenApiObject()
                    {
                        ["$type"] = new OpenApiString("property"),
                        ["name"] = new OpenApiString("amount")
                    };
                    var nestedOpenApiObject = new OpenApiObject
                    {
                        ["$type"] = new OpenApiString("and")
                    };
                    // The and filter's list holds three entries: an int filter with value 10 and
                    // GreaterThan, an int filter with value 20 and LessThan, and a not filter that
                    // wraps an int filter with value 15 and Equal.
                    var filters = new OpenApiArray
                    {
                        new OpenApiObject {
                            // Operators are written as the integer values of NumericOperators, so
                            // the example shows numeric codes rather than names.
                            ["$type"] = new OpenApiString("int"),
                            ["value"] = new OpenApiInteger(10),
                            ["operator"] = new OpenApiInteger((int)NumericOperators.GreaterThan)
                        },
                        new OpenApiObject {
                            ["$type"] = new OpenApiString("int"),
                            ["value"] = new OpenApiInteger(20),
                            ["operator"] = new OpenApiInteger((int)NumericOperators.LessThan)
                        },
                        new OpenApiObject {
                            ["$type"] = new OpenApiString("not"),
                            ["filter"] = new OpenApiObject
                            {
                                ["$type"] = new OpenApiString("int"),
                                ["value"] = new OpenApiInteger(15),
                                ["operator"] = new OpenApiInteger((int)NumericOperators.Equal)
                            }
                        }
                    };
                    // Assembly runs inside out: the array goes into the and object, which then
                    // becomes the outer object's filter.
                    nestedOpenApiObject["filters"] = filters;
                    example["filter"] = nestedOpenApiObject;
                    schema.Example = example;
                }
            }
        }
    }
}
