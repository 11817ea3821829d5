using Welletec.Plm.AppServer.Contracts.ConfigServer;
using Welletec.Plm.AppServer.WebApi.DTO.Polynom;
using Asp.Versioning;
using Microsoft.AspNetCore.Mvc;

namespace Welletec.Plm.AppServer.WebApi.Controllers.Polynom
{
    [Tags("Polynom")]
    [Route("api/Polynom")]
    [ApiVersion("1.0")]
    public class PolynomControllerV1 : ApiController
    {
        private readonly IPolynomContract _polynomSystem;

        public PolynomControllerV1(IPolynomContract polynomSystem)
        {
            _polynomSystem = polynomSystem;
        }

        /// <summary>
        /// Получить данные для доступа в Polynom
        /// </summary>
        /// <returns>Данные polynom</returns>
        [HttpGet("current-storage")]
        public ActionResult<CurrentStoragePolynomDto> GetCurentStorage()
        {
            var polynomConnection = new CurrentStoragePolynomDto();
            // Expects "Key=Value" pairs separated by ';', for example
            // "Storage=Main;Port=5000;Address=srv"; empty segments (no MDM server configured: an empty
            // string) are skipped. A repeated key throws here. Text after a second '=' is dropped.
            var splitGrid = _polynomSystem.GetPolynomConnectionString().Split(";", StringSplitOptions.RemoveEmptyEntries).Select(x => x.Split("=")).ToDictionary(x => x[0], y => y.ElementAtOrDefault(1));

            foreach (var item in splitGrid)
            {
                var propertyName = item.Key;

                // Keys are case-sensitive and unknown keys are ignored. A Port value that does not
                // parse leaves Port at its default.
                switch (propertyName)
                {
                    case "Storage":
                        polynomConnection.Storage = item.Value;
                        break;
                    case "Port":
                        if (!int.TryParse(item.Value, out var port))
                        {
                            continue;
                        }

                        polynomConnection.Port = port;
                        break;
                    case "Address":
                        polynomConnection.Host = item.Value;
                        break;
                }
            }

            return Ok(polynomConnection);
        }
    }
}
