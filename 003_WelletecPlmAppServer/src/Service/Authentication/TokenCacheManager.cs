using System.Collections.Concurrent;
using Welletec.Plm.AppServer.Service.ProductKits;
using Microsoft.Extensions.Logging;

namespace Welletec.Plm.AppServer.Service.Authentication;

/// <summary>
/// Отдельный класс-данные для session token refresher.
/// </summary>
public class SessionTokenRefresher
{
    /// <summary>
    /// Сессия клиента.
    /// </summary>
    public ClientSession Session { get; set; }
    /// <summary>
    /// Задача обновления токена для сессии.
    /// </summary>
    public Task RefresherTask { get; set; }
    /// <summary>
    /// Источник токена отмены, используемый для остановки refresher-задачи сессии.
    /// </summary>
    public CancellationTokenSource CancellationTokenSource { get; internal set; }
}

/// <summary>
/// Менеджер кеша JW-токенов сессий. Держит период обновления sso-токена доступа к PLM, имеет фоновый очиститель кеша неиспользуемых сессий.
/// </summary>
public class TokenCacheManager : IDisposable
{
    /// <summary>
    /// Период очистки неактивных сессий из кэша токенов.
    /// </summary>
    private static readonly TimeSpan CleanerTimeout = TimeSpan.FromMinutes(10);
    /// <summary>
    /// Период попытки обновления SSO-токена.
    /// </summary>
    private static readonly TimeSpan ReTryTimeout = TimeSpan.FromMinutes(2);
    /// <summary>
    /// Количество попыток обновления SSO-токена.
    /// </summary>
    private static int ReTryAttemptsCount = 5;
    private static readonly CancellationTokenSource cancellationTokenSource = new();
    /// <summary>
    /// Основной кеш токенов, содержащий информацию о сессиях клиентов.
    /// </summary>
    private readonly ConcurrentDictionary<AuthSessionCacheKey, SessionTokenRefresher> _tokenCache = new();

    private readonly SessionManager _sessionManager;
    private readonly PolynomSSOCredentialCache _polynomSSOCredentialCache;
    private readonly OsaApiClient _osaApiClient;
    private readonly ILogger<TokenCacheManager> _logger;
    private Task _cacheCleanerTask;
    private readonly CancellationTokenSource _cleanerCts = new();
    
    public TokenCacheManager(SessionManager sessionManager, PolynomSSOCredentialCache polynomSSOCredentialCache, OsaApiClient osaApiClient, 
        ILogger<TokenCacheManager> logger)
    {
        _sessionManager = sessionManager;
        _polynomSSOCredentialCache = polynomSSOCredentialCache;
        _osaApiClient = osaApiClient;
        _logger = logger;
        // The cleaner starts with the instance, and its first pass runs ten minutes later.
        StartCacheCleaner();
    }

    /// <summary>
    /// Добавляет новый токен SSO к сессии клиента, создает задачу для периодического его обновления.
    /// </summary>
    /// <param name="cacheKey">Ключ кеширования.</param>
    /// <param name="session">Сессия клиента, к которой добавляется SSO-токен.</param>
    public SessionTokenRefresher GetOrAddSessionTokenRefresher(AuthSessionCacheKey cacheKey, ClientSession session)
    {
        // An existing entry is reused only while its session is active. Otherwise it is removed
        // and cleaned up, and a new entry is built for the session passed in.
        if (_tokenCache.TryGetValue(cacheKey, out var existingToken))
        {
            if (_sessionManager.IsSessionActive(existingToken.Session))
                return existingToken;

            RemoveSessionToken(cacheKey);
        }

        var sessionTaskCancellationSource = new CancellationTokenSource();
        var newSessionRefresher = new SessionTokenRefresher
        {
            Session = session,
            RefresherTask = RunLongTermTokenRefresher(session.Id, sessionTaskCancellationSource.Token),
            CancellationTokenSource = sessionTaskCancellationSource
        };

        _tokenCache.TryAdd(cacheKey, newSessionRefresher);
        return newSessionRefresher;
    }

