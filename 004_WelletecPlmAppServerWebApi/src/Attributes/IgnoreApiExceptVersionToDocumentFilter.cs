/*
 * Walks every API description behind a Swagger document. For a controller action carrying
 * IgnoreApiExceptVersionTo attributes, it deletes the action's operation when the description's
 * API version is not among the versions those attributes name. A path left with no operations is
 * removed as well.
 */
using System.Reflection;
using Microsoft.AspNetCore.Mvc.ApiExplorer;
using Microsoft.AspNetCore.Mvc.Controllers;
using Microsoft.OpenApi.Models;
using Swashbuckle.AspNetCore.SwaggerGen;

namespace Welletec.Plm.AppServer.WebApi.Attributes
{
    /// <summary>
    /// Removes from a version's Swagger document the operations whose action carries
    /// [IgnoreApiExceptVersionTo] without naming that version.
    /// </summary>
    public sealed class IgnoreApiExceptVersionToDocumentFilter : IDocumentFilter
    {
        public void Apply(OpenApiDocument swaggerDoc, DocumentFilterContext context)
        {
            foreach (var description in context.ApiDescriptions)
            {
                if (description.ActionDescriptor is not ControllerActionDescriptor action)
                    continue;
                var versions = action.MethodInfo.GetCustomAttributes<IgnoreApiExceptVersionToAttribute>()
                    .Select(a => a.Version.Version).ToList();
                var version = description.ApiVersion;
                // An operation is kept when its action has no such attribute, its description has
                // no version, or its version string is among the named ones.
                if (versions.Count == 0 || version == null || versions.Contains(version.ToString()))
                    continue;
                // The document key is the relative path with a leading slash and no trailing one,
                // e.g. api/items/ becomes /api/items. HttpMethod is parsed case-insensitively, so
                // GET matches OperationType.Get.
                if (swaggerDoc.Paths.TryGetValue("/" + description.RelativePath?.TrimEnd('/'), out var path)
                    && Enum.TryParse<OperationType>(description.HttpMethod, true, out var operation))
                {
                    path.Operations.Remove(operation);
                    if (path.Operations.Count == 0)
                        swaggerDoc.Paths.Remove("/" + description.RelativePath?.TrimEnd('/'));
                }
            }
        }
    }
}
