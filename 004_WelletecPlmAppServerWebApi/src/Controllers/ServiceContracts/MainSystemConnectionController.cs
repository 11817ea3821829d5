/*
 * Reports on and controls the main system connection through one injected
 * IMainSystemConnectionContract. CurrentBase and CurrentDBMS treat a null or empty value as not
 * connected and answer 401. The status endpoint parses XML text from the contract into a
 * LoodsmanAppServerStatus object, which MVC then serializes in its own response format.
 */
using Asp.Versioning;
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.Common.AppServer;
using Microsoft.AspNetCore.Mvc;
using System.Xml.Serialization;

namespace Welletec.Plm.AppServer.WebApi.Controllers.ServiceContracts
{
    [ApiVersion("1.0")]
    [Route("api/[controller]")]
    [ApiController]
    public class MainSystemConnectionController : ApiController
    {
        private readonly IMainSystemConnectionContract _mainSystemConnection;

        public MainSystemConnectionController(IMainSystemConnectionContract mainSystemConnection)
        {
            _mainSystemConnection = mainSystemConnection;
        }

        [HttpGet("current-base")]
        public IActionResult CurrentBase()
        {
            // The property is read twice, once for the check and once for the response body.
            if (string.IsNullOrEmpty(_mainSystemConnection.CurrentBase)) return Unauthorized();
            return Ok(_mainSystemConnection.CurrentBase);
        }

        [HttpGet("current-dbms")]
        public IActionResult CurrentDBMS()
        {
            if (string.IsNullOrEmpty(_mainSystemConnection.CurrentDBMS)) return Unauthorized();
            return Ok(_mainSystemConnection.CurrentDBMS);
        }

        [HttpGet("get-server-status")]
        public IActionResult GetServerStatus()
        {
            // A new serializer is built on each request, and malformed XML makes Deserialize throw
            // an InvalidOperationException, which is not caught here.
            var xmlSerializer = new XmlSerializer(typeof(LoodsmanAppServerStatus));
            using TextReader reader = new StringReader(_mainSystemConnection.GetServerStatus());
            var status = xmlSerializer.Deserialize(reader);
            return Ok(status);
        }

        [HttpGet("clear-all-pools")]
        public IActionResult ClearAllPools()
        {
            _mainSystemConnection.ClearAllPools();

            // Answers 202 Accepted with no body instead of 200.
            return Accepted();
        }

        [HttpGet("app-server-name")]
        public IActionResult GetAppServerName()
        {
            // Unlike current-base, this endpoint has no emptiness check, so a null or empty name
            // is returned as is.
            return Ok(_mainSystemConnection.AppServerName);
        }

        [HttpGet("app-server-domain-name")]
        public IActionResult GetAppServerDomainName()
        {
            return Ok(_mainSystemConnection.AppServerDomainName);
        }
    }
}