    /// <summary>
    /// Удаляет сессию клиента из системы, если ее ключ присутствует.
    /// </summary>
    /// <param name="cacheKey">Ключ кеширования для поиска сессии клиента.</param>
    public void RemoveSessionToken(AuthSessionCacheKey cacheKey)
    {
        // Only the caller whose TryRemove succeeds runs the cleanup, so each entry is cleaned up
        // at most once.
        if (_tokenCache.TryRemove(cacheKey, out var existingSession))
        {
            // The cleanup is not awaited, so removal returns without waiting for the refresher to
            // stop.
            _ = RunSessionInfoCleaner(existingSession);
        }
    }


    /// <summary>
    /// Запускает периодическую очистку неактивных сессий из кэша.
    /// </summary>
    private void StartCacheCleaner()
    {
        _cacheCleanerTask = RunTokenCacheCleaner(CleanerTimeout, _cleanerCts.Token);
    }

    /// <summary>
    /// Остановливает периодическую очистку неактивных сессий из кэша.
    /// </summary>
    private void StopCacheCleaner()
    {
        _cleanerCts?.Cancel();
        try
        { _cacheCleanerTask?.Wait(); }
        catch { }
    }

    /// <summary>
    /// Фоновая задача, вызывающая автоматическую очистку неактивных сессий из кеша с заданной периодичностью.
    /// </summary>
    private async Task RunTokenCacheCleaner(TimeSpan interval, CancellationToken token)
    {
        using var timer = new PeriodicTimer(interval);
        
        while (await timer.WaitForNextTickAsync(token))
        {
            if (token.IsCancellationRequested)
                break;
                
            try
            {
                // This method logs its own errors, so a failed pass never ends the cleaner loop.
                CleanInactiveSessions();
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Ошибка при очистке кэша токенов");
            }
        }
    }

    /// <summary>
    /// Очищает кеш от сессий клиентов, которые давно отключились.
    /// </summary>
    private void CleanInactiveSessions()
    {
        try
        {
            var activeSessionIds = new HashSet<string>(
                _sessionManager.GetAllSessions()
                    .Where(_sessionManager.IsSessionActive)
                    .Select(s => s.Id));

            // Keys are collected into a list first and removed afterwards. An entry is dropped
            // when its session is missing from the active set.
            var keysToRemove = _tokenCache
                .Where(kvp => !activeSessionIds.Contains(kvp.Value.Session.Id))
                .Select(kvp => kvp.Key)
                .ToList();

            foreach (var key in keysToRemove)
            {
                RemoveSessionToken(key);
            }
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Ошибка при очистке неактивных сессий из кэша");
        }
    }

    /// <summary>
    /// Фоновая задача, отвечающая за обновление долгосрочного токена доступа (Access-token). Время жизни долгосрочного токена в секундах.
    /// </summary>
    private async Task RunLongTermTokenRefresher(string sessionId, CancellationToken token)
    {
        if (_osaApiClient.CanCreateSecurityKey().IsFailure)
        {
            return;
        }
        
        // The first refresh attempt happens two minutes after the session is registered.
        using var timer = new PeriodicTimer(ReTryTimeout);
        // This counts consecutive failures, starting at 5. Any success resets it.
        var reTryAttemptsCount = ReTryAttemptsCount;
        
        // The wait is evaluated before the count test, so after the last failure the loop still
        // waits one more period. Cancellation ends the task through OperationCanceledException.
        while (await timer.WaitForNextTickAsync(token) && reTryAttemptsCount > 0)
        {
            if (token.IsCancellationRequested)
                break;
                
            int expiresIn;
            
            try
            {
                var operationResult = await RefreshClientToken(sessionId);
                expiresIn = operationResult;
                if (expiresIn > 0)
                {
                    // The next refresh is scheduled at 95% of the token lifetime. For example,
                    // 3600 s gives 3420 s. The cast truncates, so 1 s gives a zero period, which
                    // PeriodicTimer rejects; that exception is handled as a failed attempt.
                    timer.Period = TimeSpan.FromSeconds((int)(expiresIn * 0.95));
                    reTryAttemptsCount = TokenCacheManager.ReTryAttemptsCount;
                    _sessionManager.GetSession(sessionId)?.Reactivate();
                }
                else
                {
                    // A non-positive lifetime counts as a failure. This includes -1 when no
                    // credentials are cached.
                    timer.Period = TokenCacheManager.ReTryTimeout;
                    reTryAttemptsCount--;
                    _sessionManager.GetSession(sessionId)?.Deactivate();
                }
            }
            catch
            {
                timer.Period = TokenCacheManager.ReTryTimeout;
                reTryAttemptsCount--;
                _sessionManager.GetSession(sessionId)?.Deactivate();
            }
        }
    }

