namespace Welletec.Plm.AppServer.WebApi;

/// <summary>
/// API version strings for [ApiVersion], [MapToApiVersion], [TestCoverage] and [IgnoreApiExceptVersionTo].
/// </summary>
public static class ApiVersions
{
    public const string V1 = "1.0";
    public const string V2 = "2.0";
    public const string V3 = "3.0";
    public const string V4 = "4.0";
    public const string V5 = "5.0";

    public const string V1_0 = V1;
    public const string V2_0 = V2;
    public const string V3_0 = V3;
    public const string V4_0 = V4;
    public const string V5_0 = V5;
}
