/*
 * Declares the server health checks: the document storage service check runs asynchronously and
 * the license check synchronously, both returning a CSharpFunctionalExtensions Result<string> that
 * holds either a success value or an error message. The database check returns a plain Result and
 * takes connection info together with optional server authentication data wrapped in Maybe.
 */
using System.Data.Common;
using System.ServiceModel;
using Welletec.Plm.Common;
using Welletec.Plm.Common.ExceptionHandling;
using Welletec.Plm.Common.Internal;
using Welletec.Plm.DbAccess;
using Welletec.Plm.AppServer.Codes;
using Welletec.Plm.AppServer.WebApi;
using Welletec.Plm.AppServer.BusinessObject;
using Welletec.Plm.AppServer.ConfigServer;
using Welletec.Plm.AppServer.MainSystem;
using Welletec.Plm.AppServer.MainSystem.Changes;
using Welletec.Plm.AppServer.MainSystem.Compared;
using Welletec.Plm.AppServer.MainSystem.IPJ;
using Welletec.Plm.AppServer.MainSystem.Search;
using Welletec.Plm.AppServer.MainSystem.XmlSearchModel;
using Welletec.Plm.AppServer.Notification;
using Welletec.Plm.AppServer.ServerEvents;
using Welletec.Plm.AppServer.WorkFlow;
using Welletec.Plm.AppServerInterface.Interfaces;
using Welletec.Plm.Compression;
using Welletec.Plm.HealthCheck.Client;
using Welletec.Plm.LicenseSystem;
using Welletec.Plm.Messages;
using Welletec.Plm.MiniMailUtil;
using Welletec.Plm.ProtectionSystem;
using Welletec.Plm.ReplicationService.Packets;
using Welletec.Plm.ReplicationService.Proxy.Models;
using Welletec.Plm.ReplicationService.Proxy.Models.Persist;
using Welletec.Plm.ReplicationService.Proxy.Models.Persist.Db;
using Welletec.Plm.ServerCommon;
using Welletec.Plm.Signatures;
using Welletec.Plm.Tasks;
using Welletec.Plm.Validation;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using AppServer;
using AppServer.Configuration;
using AppServer.ServerModules.PluginServer;
using Microsoft.AspNetCore.Hosting;
using Welletec.Plm.AppServer.DbAccess;
using LogLevel = Welletec.Plm.Tasks.LogLevel;
using Extensions = Welletec.Plm.ServerCommon.Extensions;
using System.Threading.Tasks;
using CSharpFunctionalExtensions;
using Welletec.Plm.AppServer.HealthCheck.HttpClients.CodServer;

namespace Welletec.Plm.AppServer.HealthCheck.Service
{
    /// <summary>
    /// Интерфейс сервиса проверки работоспособности сервера.
    /// </summary>
    public interface IHealthCheckService
    {
        /// <summary>
        /// Выполняет проверку сервиса хранения документаций.
        /// </summary>
        /// <returns>Объект результата проверки.</returns>
        Task<Result<string>> CheckCodServiceAsync();

        /// <summary>
        /// License check; unlike the storage check it is synchronous, so the caller blocks until it
        /// returns.
        /// </summary>
        Result<string> CheckLicenseService();

        /// <summary>
        /// Maybe lets a caller omit server authentication data without passing null; the Result
        /// carries no value, only success or an error.
        /// </summary>
        Result ConnectDatabase(DbConnectionInfo dbConnectionInfo,
            Maybe<PasswdIniConfiguration.ServerAuthData> serverAuthDataOrNothing);
    }
}
