using System.Net;
using System.Threading;
using Welletec.Plm.AppServer.Configuration;
using Welletec.Plm.AppServer.Service.ProductKits;
using Welletec.Plm.Common.Log;
using AppServer.Configuration;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;
using Welletec.Plm.DbAccess;

namespace Welletec.Plm.AppServer.Service.Authentication
{
    /// <summary>
    /// Caches the product-kit settings snapshot together with its version timestamp. The cache is
    /// refreshed when a token carries a different timestamp, and also every minute in the
    /// background. The static semaphore serialises every refresh across all instances of this
    /// class.
    /// </summary>
    internal class ProductKitCacheManager : IDisposable
    {
        /// <summary>
        /// Задержка между попытками обновления/проверки необходимости обновления кеша поатрибутных настроек продуктов.
        /// </summary>
        private static readonly TimeSpan RefreshTimeout = TimeSpan.FromMinutes(1);

        /// <summary>
        /// Семафор для синхронизации параллельного выполнения операций.
        /// </summary>
        private static readonly SemaphoreSlim _semaphore = new(initialCount: 1, maxCount: 1);

        /// <summary>
        /// Кеш настроек подключения приложения к комплектам продуктов ПЛМ,
        /// в том числе с метаданными наборов данных. 
        /// </summary>
        private ProductKitCache _productKitCache;

        private readonly OsaApiClient _osaApiClient;
        private readonly ServerDescriptionOptions _serverDescriptionOptions;
        private readonly LoodsmanCommonConfiguration _loodsmanCommonIni;
        private readonly ILogger<ProductKitCacheManager> _logger;

        /// <summary>
        /// Задача периодического обновления кеша. 
        /// </summary>
        private Task _productKitCacheRefresherTask;
        private readonly CancellationTokenSource _refresherCts = new();

        public ProductKitCacheManager(
            OsaApiClient osaApiClient,
            ServerDescriptionOptions serverDescriptionOptions,
            LoodsmanCommonConfiguration loodsmanCommonIni,
            ILogger<ProductKitCacheManager> logger)
        {
            _osaApiClient = osaApiClient;
            _serverDescriptionOptions = serverDescriptionOptions;
            _loodsmanCommonIni = loodsmanCommonIni;
            _logger = logger;

            // The background refresher starts as soon as the instance is built, and only Dispose
            // stops it.
            StartCacheRefresher();
        }

        /// <summary>
        /// Обрабатывает информацию о поатрибутных настройках комплекта продуктов.
        /// В случае, если переданная time-stamp не совпадает с хранящейся в кеше,
        /// обновляет кеш данных комплекта продуктов.
        /// </summary>
        /// <param name="timeStamp">Идентификатор версии данных поатрибутных настроек комплекта продуктов.</param>
        /// <exception cref="SSOAuthenticationException">В случае ошибки при обработке данных комплекта продуктов.</exception>
        public async Task ProcessProductKitDataAsync(string timeStamp)
        {
            // The wait sits outside the try, so the finally block releases only a semaphore that
            // was actually acquired.
            await _semaphore.WaitAsync();
            try
            {
                // A blank timestamp leaves the cache untouched, because there is nothing to
                // compare against.
                if (string.IsNullOrWhiteSpace(timeStamp))
                    return;

                // On first use the cache is seeded with this timestamp. Its snapshot is still
                // null, so the check below does not return and a fetch follows.
                _productKitCache ??= new(timeStamp);
                // The fetch is skipped only when a snapshot is loaded and its timestamp equals the
                // one passed in.
                if (_productKitCache.ProductKitsSnapshot != null && _productKitCache.ProductKitTimeStamp == timeStamp)
                    return;

                // The fetch is synchronous and runs while the semaphore is held, so other callers
                // and the background refresh wait for it.
                var getSnapshotResult = _osaApiClient.GetSnapshot();
                // A failed fetch is logged, not thrown. The previous snapshot stays in place and
                // the caller carries on.
                if (getSnapshotResult.IsFailure)
                {
                    _logger.LogError($"При получении настроек комплектов продуктов произошла ошибка: {getSnapshotResult.Error}");
                    return;
                }

                _productKitCache.RefreshCache(getSnapshotResult.Value);
            }
            catch (Exception ex)
            {
                // Any exception reaches the caller as an SSOAuthenticationException with status
                // 401.
                Logger.LogException(ex);
                throw new SSOAuthenticationException("Ошибка при обработке аутентификации", ex)
                {
                    StatusCode = HttpStatusCode.Unauthorized
                };
            }
            finally
            {
                _semaphore.Release();
            }
        }

