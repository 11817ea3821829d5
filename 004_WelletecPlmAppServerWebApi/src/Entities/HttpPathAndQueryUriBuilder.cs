/*
 * Builds a relative path-and-query string from a resource path and optional key/value parameters,
 * percent-encoding each key and value. Both public overloads feed the private one, which lets
 * UriBuilder assemble the URI and then strips the leading slash. For example, path "api/items"
 * with ("q", "a b") gives "api/items?q=a%20b".
 */
namespace Welletec.Plm.AppServer.WebApi.Entities;

public static class HttpPathAndQueryUriBuilder
{
    /// <summary>
    /// Формирует URI на основе адреса ресурса и параметров.
    /// </summary>
    /// <param name="path">Путь ресурса.</param>
    /// <param name="urlParameters">Параметры.</param>
    public static string CreateRequestUri(string path, Dictionary<string, string> urlParameters = null)
    {
        // A null dictionary is passed on as null, which produces a path with no query string.
        var paramTuples = urlParameters?.Select(kvp => (kvp.Key, kvp.Value));
        return CreateRequestUri(path, paramTuples);
    }

    public static string CreateRequestUri(string path, params (string Key, string Value)[] urlParameters)
    {
        return CreateRequestUri(path, urlParameters.AsEnumerable());
    }

    private static string CreateRequestUri(string path, IEnumerable<(string Key, string Value)>? urlParameters = null)
    {
        ArgumentNullException.ThrowIfNull(path, nameof(path));
        var uriBuilder = new UriBuilder()
        {
            Path = path
        };

        if (urlParameters != null && urlParameters.Any())
        {
            var paramList = new List<string>();
            foreach (var (Key, Value) in urlParameters)
            {
                var key = Key;
                var value = Value;

                // Pairs with a null key are dropped, and a null value becomes empty, so ("k",
                // null) gives "k=".
                if (key != null)
                {
                    var encodedKey = Uri.EscapeDataString(key);
                    var encodedValue = value != null ? Uri.EscapeDataString(value) : string.Empty;
                    paramList.Add($"{encodedKey}={encodedValue}");
                }
            }

            uriBuilder.Query = string.Join("&", paramList);
        }

        // Удаляем начальный слеш, так как Uri.PathAndQuery возвращает его.
        return uriBuilder.Uri.PathAndQuery.TrimStart('/');
    }
}
