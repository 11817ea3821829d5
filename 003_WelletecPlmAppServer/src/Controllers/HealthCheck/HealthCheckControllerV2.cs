/*
 * Exposes the same health check under the versioned route api/v{version}/HealthCheck for API
 * versions 2.0 to 5.0. The action is inherited unchanged from the version 1 controller. The
 * constructor only forwards its four dependencies to the base, which keeps them in its fields.
 */
using Asp.Versioning;
using Welletec.Plm.AppServer.Controllers.HealthCheck.DTO;
using Welletec.Plm.AppServer.Controllers.HealthCheck.Service;
using Welletec.Plm.AppServer.WebApi.Controllers;
using AppServer.Configuration;
using CSharpFunctionalExtensions;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Configuration;
using Welletec.Plm.Common;

namespace Welletec.Plm.AppServer.Controllers.HealthCheck
{
	[Tags("HealthCheck")]
	[Route("api/v{version:apiVersion}/HealthCheck")]
	[ApiVersion("2.0")]
	[ApiVersion("3.0")]
	[ApiVersion("4.0")]
	[ApiVersion("5.0")]
	public sealed class HealthCheckControllerV2 : HealthCheckControllerV1
	{
		public HealthCheckControllerV2(IHealthCheckService healthCheckService, IConfiguration configuration, LoodsmanCommonConfiguration loodsmanCommonConfiguration, PasswdIniConfiguration passwdIniConfiguration)
			: base(healthCheckService, configuration, loodsmanCommonConfiguration, passwdIniConfiguration)
		{ }
	}
}
