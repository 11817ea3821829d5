using Welletec.Plm.Common;
using static AppServer.Configuration.PasswdIniConfiguration;
using CSharpFunctionalExtensions;
using System.Threading.Tasks;

namespace Welletec.Plm.AppServer.Controllers.HealthCheck.Service
{
    /// <summary>
    /// Интерфейс для работы с сервисом диагностики
    /// </summary>
    public interface IHealthCheckService
    {
        /// <summary>
        /// Метод проверяет доступность ЦОД
        /// </summary>
        /// <returns>Результат выполнения операции</returns>
        Task<Result<string>> CheckCodServiceAsync();

        /// <summary>
        /// Метод проверяет работоспособность лицензионного сервера
        /// </summary>
        /// <returns>Результат выполнения операции</returns>
        Result<string> CheckLicenseService();

        /// <summary>
        /// Метод проверяет подключение к базе данных
        /// </summary>
        /// <param name="dbConnectionInfo">Информация необходимая для подключения к базе данных</param>
        /// <param name="serverAuthDataOrNothing">Информация о сервере запрашиваемой базы данных</param>
        Result ConnectDatabase(DbConnectionInfo dbConnectionInfo, Maybe<ServerAuthData> serverAuthDataOrNothing);
    }
}
