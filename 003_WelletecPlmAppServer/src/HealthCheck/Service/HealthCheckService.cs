/*
 * Runs three independent health probes and reports each one as a Result instead of throwing: it
 * fetches a file through ICodFileManager, checks the server license, and opens a database session.
 * On failure the message holds the messages of the exception and of every inner exception, joined
 * by EnvelopeException. The probes share no state other than the injected file manager, so they
 * can be called in any order.
 */
using Welletec.Plm.AppServer.Common;
using Welletec.Plm.Common;
using Welletec.Plm.DbAccess;
using CSharpFunctionalExtensions;
using System;
using System.Text;
using System.Threading.Tasks;
using AppServer.Configuration;
using Welletec.Plm.AppServer.Protect;

namespace Welletec.Plm.AppServer.HealthCheck.Service
{
    public class HealthCheckService : IHealthCheckService
    {
        private readonly ICodFileManager _codFileManager;
        
        public HealthCheckService(ICodFileManager codFileManager)
        {
            _codFileManager = codFileManager;
        }

        public async Task<Result<string>> CheckCodServiceAsync()
        {
            // Only a successful fetch matters and the file contents are discarded; any exception,
            // including one from the encoding lookup inside the call, becomes a failure.
            try
            {
                //проверяем работу cod-сервиса
                await _codFileManager.GetFileAsync("LoodsmanCommon.ini", Encoding.GetEncoding(1251), Encoding.Default);
            }
            catch (Exception ex)
            {
                return Result.Failure<string>(EnvelopeException(ex));
            }
            return Result.Success("Получение LoodsmanCommon.ini успешно");
        }
        
        public Result<string> CheckLicenseService()
        {
            try
            {
                //проверяем наличие лицензий Loodsman на сервере
                LicenseManager.CheckServerLicense();
            }
            catch (Exception ex)
            {
                return Result.Failure<string>(EnvelopeException(ex));
            }
            return Result.Success("Подключение к серверу лицензий успешно");
        }

        public Result ConnectDatabase(DbConnectionInfo dbConnectionInfo, Maybe<PasswdIniConfiguration.ServerAuthData> serverAuthDataOrNothing)
        {
            // Login and password come from the auth data when it is present; otherwise both are
            // passed as null.
            var db = new DbSession(dbConnectionInfo, 
                serverAuthDataOrNothing.HasValue ? serverAuthDataOrNothing.Value.Login : null,
                serverAuthDataOrNothing.HasValue ? serverAuthDataOrNothing.Value.Password : null,
                "");
            // The outer finally disposes the session on every path, early failure returns
            // included. Casting through object lets disposal happen only if DbSession implements
            // IDisposable.
            try
            {
                try
                {
                    db.Open();
                }
                catch (Exception ex)
                {
                    return Result.Failure(EnvelopeException(ex));
                }

                // Open can return without throwing yet leave the session closed, so the state is
                // checked separately.
                if (!db.IsOpen)
                {
                    return Result.Failure($"Метод Open объекта DbSession прошёл успешно, однако сессия так и не открыта!");
                }

                return Result.Success();
            }
            finally
            {
                ((object)db as IDisposable)?.Dispose();
            }
        }

        /// <summary>
        /// For an exception "A" wrapping "B", the result is "A  B": each message is followed by two
        /// spaces, and Trim removes only the trailing pair. A null argument throws
        /// InvalidOperationException.
        /// </summary>
        private static string EnvelopeException(Exception ex)
        {
            if (ex == null)
            {
                throw new InvalidOperationException("Исключение является обязательным!");
            }
            
            string message = $"{ex.Message}  ";

            var innerEx = ex.InnerException;
            while (innerEx != null)
            {
                message += $"{innerEx.Message}  ";
                innerEx = innerEx.InnerException;
            }

            return message.Trim();
        }
    }
}
