/*
 * Exposes one GET endpoint under api/Polynom that turns the Polynom connection string from
 * IPolynomContract into a CurrentStoragePolynomDto with storage name, host and port.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welletec.Plm.AppServer.Contracts.ConfigServer;
using Welletec.Plm.AppServer.WebApi.DTO.Polynom;
using Welletec.Plm.AppServer.WebApi.Extensions;
using Asp.Versioning;
using Microsoft.AspNetCore.Mvc;

namespace Welletec.Plm.AppServer.WebApi.Controllers.ServiceContracts.ConfigServer
{
    [Route("api/[controller]")]
    [ApiController]
    [ApiVersion("1.0")]
    public class PolynomController : ApiController
    {
        private readonly IPolynomContract _polynomSystem;

        public PolynomController(IPolynomContract polynomSystem)
        {
            _polynomSystem = polynomSystem;
        }

        /// <summary>
        /// Получить данные текущего хранилища
        /// </summary>
        [HttpGet("current-storage")]
        public ActionResult<CurrentStoragePolynomDto> GetCurentStorage()
        {
            // Fields whose keys are absent stay at their default values.
            var curentStorage = new CurrentStoragePolynomDto();
            // Expects "key=value" pairs joined by ";". A pair without "=" throws on y[1], a
            // repeated key throws in ToDictionary, and empty segments such as one after a trailing
            // ";" are skipped.
            var dict = _polynomSystem.GetPolynomConnectionString()
                .Split(";", StringSplitOptions.RemoveEmptyEntries)
                .Select(x => x.Split("="))
                .ToDictionary(x => x[0], y => y[1]);

            // Only the part after the first "=" is kept, so "Storage=a=b" yields "a".
            foreach (KeyValuePair<string,string> item in dict)
            {
                // Keys are matched case-sensitively, and any key other than these three is
                // ignored. The "Address" key fills Host.
                switch (item.Key)
                {
                    case "Storage":
                        curentStorage.Storage = item.Value;
                        break;
                    case "Port":
                        // A non-numeric port, as in "Port=abc", leaves Port at its default instead
                        // of failing the request.
                        if (!int.TryParse(item.Value, out var port))
                        {
                            break;
                        }
                        curentStorage.Port = port;
                        break;
                    case "Address":
                        curentStorage.Host = item.Value;
                        break;
                }
            }

            return Ok(curentStorage);
        }
    }
}