    /// <summary>
    /// Обновляет токен доступа SSO для сессии клиента.
    /// </summary>
    private async Task<int> RefreshClientToken(string sessionId)
    {
        try
        {
            // -1 signals that the session has no cached credentials.
            if (!_polynomSSOCredentialCache.TryGet(sessionId, out var connectionInfo))
                return -1;

            var refreshToken = connectionInfo?.LongTermToken?.RefreshToken;
            var accessToken = connectionInfo?.LongTermToken?.AccessToken;
            // The refresh token is used when one is present. Otherwise the short-lived access
            // token is exchanged for a long-term one.
            var longTermToken = !string.IsNullOrWhiteSpace(refreshToken) ?
                await _osaApiClient.RefreshLongTermToken(connectionInfo?.LongTermToken) :
                await _osaApiClient.GetLongTermToken(accessToken);

            if (longTermToken.IsFailure)
            {
                // A failed result is turned into an exception so the refresher loop counts it as a
                // failed attempt.
                throw new Exception($"При обновлении токена клиентской сессии произошла ошибка: {longTermToken.Error}");
            }

            // The cached credentials are updated in place, so the next round uses the new refresh
            // token.
            connectionInfo.LongTermToken = longTermToken.Value;
            return longTermToken.Value.ExpiresIn;
        }
        catch (Exception ex)
        {
            Plm.Common.Log.Logger.LogException(ex);
            throw;
        }
    }

    /// <summary>
    /// Останавливает обновление токена для сессии, удаляет кеш сессии.
    /// </summary>
    private async Task RunSessionInfoCleaner(SessionTokenRefresher sessionTokenRefresher)
    {
        var session = sessionTokenRefresher.Session;
        var refresherTask = sessionTokenRefresher.RefresherTask;

        // Credentials are removed before cancelling. A refresh already in flight then finds
        // nothing cached and returns -1.
        _polynomSSOCredentialCache.Remove(session.Id);

        sessionTokenRefresher?.CancellationTokenSource?.Cancel();

        try
        {
            // This waits for the refresher to stop and ignores its cancellation exception, so the
            // task can be disposed afterwards.
            await refresherTask?.WaitAsync(CancellationToken.None);
        }
        catch { }

        refresherTask?.Dispose();
    }

    public bool TryGetSessionRefresher(AuthSessionCacheKey key, out SessionTokenRefresher refresher)
    {
        return _tokenCache.TryGetValue(key, out refresher);
    }


    public void Dispose()
    {
        // The cleaner is stopped first so it cannot remove entries while they are being cancelled.
        StopCacheCleaner();

        foreach (var refresher in _tokenCache.Values)
        {
            try
            {
                refresher.CancellationTokenSource?.Cancel();
            }
            catch { }
            
            // Task.Dispose throws while a task has not completed, and the catch covers that case.
            try
            { refresher.RefresherTask?.Dispose(); }
            catch { }
        }

        try
        { _tokenCache.Clear(); }
        catch { }
        try
        { _cleanerCts?.Dispose(); }
        catch { }
    }
}
