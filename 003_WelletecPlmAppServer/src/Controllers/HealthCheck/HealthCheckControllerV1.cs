/*
 * Builds a health report from the health check service's probes: the COD file service, the license
 * server, and one connection attempt per configured database. Each probe returns a Result, and
 * Result.Combine folds them together. The top-level IsHealth is true only if every probe
 * succeeded, while each part keeps its own status and message. The response is always 200 OK, so
 * callers must read IsHealth from the body.
 */
using System.Threading.Tasks;
using Asp.Versioning;
using Welletec.Plm.AppServer.Controllers.HealthCheck.DTO;
using Welletec.Plm.AppServer.Controllers.HealthCheck.Service;
using Welletec.Plm.AppServer.WebApi.Controllers;
using AppServer.Configuration;
using CSharpFunctionalExtensions;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Configuration;
using System.Collections.Generic;
using Welletec.Plm.Common;

namespace Welletec.Plm.AppServer.Controllers.HealthCheck
{
	[Tags("HealthCheck")]
	[Route("HealthCheck")]
	[ApiVersion("1.0")]
	public class HealthCheckControllerV1 : ApiController
	{
		private readonly IHealthCheckService _healthCheckService;
		private readonly IConfiguration _configuration;
		private readonly LoodsmanCommonConfiguration _loodsmanCommonConfiguration;
		private readonly PasswdIniConfiguration _passwdIniConfiguration;
		public HealthCheckControllerV1(IHealthCheckService healthCheckService, IConfiguration configuration, LoodsmanCommonConfiguration loodsmanCommonConfiguration, PasswdIniConfiguration passwdIniConfiguration)
		{
			_healthCheckService = healthCheckService;
			_configuration = configuration;
			_loodsmanCommonConfiguration=loodsmanCommonConfiguration;
			_passwdIniConfiguration=passwdIniConfiguration;
		}

		/// <summary>
		/// Запуск проверки работоспособности сервера
		/// </summary>
		[HttpGet]
		public async Task<ActionResult<HealthCheckDto>> ExecuteCheck()
		{
			//Общая проверка состояния
			var response = await _healthCheckService.CheckCodServiceAsync().ConfigureAwait(false);
			// Runs only after the COD check has completed; the two checks are sequential.
			var licenseResult = _healthCheckService.CheckLicenseService();
			var generalResult = Result.Combine(response, licenseResult);

			// With no configured databases this list stays empty, and overall health then depends
			// only on the two service checks.
			List<HealthCheckDto.DatabaseDto> databaseDtos = new List<HealthCheckDto.DatabaseDto>();

			//Проверка подключения к БД
			foreach(var dbInfo in _loodsmanCommonConfiguration.GetDbList())
			{
				var serverAuthDataOrNothing = _passwdIniConfiguration.GetServerAuthData(dbInfo.ServerName);
				// Each entry starts out healthy with a success message. SQLAuthType is "Win" when
				// the auth lookup for the server compares equal to null, and "SQL" otherwise.
				var databaseDto = new HealthCheckDto.DatabaseDto(){IsHealth=true,Message="Подключение к БД успешно",DatabaseName=dbInfo.DatabaseName,ProviderDbType=dbInfo.DbType.ToString(),SQLAuthType=serverAuthDataOrNothing==null?"Win":"SQL"};
				var connectionResult = _healthCheckService.ConnectDatabase(dbInfo,serverAuthDataOrNothing);
				generalResult=Result.Combine(generalResult,connectionResult);
				databaseDto.IsHealth=connectionResult.IsSuccess;
				// On failure the message is replaced by the connection error and SQLAuthType is
				// cleared.
				if(connectionResult.IsFailure)
				{
					databaseDto.Message=connectionResult.Error;
					databaseDto.SQLAuthType=null;
				}
				databaseDtos.Add(databaseDto);
			}

			var dto = new HealthCheckDto{
				IsHealth = generalResult.IsSuccess,
				OSPlatformName = OSPlatformExtensions.GetOSPlatformName(),
				CODService = new HealthCheckDto.CODServiceDto{
					IsHealth = response.IsSuccess,
					Url = _configuration.Get<CodServiceOptions>().COD_SERVICE_URL,
					Message = response.IsSuccess ? response.Value : response.Error
				},
				LicenseService = new HealthCheckDto.LicenseServiceDto{
					IsHealth = licenseResult.IsSuccess,
					Message = licenseResult.IsSuccess ? licenseResult.Value : licenseResult.Error
				},
				Databases = databaseDtos
			};
			return Ok(dto);
		}
	}
}