        /// <summary>
        /// Обновляет кеш поатрибутных настроек продуктов.
        /// Вызывается в фоне с заданной периодичностью.
        /// </summary>
        public async Task RefreshCacheAsync()
        {
            await _semaphore.WaitAsync();
            try
            {
                // This placeholder timestamp is used when the background refresh runs before any
                // token has been processed.
                _productKitCache ??= new("undefined");

                var getSnapshotResult = _osaApiClient.GetSnapshot();
                if (getSnapshotResult.IsFailure)
                {
                    _logger.LogError($"При получении настроек комплектов продуктов произошла ошибка: {getSnapshotResult.Error}");
                    return;
                }
                
                _productKitCache.RefreshCache(getSnapshotResult.Value);
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
                // This is rethrown to the background loop, which swallows it so the next tick
                // still runs.
                throw;
            }
            finally
            {
                _semaphore.Release();
            }
        }

        /// <summary>
        /// Возвращает настройки комплекта продуктов по его идентификатору.
        /// </summary>
        /// <param name="productKitId">
        /// Идентификатор комплекта продуктов.
        /// </param>
        public ProductKit GetProductKit(Guid productKitId)
        {
            // This returns null when the cache, its snapshot or the kit list is missing, or when
            // no kit has the given id.
            return _productKitCache is
            {
                ProductKitsSnapshot.ProductsKits: { } productKits
            } ? productKits.FirstOrDefault(pk => pk.Id == productKitId) : null;
        }

        /// <summary>
        /// Возвращает идентификатор текущей версии данных поатрибутных настроек комплекта продуктов.
        /// </summary>
        public string GetCurrentTimestamp()
        {
            // This is null until the cache object has been created.
            return _productKitCache?.ProductKitTimeStamp;
        }

        /// <summary>
        /// Формирует данные подключения к Loodsman на основании информации из JWT-токена,
        /// а также данные подключения к Polynom, если доступ пользователя ЛОЦМАН:PLM
        /// разрешен из продукта с использованием ссылок Single Sign-On.
        /// </summary>
        /// <param name="jwtTokenUserClaims">Информация о подключении к ЛОЦМАН:PLM.</param>
        /// <param name="token">JSON Web token для подключения, аутентификации и авторизации в системе ЛОЦМАН:PLM.</param>
        /// <returns>
        /// Кортеж, содержащий:
        /// - Info: Данные продуктов и серверов приложений;
        /// - SSOInfo: Данные для подключения к Polynom.
        /// </returns>
        /// <exception cref="SSOAuthenticationException">В случае, если метаданные поатрибутных настроек продуктов некорректны.</exception>
        public (ProductKitInfo Info, PolynomSSOConnectionInfo SSOInfo) GetConnectionInfo(JwtTokenUserClaims jwtTokenUserClaims, string token)
        {
            // Guid.Empty means the token is not bound to a product kit, and both parts of the
            // result then stay null.
            var productKitId = jwtTokenUserClaims.ProductKitGuid;
            var isProductKitUsed = productKitId != Guid.Empty;

            ProductKitInfo productKitInfo = null;
            PolynomSSOConnectionInfo polynomSSOCredentialInfo = null;

            if (isProductKitUsed)
            {
                // This throws SSOAuthenticationException on any mismatch, so GetProductKitInfo
                // only receives a kit that passed every check.
                var productKit = ValidateProductKitInfo(jwtTokenUserClaims.ProductKitTimestamp, productKitId, out var polynom);
                productKitInfo = GetProductKitInfo(productKit);

                // The id test runs first, so TryParse is reached only when a Polynom product
                // exists. A null polynom has a null PolynomId.
                if (productKitInfo?.PolynomId is { } polynomId && polynomId != Guid.Empty &&
                    PolynomConnectionStringParser.TryParse(polynom, out var polynomConnectionString))
                {
                    // The request token becomes the long-term access token, and no refresh token
                    // is set. The token refresher therefore starts from GetLongTermToken.
                    polynomSSOCredentialInfo = new()
                    {
                        UserSSOGuid = jwtTokenUserClaims.UserSSOGuid,
                        Database = productKitInfo?.PolynomDatabase,
                        LoodsmanDatabase = productKitInfo?.LoodsmanDatabase,
                        ServerAddress = productKitInfo.PolynomHost,
                        ServerPort = productKitInfo.PolynomPort,
                        LongTermToken = new LongTermTokenInfo()
                        {
                            AccessToken = token
                        },
                        ConnectionString = polynomConnectionString
                    };
                }
            }

            return (productKitInfo, polynomSSOCredentialInfo);
        }

