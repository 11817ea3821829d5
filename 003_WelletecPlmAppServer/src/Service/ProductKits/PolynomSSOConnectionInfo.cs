using Welletec.Plm.AppServer.Service.Authentication;

namespace Welletec.Plm.AppServer.Service.ProductKits;

/// <summary>
/// How a user signed on through SSO reaches the MDM server of their product kit: server, database, connection
/// string and the user's long-term token. Sessions of the same user, server and database share a ConnectionKey.
/// </summary>
public sealed class PolynomSSOConnectionInfo
{
    public Guid UserSSOGuid { get; set; }

    public string Database { get; set; }

    public string LoodsmanDatabase { get; set; }

    public string ServerAddress { get; set; }

    public int? ServerPort { get; set; }

    public string ConnectionString { get; set; }

    public LongTermTokenInfo LongTermToken { get; set; }

    public string ConnectionKey => $"{ServerAddress}:{ServerPort}/{Database}/{UserSSOGuid:D}".ToLowerInvariant();
}
