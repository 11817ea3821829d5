namespace Welletec.Plm.AppServer.WebApi;

/// <summary>
/// Swagger group names for [Tags].
/// </summary>
public static class Tags
{
    public const string SSO = "SSO";
    public const string Subscription = "Subscription";
}
