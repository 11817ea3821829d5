/*
 * Forwards an incoming ASP.NET Core request to the WRPC service and streams the reply back to the
 * caller. SendProxyMethod sets the UriBuilder's path to "wrpc/" plus the caught path and keeps the
 * original query string. It then builds an outgoing message by copying the method, body and
 * headers, sends it, and writes the upstream status, headers and body onto the current response.
 * The UriBuilder is a single field, and each call overwrites its path and query.
 */
using Welletec.Plm.AppServer.WebApi.Utilities;

namespace Welletec.Plm.AppServer.WebApi.Controllers.Wrpc;

/// <summary>
///  Client для проксирования запросов к сервису WRPC
/// </summary>
public class WrpcClient
{
    private readonly IHttpClientFactory _httpClientFactory;
    private readonly UriBuilder _uriBuilder;

    public WrpcClient(IHttpClientFactory httpClientFactory, UriBuilderFactory uriBuilderFactory)
    {
        _httpClientFactory = httpClientFactory;
        _uriBuilder = uriBuilderFactory.CreateForWrpcUriBuilder();
    }

    public async Task SendProxyMethod(HttpContext context, string path)
    {
        _uriBuilder.Path = "wrpc/" + path;
        _uriBuilder.Query = context.Request.QueryString.Value;
        using (HttpClient httpClient = _httpClientFactory.CreateClient())
        {
            using (HttpRequestMessage targetRequestMessage = CreateTargetMessage(context, _uriBuilder.Uri))
            {
                // ResponseHeadersRead lets the body stream to the client without being buffered
                // first. RequestAborted cancels the upstream call if the caller disconnects.
                using (HttpResponseMessage responseMessage =
                       await httpClient.SendAsync(targetRequestMessage, HttpCompletionOption.ResponseHeadersRead,
                           context.RequestAborted))
                {
                    // The status and headers must be set before any body bytes are written,
                    // because writing the body starts the response.
                    context.Response.StatusCode = (int)responseMessage.StatusCode;
                    CopyHeadersFromTargetResponse(context, responseMessage);
                    await responseMessage.Content.CopyToAsync(context.Response.Body);
                }
            }
        }
    }

    private HttpRequestMessage CreateTargetMessage(HttpContext context, Uri targetUri)
    {
        var requestMessage = new HttpRequestMessage();
        CopyFromOriginalRequestContentAndHeaders(context, requestMessage);

        requestMessage.RequestUri = targetUri;
        // Replaces the Host header copied from the original request with the target's host.
        requestMessage.Headers.Host = targetUri.Host;
        requestMessage.Method = GetMethod(context.Request.Method);

        return requestMessage;
    }

    private void CopyFromOriginalRequestContentAndHeaders(HttpContext context, HttpRequestMessage requestMessage)
    {
        var requestMethod = context.Request.Method;

        // GET and DELETE are sent without a body. Every other method streams the original request
        // body as content.
        if (!HttpMethods.IsGet(requestMethod) &&
            !HttpMethods.IsDelete(requestMethod))
        {
            var streamContent = new StreamContent(context.Request.Body);
            requestMessage.Content = streamContent;
        }

        foreach (var header in context.Request.Headers)
        {
            // Headers that are rejected as request headers, such as Content-Type, are retried as
            // content headers. If there is no content, as with GET, they are dropped.
            if (!requestMessage.Headers.TryAddWithoutValidation(header.Key, header.Value.ToArray()))
            {
                requestMessage.Content?.Headers.TryAddWithoutValidation(header.Key, header.Value.ToArray());
            }
        }
    }

    private void CopyHeadersFromTargetResponse(HttpContext context, HttpResponseMessage responseMessage)
    {
        foreach (var header in responseMessage.Headers)
        {
            context.Response.Headers[header.Key] = header.Value.ToArray();
        }

        foreach (var header in responseMessage.Content.Headers)
        {
            context.Response.Headers[header.Key] = header.Value.ToArray();
        }

        // Dropping the upstream framing header lets this server choose its own transfer encoding
        // for the copied body.
        context.Response.Headers.Remove("transfer-encoding");
    }

    private static HttpMethod GetMethod(string method)
    {
        if (HttpMethods.IsGet(method)) return HttpMethod.Get;
        if (HttpMethods.IsPost(method)) return HttpMethod.Post;
        if (HttpMethods.IsPut(method)) return HttpMethod.Put;
        if (HttpMethods.IsDelete(method)) return HttpMethod.Delete;

        // Any other verb, such as PATCH or OPTIONS, is passed through by name.
        return new HttpMethod(method);
    }
}
