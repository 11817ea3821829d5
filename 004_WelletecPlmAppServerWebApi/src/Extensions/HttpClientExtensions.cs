/*
 * Adds DELETE calls that carry a JSON body, in async and blocking forms. Both go through
 * BuildDeleteRequest, which serializes the DTO with default JsonSerializer options into a UTF-8
 * application/json body.
 */
using System.Net.Http.Json;
using System.Text;
using System.Text.Json;

namespace Welletec.Plm.AppServer.WebApi.Extensions;

internal static class HttpClientExtensions
{
    public static async Task<HttpResponseMessage> DeleteAsJsonAsync<TDto>(this HttpClient client, string uri, TDto dto)
    {
        var request = BuildDeleteRequest(client.BaseAddress, uri, dto);
        return await client.SendAsync(request);
    }

    public static HttpResponseMessage DeleteAsJson<TDto>(this HttpClient client, string uri, TDto dto)
    {
        var request = BuildDeleteRequest(client.BaseAddress, uri, dto);
        return client.Send(request);
    }

    private static HttpRequestMessage BuildDeleteRequest<TDto>(Uri? baseAddress, string uri, TDto dto)
    {
        // The client must have a BaseAddress; without one this throws ArgumentNullException, even
        // if uri is absolute.
        ArgumentNullException.ThrowIfNull(baseAddress);
        ArgumentNullException.ThrowIfNull(uri);
        var jsonContent = JsonSerializer.Serialize(dto);
        // The URI is plain string concatenation, so the caller supplies the separators. A base
        // ending in "/api/" plus "items/1" gives "/api/items/1" under that host, while a base
        // without the trailing slash runs the segments together.
        return new HttpRequestMessage
        {
            Method = HttpMethod.Delete,
            RequestUri = new Uri(baseAddress + uri),
            Content = new StringContent(jsonContent, Encoding.UTF8, "application/json")
        };
    }
}