        /// <summary>
        /// Получает имя базы данных для подключения из информации о комплекте продуктов или заголовка HTTP-запроса.
        /// </summary>
        /// <param name="productKitInfo">Информация о комплекте продуктов, содержащая настройки подключения к ЛОЦМАН:PLM.</param>
        /// <returns>Имя базы данных ЛОЦМАН:PLM для подключения или null, если BD не определено.</returns>
        public static string GetDatabaseName(HttpContext httpContext, ProductKitInfo productKitInfo)
        {
            // The database named in the product kit takes precedence. The header is consulted only
            // when the kit info is null or its database name is blank.
            if (!string.IsNullOrWhiteSpace(productKitInfo?.LoodsmanDatabase))
            {
                return productKitInfo.LoodsmanDatabase;
            }

            if (!httpContext.Request.Headers.TryGetValue("x-loodsman-db-name", out var topValues))
            {
                return null;
            }

            // Only the first header value is used, and it may be empty.
            return topValues.FirstOrDefault();
        }


        private ProductKit ValidateProductKitInfo(string timestamp, Guid productKitId,
            out Product polynom)
        {
            // The token must carry the cache's current timestamp. If both are null they count as
            // equal and the check passes.
            if (timestamp != GetCurrentTimestamp())
            {
                LogWarningAndThrowError(
                    title: "Ошибка обновления кеша продуктов",
                    logMessage: $"Временные метки токена и кеша не совпадают.");
            }

            var appId = _serverDescriptionOptions.Identifier.ToString("D");
            var productKit = GetProductKit(productKitId);
            // LogWarningAndThrowError always throws, so each statement after a check runs only
            // when that check has passed.
            if (productKit == null)
            {
                const string title = "Ошибка подключения по токену ОСА";
                LogWarningAndThrowError(
                    title: title,
                    logMessage: $"В списке комплектов продуктов отсутствует комплект с переданным в токене идентификатором [{productKitId}].");
            }

            var loodsman = productKit.Products
                .FirstOrDefault(p =>
                    new Guid("AD4BD2291559433DBC593ED93AA68CE3") == p.WebServer?.ProductId);

            if (loodsman == null)
            {
                const string title = "Ошибка в метаданных комплекта продуктов";
                LogWarningAndThrowError(
                    title: title,
                    logMessage:
                        $"Переданный идентификатор продукта сервера приложений ЛОЦМАН:PLM [{loodsman?.WebServer?.ProductId}] не соответствует установленному значению [AD4BD2291559433DBC593ED93AA68CE3].");
            }

            // The kit must name this server's identifier. It is compared in "D" format ignoring
            // case, so an uppercase GUID in the kit still matches.
            if (!string.Equals(appId, loodsman.WebServer?.Identifier, StringComparison.OrdinalIgnoreCase))
            {
                const string title = "Ошибка в метаданных комплекта продуктов";
                LogWarningAndThrowError(
                    title: title,
                    logMessage:
                        $"Переданный идентификатор сервера приложений ЛОЦМАН:PLM [{loodsman.WebServer?.Identifier}] не соответствует значению идентификатора приложения[{appId}].");
            }

            // This list is evaluated lazily when Contains runs. Contains uses default string
            // equality, so database names must match case exactly.
            var loodsmanDbList = _loodsmanCommonIni.GetDbList().Select(x => x.DatabaseName);

            var loodsmanDb = loodsman?.Database.Configuration;
            if (string.IsNullOrWhiteSpace(loodsmanDb))
            {
                LogWarningAndThrowError(
                    title: "Ошибка в метаданных комплекта продуктов",
                    logMessage: $"В метаданных продукта ЛОЦМАН:PLM не задано имя БД.");
            }

            if (!loodsmanDbList.Contains(loodsmanDb))
            {
                LogWarningAndThrowError(
                    title: "Ошибка в метаданных комплекта продуктов",
                    logMessage:
                        $"В списке баз данных сервера приложений ЛОЦМАН:PLM отсутствует указанное в комплекте продуктов имя БД [{loodsmanDb}].");
            }

            // Polynom is optional. When the kit has no such product, the kit is returned without
            // the Polynom checks.
            polynom = productKit.Products.FirstOrDefault(p =>
                new Guid("2718815450864F1DAE78B63914F4ACC0") == p.AppServer?.ProductId);
            if (polynom == null)
                return productKit;

            if (polynom?.AppServer == null)
            {
                LogWarningAndThrowError(
                    title: "Ошибка в метаданных комплекта продуктов",
                    logMessage: $"В настройках комплекта продуктов отсутствует информация о сервере приложений ПОЛИНОМ:MDM.");
            }

            // This only proves that a connection string can be built. GetConnectionInfo parses it
            // again to use it.
            if (!PolynomConnectionStringParser.TryParse(polynom, out _))
            {
                const string title = "Ошибка в метаданных комплекта продуктов";
                LogWarningAndThrowError(
                    title: title,
                    logMessage:
                        $"Переданные настройки продукта ПОЛИНОМ:MDM не позволяют сформировать корректную строку подключения [Server Address: {polynom.AppServer.Host}; Port: {polynom.AppServer.Port}; Storage: {polynom.Database.Configuration}].");
            }

            return productKit;
        }

