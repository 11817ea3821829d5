/*
 * Returns the configured service address, wrapped in a one-field DTO, at
 * api/v{version}/Service/cod-service for versions 2.0 to 5.0. The configuration is bound to the
 * options type on every request, so the value returned is whatever the configuration holds at call
 * time.
 */
using Asp.Versioning;
using Welletec.Plm.AppServer.Controllers.Service.Dto;
using Welletec.Plm.AppServer.WebApi.Controllers;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Configuration;

namespace Welletec.Plm.AppServer.Controllers.Service
{
    [Tags("Service")]
    [Route("api/v{version:apiVersion}/Service")]
    [ApiVersion("2.0")]
    [ApiVersion("3.0")]
    [ApiVersion("4.0")]
    [ApiVersion("5.0")]
    public class ServiceControllerV2 : ApiController
    {
        private readonly IConfiguration _configuration;

        public ServiceControllerV2(IConfiguration configuration)
        {
            _configuration = configuration;
		}

        /// <summary>
        /// Получить путь к СОД
        /// </summary>
        [HttpGet]
        [Route("cod-service")]
        public ActionResult<CodServiceDto> ExecuteCheck()
        {
            // Binding targets the root configuration, so COD_SERVICE_URL is read as a top-level
            // key.
            var result = new CodServiceDto 
            { 
                Url = _configuration.Get<global::AppServer.Configuration.CodServiceOptions>().COD_SERVICE_URL 
            };
            return Ok(result);
        }
    }
}
