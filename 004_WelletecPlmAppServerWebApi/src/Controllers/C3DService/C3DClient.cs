using Microsoft.Extensions.Primitives;
using Microsoft.Net.Http.Headers;
using System.Net.Http.Json;
using System.Text.Json;
using Welletec.Plm.AppServer.WebApi.DTO;

namespace Welletec.Plm.AppServer.WebApi.Controllers.C3DService;

using Microsoft.AspNetCore.Http;
using System.Net;
using Welletec.Plm.AppServer.WebApi.DTO.C3DClient;

/// <summary>
/// HTTP-клиент для обращения к API сервиса С3D
/// </summary>
public class C3DClient
{
    /// <summary>
    /// Requests use relative URIs, so this client needs a BaseAddress. Without one, SendAsync
    /// throws, and the callers below turn that into 500.
    /// </summary>
    private readonly HttpClient _httpClient;

    public C3DClient(HttpClient httpClient)
    {
        _httpClient = httpClient;
    }

    /// <summary>
    /// Получить модели из кэша в рабочей области
    /// </summary>
    /// <param name="httpContext">Контекст текущего запроса</param>
    /// <param name="args">Практичная форма параметров API</param>
    /// <param name="uuid">Идентификатор модели в рабочей области</param>
    public async Task<HttpStatusCode> AddListModelsToWorkspace(HttpContext httpContext,
        AddListModelsToWorkspaceInputDto args, Guid uuid)
    {
        // Every exception, including network failures and timeouts, ends as 500 instead of
        // propagating to the controller.
        try
        {
            using var requestMessage =
                new HttpRequestMessage(HttpMethod.Post, $"sessions/workspaces/{uuid}/models");
            requestMessage.Content = JsonContent.Create(args);
            ProxyAuthorizationHeader(httpContext, requestMessage);
            var response = await _httpClient.SendAsync(requestMessage);

            // Any status other than 200 from the geometry service, such as 401 or 500, becomes
            // NotFound. Callers cannot tell these cases apart.
            return response.StatusCode switch
            {
                HttpStatusCode.OK => HttpStatusCode.OK,
                _ => HttpStatusCode.NotFound
            };
        }
        catch (Exception)
        {
            return HttpStatusCode.InternalServerError;
        }
    }

    /// <summary>
    /// Удалить модели из кэша в рабочей области
    /// </summary>
    /// <param name="httpContext">Контекст текущего запроса</param>
    /// <param name="models">Практичная форма параметров API</param>
    /// <param name="uuid">Идентификатор модели в рабочей области</param>
    public async Task<HttpStatusCode> DelListModelsToWorkspace(HttpContext httpContext,
        DelListModelsToWorkspaceInputDto models, Guid uuid)
    {
        try
        {
            using var requestMessage =
                new HttpRequestMessage(HttpMethod.Delete, $"sessions/workspaces/{uuid}/models");
            // The model list goes in the body of the DELETE request, because the route carries
            // only the workspace id.
            requestMessage.Content = JsonContent.Create(models);
            ProxyAuthorizationHeader(httpContext, requestMessage);
            var response = await _httpClient.SendAsync(requestMessage);

            return response.StatusCode switch
            {
                HttpStatusCode.OK => HttpStatusCode.OK,
                _ => HttpStatusCode.NotFound
            };
        }
        catch (Exception)
        {
            return HttpStatusCode.InternalServerError;
        }
    }

    /// <summary>
    /// Получение списка наборов уточнений для модели
    /// </summary>
    /// <param name="httpContext">Контекст текущего запроса</param>
    /// <param name="store">Имя хранилища модели</param>
    /// <param name="path">Путь до модели в хранилище</param>
    /// <returns>Результат выполнения запроса</returns>
    public async Task<GetEmbodimentsOutput> GetEmbodimentsAsync(HttpContext httpContext, string store, string path)
    {
        try
        {
            const string apiAddress = "cache/models/embodiments";
            using var requestMessage =
                new HttpRequestMessage(HttpMethod.Get, $"{apiAddress}?store={Uri.EscapeDataString(store)}&path={Uri.EscapeDataString(path)}");
            ProxyAuthorizationHeader(httpContext, requestMessage);
            var response = await _httpClient.SendAsync(requestMessage);
            // The body is read before the status is checked, so the service's error text can be
            // kept as ErrorMessage.
            var stringContent = await response.Content.ReadAsStringAsync();

            var output = new GetEmbodimentsOutput { StatusCode = response.StatusCode };

            if (response.StatusCode == HttpStatusCode.OK)
            {
                // Without options, property matching is case-sensitive. The JSON literal null
                // gives OK with null Data. Malformed JSON throws and ends as 500 with the
                // exception message.
                output.Data = JsonSerializer.Deserialize<EmbodimentNode>(stringContent);
            }
            else
            {
                output.ErrorMessage = stringContent.ToString();
            }

            return output;
        }
        catch (Exception ex)
        {
            return new GetEmbodimentsOutput
            {
                ErrorMessage = ex.Message,
                StatusCode = HttpStatusCode.InternalServerError
            };
        }
    }

    /// <summary>
    /// Добавить заголовки авторизации в запрос
    /// </summary>
    /// <param name="httpContext">Контекст текущего запроса</param>
    /// <param name="requestMessage">Заголовки текущего запроса</param>
    private static void ProxyAuthorizationHeader(HttpContext httpContext, HttpRequestMessage requestMessage)
    {
        // If the incoming request has no Authorization header, the outgoing request is sent
        // without one.
        if (!httpContext.Request.Headers.TryGetValue(HeaderNames.Authorization, out var authorizationHeader))
            return;

        // The header is removed first so it is never duplicated. It is then added without
        // validation, so every incoming value is forwarded as is.
        requestMessage.Headers.Remove(HeaderNames.Authorization);
        requestMessage.Headers.TryAddWithoutValidation(HeaderNames.Authorization, authorizationHeader.ToArray());
    }
}
