namespace Welletec.Plm.AppServer.Service.Authentication;

/// <summary>
/// The claims of an SSO token that bind it to a user and a product kit. Guid.Empty as ProductKitGuid: the
/// token is bound to no kit.
/// </summary>
public sealed class JwtTokenUserClaims
{
    public Guid UserSSOGuid { get; set; }

    public Guid ProductKitGuid { get; set; }

    public string ProductKitTimestamp { get; set; }
}
