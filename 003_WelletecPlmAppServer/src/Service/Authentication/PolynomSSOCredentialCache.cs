using System.Collections.Concurrent;
using Welletec.Plm.AppServer.Service.ProductKits;

namespace Welletec.Plm.AppServer.Service.Authentication;

/// <summary> The MDM credentials of the sessions signed on through SSO, by session id. </summary>
public sealed class PolynomSSOCredentialCache
{
    private readonly ConcurrentDictionary<string, PolynomSSOConnectionInfo> _credentials = new();

    public bool TryGet(string sessionId, out PolynomSSOConnectionInfo connectionInfo) =>
        _credentials.TryGetValue(sessionId, out connectionInfo);

    public void Set(string sessionId, PolynomSSOConnectionInfo connectionInfo) => _credentials[sessionId] = connectionInfo;

    public void Remove(string sessionId) => _credentials.TryRemove(sessionId, out _);
}