        /// <summary>
        /// Loodsman is dereferenced without null checks because validation has already guaranteed
        /// it exists. Polynom and the vertical product may both be absent.
        /// </summary>
        private static ProductKitInfo GetProductKitInfo(ProductKit productKit)
        {
            var loodsman = productKit.Products.FirstOrDefault(p =>
                new Guid("AD4BD2291559433DBC593ED93AA68CE3") == p.WebServer?.ProductId);
            var polynom = productKit.Products.FirstOrDefault(p =>
                new Guid("2718815450864F1DAE78B63914F4ACC0") == p.AppServer?.ProductId);
            var vertical = productKit.Products.FirstOrDefault(p =>
                new Guid("2199E8D6556748E8AC22A70830571240") == p.WebServer?.ProductId);

            return new()
            {
                LoodsmanId = loodsman.WebServer.Id,
                LoodsmanDatabase = loodsman.Database.Configuration,
                PolynomId = polynom?.AppServer?.Id,
                PolynomDatabaseId = polynom?.Database?.Id,
                PolynomDatabase = polynom?.Database?.Configuration,
                PolynomHost = polynom?.AppServer?.Host,
                PolynomPort = polynom?.AppServer?.Port,
                VerticalId = vertical?.WebServer?.Id,
                VerticalDatabaseId = vertical?.Database?.Id
            };
        }


        /// <summary>
        /// Запускает периодическое обновление кеша поатрибутных настроек продуктов.
        /// </summary>
        private void StartCacheRefresher()
        {
            // The task runs synchronously up to its first await, so CanCreateSecurityKey is called
            // on the constructor's thread.
            _productKitCacheRefresherTask = RunProductKitCacheRefresher(_refresherCts.Token);
        }

        /// <summary>
        /// Останавливает периодическое обновление кеша поатрибутных настроек продуктов.
        /// </summary>
        private void StopCacheRefresher()
        {
            // Cancelling makes WaitForNextTickAsync throw OperationCanceledException. The blocking
            // Wait rethrows it, and the catch swallows it.
            _refresherCts?.Cancel();
            try
            { _productKitCacheRefresherTask?.Wait(); }
            catch { }
        }

        /// <summary>
        /// Периодически обновляет кеш поатрибутных настроек продуктов.
        /// </summary>
        /// <param name="token">
        /// CancellationToken, который используется для сигнализации об отмене работы.
        /// </param>
        private async Task RunProductKitCacheRefresher(CancellationToken token)
        {
            // Without a security key no background refresh runs. The cache is then filled only by
            // ProcessProductKitDataAsync.
            if (_osaApiClient.CanCreateSecurityKey().IsFailure)
            {
                return;
            }

            // The first background refresh happens one minute after start, not immediately.
            using var timer = new PeriodicTimer(RefreshTimeout);

            while (await timer.WaitForNextTickAsync(token))
            {
                if (token.IsCancellationRequested)
                    break;

                // Failures are already logged inside RefreshCacheAsync. Swallowing them here keeps
                // one failure from ending the loop.
                try
                { await RefreshCacheAsync(); }
                catch { }
            }
        }

        /// <summary>
        /// Вывод предупреждения в системный журнал с последующей выбросом исключения.
        /// </summary>
        /// <param name="title">Заголовок сообщения.</param>
        /// <param name="logMessage">Сообщение, выводимое в лог.</param>
        /// <param name="innerException">Внутренняя ошибка.</param>
        /// <param name="exceptionMessage">Текст исключения, если отличается от текста в журнале.</param>
        /// <exception cref="SSOAuthenticationException">Исключение выводимое по сценарию обработки SSO-аутентификации.</exception>
        private void LogWarningAndThrowError(string title, string logMessage, Exception innerException = null, string exceptionMessage = null)
        {
            // A blank title or message throws ArgumentException instead of the SSO exception, and
            // nothing is logged.
            ArgumentException.ThrowIfNullOrWhiteSpace(title);
            ArgumentException.ThrowIfNullOrWhiteSpace(logMessage);

            if (string.IsNullOrWhiteSpace(exceptionMessage))
            {
                exceptionMessage = logMessage;
            }

            _logger.LogWarning($"{title}: {logMessage}");
            var exception = innerException == null
                ? new SSOAuthenticationException(exceptionMessage)
                : new SSOAuthenticationException(exceptionMessage, innerException);
            exception.StatusCode = HttpStatusCode.Unauthorized;
            throw exception;
        }


        /// <summary>
        /// The refresher is stopped and awaited before its token source and task are disposed.
        /// </summary>
        public void Dispose()
        {
            StopCacheRefresher();

            try
            { _refresherCts?.Dispose(); }
            catch { }
            try
            { _productKitCacheRefresherTask?.Dispose(); }
            catch { }
        }
    }
}
