/*
 * Caches Polynom API sessions per connection key and keeps a shared list of connections that
 * failed, so callers get null quickly instead of retrying a down server on every request. Both
 * GetOrCreateSession overloads check that failure list first, then return a cached session that is
 * still valid, or create one, store it and return it; a creation failure adds an entry to the
 * list, logs, and returns null. Two background loops started by the constructor run every five
 * seconds until Dispose cancels them. One reconnects listed failures and removes those that now
 * succeed; the other drops invalid sessions from the cache.
 */
using Welletec.Polynom.Api;
using ISession = Welletec.Polynom.Api.ISession;
using System.Collections.Concurrent;
using Welletec.Plm.AppServer.Service;
using Welletec.Plm.AppServer.Service.ProductKits;
using Welletec.Plm.Common.Exceptions;
using Welletec.Plm.Common.Log;

namespace Welletec.Plm.AppServer.Polynom
{
    public class PolynomSessionFactory : IDisposable
    {
        /// <summary>
        /// Appended to every connection string passed to SessionFactory.Create, both here and in
        /// the background refresher.
        /// </summary>
        private const string POLYNOM_LICENSE = ";License=<POLYNOM_LICENSE_KEY>";

        /// <summary>
        /// Keyed by ConnectionKey, so callers with equal keys share one session; reads and writes
        /// come from request threads and the cleaner loop at the same time.
        /// </summary>
        private readonly ConcurrentDictionary<string, ISession> _sessions = new ConcurrentDictionary<string, ISession>();

        private readonly Task _refresherTask;
        private readonly Task _sessionsCleanerTask;

        /// <summary>
        /// Holds entries for connections that failed to open; every read or write goes through
        /// _disconnectedServersInfoLock because List is not thread-safe.
        /// </summary>
        private readonly List<ConnectionServerInfo> _disconnectedServersInfo = new List<ConnectionServerInfo>();
        private readonly object _disconnectedServersInfoLock = new object();

        private readonly CancellationTokenSource _backgroundTasksCts = new CancellationTokenSource();

        public PolynomSessionFactory()
        {
            // Both loops start right away and run until Dispose cancels the shared token.
            _refresherTask = RunDisconnectedServersInfoRefresher(_backgroundTasksCts.Token);
            _sessionsCleanerTask = RunSessionsCleaner(_backgroundTasksCts.Token);
        }

        public void Dispose()
        {
            try
            {
                // Cancelling first makes both PeriodicTimer waits throw, so the Wait calls below
                // return instead of blocking; the exception they rethrow is swallowed. The token
                // source and tasks are disposed only after the loops have ended.
                _backgroundTasksCts.Cancel();
                try { _sessionsCleanerTask.Wait(); } catch { }
                try { _refresherTask.Wait(); } catch { }

                _backgroundTasksCts.Dispose();
                _sessionsCleanerTask.Dispose();
                _refresherTask.Dispose();

                // Sessions are disposed last, once no background loop can still be calling IsValid
                // on them.
                foreach (var session in _sessions.Values)
                {
                    session.Dispose();
                }
            }
            catch
            {

            }
        }

        public ISession GetOrCreateSession(PolynomCredentials credentials)
        {
            if (credentials?.ConnectionString == null)
            {
                return null;
            }

            // Any failure-list entry with the same ConnectionKey makes the call return null at
            // once, without trying to connect; the entry stays until the refresher manages to open
            // a test session, which happens on a five-second tick.
            lock (_disconnectedServersInfoLock)
            {
                if (_disconnectedServersInfo.Any(server => server is PolynomCredentialsConnectionInfo polynomCredentialsConnectionInfo
                    && polynomCredentialsConnectionInfo.Credentials != null
                    && polynomCredentialsConnectionInfo.Credentials.ConnectionKey.Equals(credentials.ConnectionKey)))
                {
                    return null;
                }
            }

            try
            {
                var connectionKey = credentials.ConnectionKey;
                if (_sessions.TryGetValue(connectionKey, out var session))
                {
                    // A cached session that is no longer valid is removed and replaced by a new
                    // one created below.
                    if (session.IsValid())
                    {
                        return session;
                    }
                    _sessions.TryRemove(connectionKey, out _);
                }

                session = SessionFactory.Create(credentials.ConnectionString + POLYNOM_LICENSE, credentials.IsWindowsAuthorization, credentials.Username, credentials.Password, true);
                _sessions.TryAdd(connectionKey, session);
                return session;
            }
            catch (Exception ex)
            {
                lock (_disconnectedServersInfoLock)
                {
                    // The wrapped fault is stored with the credentials so FindConnectionException
                    // can later give callers the cause, and so the refresher knows what to retry.
                    _disconnectedServersInfo.Add(new PolynomCredentialsConnectionInfo(credentials, PolynomConnectionFaultException.Create(ex)));
                }
                var errorMessage = $"Не удалось подключиться к серверу приложений POLYNOM MDM API Service. " +
                    $"База данных {credentials.LoodsmanDatabaseName}. " +
                    $"Строка подключения [{credentials.ConnectionString}], " +
                    $"пользователь [{credentials.Username}], " +
                    $"Windows авторизация [{credentials.IsWindowsAuthorization}]";
                var exception = new Exception(errorMessage, ex);
                Logger.LogException(exception);
                return null;
            }
        }

