namespace Welletec.Plm.AppServer.Service.Authentication;

/// <summary>
/// Which token refresher serves a sign-on: the SSO user and the database. Names compare without case.
/// </summary>
public readonly record struct AuthSessionCacheKey(Guid UserSSOGuid, string Database)
{
    public bool Equals(AuthSessionCacheKey other) =>
        UserSSOGuid == other.UserSSOGuid && string.Equals(Database, other.Database, StringComparison.OrdinalIgnoreCase);

    public override int GetHashCode() =>
        HashCode.Combine(UserSSOGuid, StringComparer.OrdinalIgnoreCase.GetHashCode(Database ?? ""));
}
