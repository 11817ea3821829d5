/*
 * Answers a GET on the controller route with one health report covering the COD service, the
 * license service and a connection test for each configured database. The checks run one after
 * another: the COD check is awaited, then the license check runs, then each database from
 * GetDbList is tried with the auth data found for its server name. Every check result is folded
 * into resultCommon with Result.Combine, so the top-level IsHealth is true only if every check
 * succeeded. Each service and database entry also carries its own status and message. The response
 * is 200 OK whether or not checks fail.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using AppServer.Configuration;
using Welletec.Plm.Common;
using Welletec.Plm.AppServer.HealthCheck.DTO;
using Welletec.Plm.AppServer.HealthCheck.Service;
using Asp.Versioning;
using CSharpFunctionalExtensions;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Configuration;

namespace Welletec.Plm.AppServer.HealthCheck
{
    /// <summary>
    /// "[controller]" resolves to "HealthCheck", so the check is served at /HealthCheck under API
    /// version 1.0.
    /// </summary>
    [ApiController, Route("[controller]"), ApiVersion("1.0")]
    public class HealthCheckController : ControllerBase
    {
        private readonly IHealthCheckService _healthCheckService;
        private readonly IConfiguration _configuration;
        private readonly LoodsmanCommonConfiguration _loodsmanCommonConfiguration;
        private readonly PasswdIniConfiguration _passwdIniConfiguration;

        public HealthCheckController(IHealthCheckService healthCheckService, IConfiguration configuration, LoodsmanCommonConfiguration loodsmanCommonConfiguration, PasswdIniConfiguration passwdIniConfiguration)
        {
            _healthCheckService = healthCheckService;
            _configuration = configuration;
            _loodsmanCommonConfiguration = loodsmanCommonConfiguration;
            _passwdIniConfiguration = passwdIniConfiguration;
        }
        
        [HttpGet]
        public async Task<ActionResult<HealthCheckDto>> ExecuteCheck()
        {
            var codServiceResult = await _healthCheckService.CheckCodServiceAsync().ConfigureAwait(false);
            var licenseServiceResult = _healthCheckService.CheckLicenseService();
            // Result.Combine fails if either input failed and carries their error messages;
            // otherwise it succeeds.
            var resultCommon = Result.Combine(codServiceResult, licenseServiceResult);

            var dbs = new List<HealthCheckDto.DatabaseDto>();
            
            foreach(var dbConnectionInfo in _loodsmanCommonConfiguration.GetDbList()) 
            {
                // A null result means the server has no stored credentials, which the DTO reports
                // as "Win" authentication; otherwise it reports "SQL".
                var authData = _passwdIniConfiguration.GetServerAuthData(dbConnectionInfo.ServerName);

                // The entry starts out as a success and is overwritten below only when the
                // connection fails.
                var dto = new HealthCheckDto.DatabaseDto {IsHealth = true, Message = "Подключение к БД успешно", DatabaseName = dbConnectionInfo.DatabaseName, ProviderDbType = dbConnectionInfo.DbType.ToString(), SQLAuthType = authData == null ? "Win" : "SQL"};
                var databaseResult = _healthCheckService.ConnectDatabase(dbConnectionInfo, authData);
                // Folding each database into resultCommon makes a single failed connection turn
                // the overall IsHealth false.
                resultCommon = Result.Combine(resultCommon, databaseResult);
                dto.IsHealth = databaseResult.IsSuccess;
                if(databaseResult.IsFailure)
                {
                    dto.Message = databaseResult.Error;
                    // On failure the auth type is cleared, so it is reported only for connections
                    // that worked.
                    dto.SQLAuthType = null;
                }

                dbs.Add(dto);
            }
            
            // The COD URL is bound from configuration on every request, and each Message takes the
            // check's Value on success or its Error on failure.
            var healthCheckDto = new HealthCheckDto
            {
                IsHealth = resultCommon.IsSuccess,
                OSPlatformName = OSPlatformExtensions.GetOSPlatformName(),
                CODService = new HealthCheckDto.CODServiceDto
                {
                    IsHealth = codServiceResult.IsSuccess,
                    Url = _configuration.Get<CodServiceOptions>().COD_SERVICE_URL,
                    Message = codServiceResult.IsSuccess ? codServiceResult.Value : codServiceResult.Error
                },
                LicenseService = new HealthCheckDto.LicenseServiceDto
                {
                    IsHealth = licenseServiceResult.IsSuccess,
                    Message = licenseServiceResult.IsSuccess ? licenseServiceResult.Value : licenseServiceResult.Error
                },
                Databases = dbs
            };
            
            return Ok(healthCheckDto);
        }
    }
}