        public ISession GetOrCreateSession(PolynomSSOConnectionInfo connectionInfo)
        {
            if (connectionInfo?.ConnectionString == null)
            {
                return null;
            }

            // Unlike the credentials path, matching failed entries whose access token equals the
            // caller's current token are removed here, so this call tries to connect again. For
            // example, two failed entries for the key, one with this token and one with an older
            // token: the first is removed, one remains, and null is returned.
            lock (_disconnectedServersInfoLock)
            {
                var connectionInfoFromDeadList = _disconnectedServersInfo
                    .Where(server => server is SSOConnectionInfo ssoConnectionInfo
                    && ssoConnectionInfo.PolynomSSOConnectionInfo != null
                    && ssoConnectionInfo.PolynomSSOConnectionInfo.ConnectionKey.Equals(connectionInfo.ConnectionKey))
                    .Select(server => (SSOConnectionInfo)server).ToList();
                if (connectionInfoFromDeadList.Count != 0)
                {
                    var connectionsToRemoveFromDeadList = connectionInfoFromDeadList.Where(server => server.PolynomSSOConnectionInfo.LongTermToken.AccessToken.Equals(connectionInfo.LongTermToken.AccessToken)
                        )
                        .ToList();
                    _disconnectedServersInfo.RemoveAll(server => connectionsToRemoveFromDeadList.Contains(server));

                    if (connectionInfoFromDeadList.Count - connectionsToRemoveFromDeadList.Count > 0)
                    {
                        return null;
                    }
                }
            }

            try
            {
                var connectionKey = connectionInfo.ConnectionKey;
                if (_sessions.TryGetValue(connectionKey, out var session))
                {
                    if (session.IsValid())
                    {
                        return session;
                    }
                    _sessions.TryRemove(connectionKey, out _);
                }

                // SSO sessions are opened with the long-term access token instead of a user name
                // and password.
                session = SessionFactory.Create(connectionInfo.LongTermToken.AccessToken, connectionInfo.ConnectionString + POLYNOM_LICENSE, type: ClientType.MdmAuto);
                _sessions.TryAdd(connectionKey, session);
                return session;
            }
            catch (Exception ex)
            {
                lock (_disconnectedServersInfoLock)
                {
                    // The stored entry keeps the token that failed; that token decides which
                    // entries the check above removes on a later call.
                    _disconnectedServersInfo.Add(new SSOConnectionInfo(connectionInfo, PolynomConnectionFaultException.Create(ex)));
                }
                var errorMessage = $"Не удалось подключиться к серверу приложений POLYNOM MDM API Service с использованием токена ОСА. " +
                    $"База данных {connectionInfo.LoodsmanDatabase}. " +
                    $"Строка подключения [{connectionInfo.ConnectionString}], " +
                    $"идентификатор пользователя [{connectionInfo.UserSSOGuid}]";
                var exception = new Exception(errorMessage, ex);
                Logger.LogException(exception);
                return null;
            }
        }

