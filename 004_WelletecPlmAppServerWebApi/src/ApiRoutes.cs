namespace Welletec.Plm.AppServer.WebApi;

/// <summary>
/// Route templates: the unversioned form answers 1.0, the "V" form carries the version in the path.
/// </summary>
public static class ApiRoutes
{
    private const string Api = "api/";
    private const string VersionedApi = "api/v{version:apiVersion}/";

    public const string SSO = Api + "SSO";
    public const string VSSO = VersionedApi + "SSO";
    public const string Subscription = Api + "Subscription";
    public const string VSubscription = VersionedApi + "Subscription";
}
