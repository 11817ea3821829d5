/*
 * Marks Swagger operations whose controller action, or whose controller, carries
 * LoodsmanAuthAnonymousAttribute. A first pass over the API descriptions builds a set of
 * normalized route paths. If that set is empty, the document is left untouched. Otherwise one root
 * tag is added, and a second pass over the document's paths changes each matching operation: it
 * prefixes the summary with the lock sign, attaches the tag, prepends the warning text to the
 * description and sets an x-loodsman-anonymous extension, which makes later runs skip operations
 * already marked.
 */
using Welletec.Plm.AppServer.WebApi.Attributes;
using Microsoft.AspNetCore.Mvc.ApiExplorer;
using Microsoft.AspNetCore.Mvc.Controllers;
using Microsoft.OpenApi.Any;
using Microsoft.OpenApi.Models;
using Swashbuckle.AspNetCore.SwaggerGen;

namespace Welletec.Plm.AppServer.Swagger.DocumentFilters;

/// <summary>
/// Фильтр документа, добавляющий пометку для эндпоинтов без аутентификации
/// </summary>
public sealed class LoodsmanAuthAnonymousDocumentFilter : IDocumentFilter
{
    private const string ANONYMOUS_TAG = "🔓 Anonymous";
    private const string SUMMARY_PREFIX = "🔓";
    private const string WARNING_DESCRIPTION = "**Внимание:** Данная конечная точка не требует аутентификации ЛОЦМАН:PLM. " +
        "Заголовок `Authorization` (если передан) не валидируется и передается далее как есть. " +
        "Это позволяет использовать собственные механизмы авторизации или проксировать запросы.";

    /// <inheritdoc />
    public void Apply(OpenApiDocument swaggerDoc, DocumentFilterContext context)
    {
        // Сначала собираем список путей, которые не требуют аутентификации, из ApiDescription
        var anonymousPaths = new HashSet<string>();

        foreach (var apiDescription in context.ApiDescriptions)
        {
            // Descriptors that are not controller actions have no MethodInfo or controller type to
            // inspect, so they are skipped.
            if (apiDescription.ActionDescriptor is not ControllerActionDescriptor descriptor)
                continue;

            // Проверяем атрибут на самом методе или на контроллере
            var methodIsAnonymous = descriptor.MethodInfo
                .GetCustomAttributes(typeof(LoodsmanAuthAnonymousAttribute), true)
                .Any();

            // The inherit flag true also finds the attribute on base controller classes, where the
            // attribute's usage allows inheritance.
            var controllerIsAnonymous = descriptor.ControllerTypeInfo
                .GetCustomAttributes(typeof(LoodsmanAuthAnonymousAttribute), true)
                .Any();

            if (!methodIsAnonymous && !controllerIsAnonymous)
                continue;

            // Нормализуем путь для сравнения (убираем завершающий слэш)
            var normalizedPath = "/" + apiDescription.RelativePath.TrimEnd('/');
            // RelativePath has no leading slash, while Swagger path keys start with one, so a
            // slash is added; for example "api/files/" becomes "/api/files".
            anonymousPaths.Add(normalizedPath);
        }

        if (anonymousPaths.Count == 0)
            return;

        // Добавляем тег в корень документа
        swaggerDoc.Tags.Add(new OpenApiTag
        {
            Name = ANONYMOUS_TAG,
            Description = "Конечные точки, доступные без аутентификации ЛОЦМАН:PLM. Заголовки авторизации не проверяются и проксируются как есть."
        });

        // Теперь помечаем нужные операции
        foreach (var path in swaggerDoc.Paths)
        {
            // Matching is by path alone, so every operation under a matched path is marked,
            // whatever its HTTP method.
            var normalizedPath = path.Key.TrimEnd('/');
            if (!anonymousPaths.Contains(normalizedPath))
                continue;

            foreach (var operation in path.Value.Operations)
            {
                var op = operation.Value;

                if (op.Extensions.ContainsKey("x-loodsman-anonymous"))
                    continue;

                // An empty summary becomes just the sign, while "Get file" becomes "🔓 Get file".
                op.Summary = string.IsNullOrEmpty(op.Summary)
                    ? SUMMARY_PREFIX
                    : $"{SUMMARY_PREFIX} {op.Summary}";

                // Tags may be null on an operation, so the list is created before the tag is
                // added.
                op.Tags ??= new List<OpenApiTag>();
                op.Tags.Add(new OpenApiTag { Name = ANONYMOUS_TAG });

                op.Description = string.IsNullOrEmpty(op.Description)
                    ? WARNING_DESCRIPTION
                    : $"{WARNING_DESCRIPTION}\n\n{op.Description}";

                op.Extensions["x-loodsman-anonymous"] = new OpenApiBoolean(true);
            }
        }
    }
}