        /// <summary>
        /// Returns the fault stored for the first failed entry with the same ConnectionKey, or null
        /// when there is none or credentials is null. The entry is gone once the refresher
        /// reconnects.
        /// </summary>
        public Exception FindConnectionException(PolynomCredentials credentials)
        {
            if (credentials != null)
            {
                lock (_disconnectedServersInfoLock)
                {
                    return _disconnectedServersInfo.FirstOrDefault(server => server is PolynomCredentialsConnectionInfo polynomCredentialsConnectionInfo
                        && polynomCredentialsConnectionInfo.Credentials != null
                        && polynomCredentialsConnectionInfo.Credentials.ConnectionKey.Equals(credentials.ConnectionKey))?.Exception;
                }
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Same lookup as the credentials overload, matched only against SSO entries.
        /// </summary>
        public Exception FindConnectionException(PolynomSSOConnectionInfo connectionInfo)
        {
            lock (_disconnectedServersInfoLock)
            {
                return _disconnectedServersInfo.FirstOrDefault(server => server is SSOConnectionInfo ssoConnectionInfo
                        && ssoConnectionInfo.PolynomSSOConnectionInfo != null
                        && ssoConnectionInfo.PolynomSSOConnectionInfo.ConnectionKey.Equals(connectionInfo.ConnectionKey))?.Exception;
            }
        }

        /// <summary>
        /// Each tick copies the failure list, tries to open a throwaway session for each entry, and
        /// then removes the entries that connected.
        /// </summary>
        private async Task RunDisconnectedServersInfoRefresher(CancellationToken token)
        {
            using var timer = new PeriodicTimer(TimeSpan.FromSeconds(5));
            while (await timer.WaitForNextTickAsync(token))
            {
                if (token.IsCancellationRequested)
                {
                    break;
                }

                var availableServers = new List<ConnectionServerInfo>();
                List<ConnectionServerInfo> disconnectedServersInfoSnapshot = new List<ConnectionServerInfo>();
                // The copy is made under the lock so the slow connection attempts below run
                // without holding it, and request threads are not blocked while a server is being
                // probed.
                lock (_disconnectedServersInfoLock)
                {
                    var origin = _disconnectedServersInfo;
                    var tmp = new List<ConnectionServerInfo>(origin.Count);
                    tmp.AddRange(origin);
                    disconnectedServersInfoSnapshot = tmp;
                }

                foreach (var disconnectedServer in disconnectedServersInfoSnapshot)
                {
                    try
                    {
                        if (disconnectedServer is PolynomCredentialsConnectionInfo polynomCredentialsConnectionInfo)
                        {
                            // The test session is disposed right after the check; only the
                            // failure-list entry is cleared, and the next GetOrCreateSession call
                            // opens its own session.
                            using var session = SessionFactory.Create(polynomCredentialsConnectionInfo.Credentials.ConnectionString + POLYNOM_LICENSE,
                                polynomCredentialsConnectionInfo.Credentials.IsWindowsAuthorization,
                                polynomCredentialsConnectionInfo.Credentials.Username,
                                polynomCredentialsConnectionInfo.Credentials.Password,
                                true);
                            if (session.IsValid())
                            {
                                availableServers.Add(disconnectedServer);
                            }
                        }
                        else if (disconnectedServer is SSOConnectionInfo ssoConnectionInfo)
                        {
                            using var session = SessionFactory.Create(ssoConnectionInfo.PolynomSSOConnectionInfo.LongTermToken.AccessToken,
                                ssoConnectionInfo.PolynomSSOConnectionInfo.ConnectionString + POLYNOM_LICENSE,
                                type: ClientType.MdmAuto);
                            if (session.IsValid())
                            {
                                availableServers.Add(disconnectedServer);
                            }
                        }
                        else
                        {
                            // This throw is caught by the empty catch below, so an entry of any
                            // other type is never marked available and stays on the list.
                            throw PolynomConnectionFaultException.Create(new Exception("Некорректный формат данных о подключении к ПОЛИНОМ:MDM"));
                        }
                    }
                    catch { }

                    if (token.IsCancellationRequested)
                    {
                        break;
                    }
                }

                // Removal matches by reference, since these entry classes do not override Equals.
                // Entries that failed again, or were added while probing ran, are left in place.
                lock (_disconnectedServersInfoLock)
                {
                    _disconnectedServersInfo.RemoveAll(server => availableServers.Contains(server));
                }
            }
        }

        /// <summary>
        /// Every five seconds, removes cache entries whose session reports itself invalid, so
        /// GetOrCreateSession does not have to find them first.
        /// </summary>
        private async Task RunSessionsCleaner(CancellationToken token)
        {
            using var timer = new PeriodicTimer(TimeSpan.FromSeconds(5));
            while (await timer.WaitForNextTickAsync(token))
            {
                if (token.IsCancellationRequested)
                {
                    break;
                }

                var notValidSessions = new List<KeyValuePair<string, ISession>>();
                // ToArray takes a snapshot so the scan is not affected by sessions added or
                // removed at the same moment. A session whose IsValid throws is left in the cache.
                foreach (var session in _sessions.ToArray())
                {
                    try
                    {
                        if (!session.Value.IsValid())
                        {
                            notValidSessions.Add(session);
                        }
                    }
                    catch { }

                    if (token.IsCancellationRequested)
                    {
                        break;
                    }
                }

                foreach (var session in notValidSessions)
                {
                    _sessions.TryRemove(session.Key, out _);
                }
            }
        }

        /// <summary>
        /// Base for failure-list entries; the stored fault is what FindConnectionException returns.
        /// </summary>
        private abstract class ConnectionServerInfo
        {
            public ConnectionServerInfo(Exception exception)
            {
                Exception = exception;
            }

            public Exception Exception { get; }
        }

        /// <summary>
        /// Failure entry for a login/password or Windows-authentication connection; its credentials
        /// are reused by the refresher to try again.
        /// </summary>
        private sealed class PolynomCredentialsConnectionInfo : ConnectionServerInfo
        {
            public PolynomCredentialsConnectionInfo(PolynomCredentials credentials, Exception exception) : base(exception)
            {
                Credentials = credentials;
            }

            public PolynomCredentials Credentials { get; }
        }

        /// <summary>
        /// Failure entry for a token-based connection; the refresher retries with the same access
        /// token that failed.
        /// </summary>
        private sealed class SSOConnectionInfo : ConnectionServerInfo
        {
            public SSOConnectionInfo(PolynomSSOConnectionInfo polynomSSOConnectionInfo, Exception exception) : base(exception)
            {
                PolynomSSOConnectionInfo = polynomSSOConnectionInfo;
            }

            public PolynomSSOConnectionInfo PolynomSSOConnectionInfo { get; }
        }
    }
}
