/*
 * Caches API sessions per connection string and database name. It also remembers servers that
 * failed to connect, so later requests for them return null at once instead of retrying.
 * GetOrCreateSession reuses a valid cached session, replaces an invalid one or creates a new one,
 * and records any failure with its exception. Two loops started by the constructor run every five
 * seconds: one retests failed servers and unlists those that answer, the other evicts invalid
 * sessions. Dispose stops both loops and disposes the cached sessions.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Welletec.Polynom.Api;
using Welletec.Plm.Common.Log;

namespace Welletec.Plm.AppServer.Polynom
{
    public class PolynomSessionFactory : IDisposable
    {
        private readonly Task _refresherTask;
        private readonly Task _sessionsCleanerTask;
        /// <summary>
        /// Session cache keyed by ConnectionString followed directly by LoodsmanDatabaseName; for
        /// example, "conn" and "db" give the key "conndb". The cleaner loop edits it alongside
        /// callers.
        /// </summary>
        private readonly ConcurrentDictionary<string, ISession> _sessions = new ConcurrentDictionary<string, ISession>();
        /// <summary>
        /// Servers whose connection attempt failed, each with its exception. Every access goes
        /// through _disconnectedServersInfoLock, since List is not thread-safe.
        /// </summary>
        private readonly List<ConnectionServerInfo> _disconnectedServersInfo = new List<ConnectionServerInfo>();
        private readonly object _disconnectedServersInfoLock = new object();
        private readonly CancellationTokenSource _backgroundTasksCts = new CancellationTokenSource();

        /// <summary>
        /// Suffix appended to every connection string handed to SessionFactory.Create, both for
        /// real sessions and for the refresher's test connections.
        /// </summary>
        private const string POLYNOM_LICENSE = ";License=LICENSE_KEY_PLACEHOLDER";
        public PolynomSessionFactory()
        {
            _refresherTask = RunDisconnectedServersInfoRefresher(_backgroundTasksCts.Token);

            _sessionsCleanerTask = RunSessionsCleaner(_backgroundTasksCts.Token);
        }

        /// <summary>
        /// Cancellation stops both timer loops, and the waits swallow the exceptions they end with.
        /// Only after that are the tasks, the token source and the cached sessions disposed. Any
        /// other exception is swallowed too.
        /// </summary>
        public void Dispose()
        {
            try
            {
                _backgroundTasksCts.Cancel();
                try
                {
                    _sessionsCleanerTask.Wait();
                }
                catch { }
                try
                {
                    _refresherTask.Wait();
                }
                catch { }
                _backgroundTasksCts.Dispose();
                _sessionsCleanerTask.Dispose();
                _refresherTask.Dispose();

                foreach (var session in _sessions.Values)
                {
                    session.Dispose();
                }
            }
            catch { }
        }

        public ISession GetOrCreateSession(PolynomCredentials credentials)
        {
            // A null credentials object or connection string yields null, with no attempt and no
            // recorded failure.
            if (credentials?.ConnectionString == null)
            {
                return null;
            }

            // A server still listed as failed for the same connection string and database gives
            // null without a new attempt. Only the refresher clears that state.
            lock (_disconnectedServersInfoLock)
            {
                if (_disconnectedServersInfo.Any(server => server.Credentials.ConnectionString.Equals(credentials.ConnectionString) && server.Credentials.LoodsmanDatabaseName.Equals(credentials.LoodsmanDatabaseName)))
                {
                    return null;
                }
            }

            try
            {
                if (_sessions.TryGetValue(credentials.ConnectionString + credentials.LoodsmanDatabaseName, out ISession session))
                {
                    // A cached session that is no longer valid is dropped, and the code falls
                    // through to create a replacement.
                    if (session.IsValid())
                    {

                        return session;
                    }
                    else
                    {
                        _sessions.TryRemove(credentials.ConnectionString + credentials.LoodsmanDatabaseName,
                            out _);
                    }
                }

                var newSession = SessionFactory.Create(credentials.ConnectionString + POLYNOM_LICENSE, credentials.IsWindowsAuthorization, credentials.Username, credentials.Password, true);
                _sessions.TryAdd(credentials.ConnectionString + credentials.LoodsmanDatabaseName, newSession);
                return newSession;
            }
            catch (Exception ex)
            {
                // The failure is stored with the exception from
                // PolynomConnectionFaultException.Create, so FindConnectionException can return
                // it. Calls for this server return null until the refresher sees it recover.
                lock (_disconnectedServersInfoLock)
                {
                    _disconnectedServersInfo.Add(new ConnectionServerInfo(credentials, PolynomConnectionFaultException.Create(ex)));
                }
                string message = $"Не удалось подключиться к серверу приложений POLYNOM MDM API Service. " +
                                 $"База данных {credentials.LoodsmanDatabaseName}." +
                                 $"Строка подключения [{credentials.ConnectionString}], " +
                                 $"пользователь [{credentials.Username}], " +
                                 $"Windows авторизация [{credentials.IsWindowsAuthorization}]";
                var detailedEx = new Exception(message, ex);
                Logger.LogException(detailedEx);
                return null;
            }
        }

        /// <summary>
        /// Returns the stored exception of the first failed entry matching both connection string
        /// and database name, or null when no entry matches.
        /// </summary>
        public Exception FindConnectionException(PolynomCredentials credentials)
        {
            lock (_disconnectedServersInfoLock)
            {
                return _disconnectedServersInfo
                    .FirstOrDefault(server => server.Credentials.ConnectionString.Equals(credentials.ConnectionString) && server.Credentials.LoodsmanDatabaseName.Equals(credentials.LoodsmanDatabaseName))
                    ?.Exception;
            }
        }

        /// <summary>
        /// Copies the failed list under the lock, then tests each entry outside it, so slow
        /// connects do not block callers. Entries with a valid test session are removed afterwards.
        /// Test sessions are disposed at once, and a throwing test leaves its entry listed.
        /// </summary>
        private async Task RunDisconnectedServersInfoRefresher(CancellationToken token)
        {
            using var timer = new PeriodicTimer(TimeSpan.FromSeconds(5));
            // When the token is cancelled, WaitForNextTickAsync throws OperationCanceledException,
            // which ends the task.
            while (await timer.WaitForNextTickAsync(token))
            {
                if (token.IsCancellationRequested)
                {
                    break;
                }

                var availableServers = new List<ConnectionServerInfo>();

                var disconnectedServersInfo = new List<ConnectionServerInfo>();
                lock (_disconnectedServersInfoLock)
                {
                    disconnectedServersInfo = _disconnectedServersInfo.ToList();
                }

                foreach (var server in disconnectedServersInfo)
                {
                    try
                    {
                        using var connectionTest = SessionFactory.Create(server.Credentials.ConnectionString + POLYNOM_LICENSE, server.Credentials.IsWindowsAuthorization,
                                    server.Credentials.Username, server.Credentials.Password, true);
                        if (connectionTest.IsValid())
                        {
                            availableServers.Add(server);
                        }
                    }
                    catch { }
                    if (token.IsCancellationRequested)
                    {
                        break;
                    }
                }

                lock (_disconnectedServersInfoLock)
                {
                    // ConnectionServerInfo does not override Equals, so Contains matches only the
                    // entries copied earlier. Entries added in the meantime stay listed.
                    _disconnectedServersInfo.RemoveAll(server => availableServers.Contains(server));
                }
            }
        }

        /// <summary>
        /// Checks each cached session against a snapshot of the dictionary and removes the invalid
        /// ones. A session whose IsValid throws stays in the cache.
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

                var invalidSessions = new List<KeyValuePair<string, ISession>>();
                foreach (var session in _sessions.ToArray())
                {
                    try
                    {
                        if (!session.Value.IsValid())
                        {
                            invalidSessions.Add(session);
                        }
                    }
                    catch { }

                    if (token.IsCancellationRequested)
                    {
                        break;
                    }
                }

                foreach (var session in invalidSessions)
                {
                    _sessions.TryRemove(session.Key, out _);
                }
            }
        }

        /// <summary>
        /// Pairs failed credentials with the exception from the attempt; both are fixed at
        /// construction.
        /// </summary>
        private class ConnectionServerInfo
        {
            public ConnectionServerInfo(PolynomCredentials credentials, Exception exception)
            {
                Credentials = credentials;
                Exception = exception;
            }

            public PolynomCredentials Credentials { get; }

            public Exception Exception { get; }
        }
    }
}
