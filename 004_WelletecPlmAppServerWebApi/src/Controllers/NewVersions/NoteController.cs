/*
 * Publishes the inherited note endpoints under the version 2.0 route. The injected note contract
 * goes straight to the base constructor.
 */
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.WebApi.Controllers.ServiceContracts;
using Asp.Versioning;
using Microsoft.AspNetCore.Mvc;

namespace Welletec.Plm.AppServer.WebApi.Controllers.NewVersions
{
    [Route("api/v{version:apiVersion}/[controller]")]
    [ApiVersion("2.0")]
    public sealed class NoteController :  Controllers.ServiceContracts.NoteController
    {
        public NoteController(INoteContract noteSystem) : base(noteSystem)
        {}
    }
}
