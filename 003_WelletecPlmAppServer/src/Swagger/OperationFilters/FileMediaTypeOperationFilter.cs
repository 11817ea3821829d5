/*
 * Replaces the response content of file-returning actions with a single application/octet-stream
 * media type. It scans the endpoint metadata for a ProducesResponseTypeAttribute whose type is
 * FileContentResult or FileStreamResult.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.OpenApi.Models;
using Swashbuckle.AspNetCore.SwaggerGen;

namespace Welletec.Plm.AppServer.Swagger.OperationFilters;

/// <summary>
/// Фильтр изменяющий Content-Type для файлов
/// </summary>
public sealed class FileMediaTypeOperationFilter : IOperationFilter
{
    private readonly List<Type> _fileTypes = new()
    {
        typeof(FileContentResult),
        typeof(FileStreamResult)
    };

    /// <inheritdoc />
    public void Apply(OpenApiOperation operation, OperationFilterContext context)
    {
        foreach (var item in context.ApiDescription.ActionDescriptor.EndpointMetadata)
        {
            if (item is ProducesResponseTypeAttribute responseAtt
                && _fileTypes.Contains(responseAtt.Type))
            {
                // The status code becomes the response key, for example 200 becomes "200". That
                // response must already exist, because the dictionary indexer throws on a missing
                // key.
                operation.Responses[responseAtt.StatusCode.ToString()].Content =
                    new Dictionary<string, OpenApiMediaType> { ["application/octet-stream"] = new OpenApiMediaType() };
                // Only the first matching attribute is applied.
                break;
            }
        }
    }
}
