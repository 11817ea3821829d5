namespace Welletec.Plm.AppServer.Configuration;

/// <summary>
/// The address of the single sign-on service, from <see cref="SSOServiceOptions"/>.
/// </summary>
public sealed class SSOServiceConnectionConfiguration(SSOServiceOptions options)
{
    /// <summary>
    /// Throws InvalidOperationException when SSO_SERVICE_URL is not set or is not an absolute address.
    /// </summary>
    public string GetSSOServiceUrl()
    {
        var url = options?.SSO_SERVICE_URL;
        if (string.IsNullOrWhiteSpace(url) || !Uri.TryCreate(url, UriKind.Absolute, out _))
            throw new InvalidOperationException(
                $"Адрес сервиса ОСА не задан или задан неверно ({SSOServiceOptions.SECTION_NAME}:SSO_SERVICE_URL = '{url}')");
        return url.EndsWith('/') ? url : url + "/";
    }
}
