namespace Welletec.Plm.AppServer.WebApi.Logic;

/// <summary>
/// An API version the Swagger documents are built for ("1.0" ... "5.0").
/// </summary>
public sealed class SwaggerApiVersion
{
    public static IReadOnlyList<SwaggerApiVersion> All { get; } =
    [
        new(ApiVersions.V1), new(ApiVersions.V2), new(ApiVersions.V3), new(ApiVersions.V4), new(ApiVersions.V5)
    ];

    public string Version { get; }

    public SwaggerApiVersion(string version)
    {
        Version = version;
    }

    /// <summary>
    /// The version a controller without [ApiVersion] answers to.
    /// </summary>
    public static SwaggerApiVersion GetDefault() => All[0];
}
