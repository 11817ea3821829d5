/*
 * Publishes the base reference controller at api/v2.0/BoReference; the constructor only hands the
 * reference service to the base class.
 */
using Asp.Versioning;
using Welletec.Plm.AppServer.Contracts;
using Microsoft.AspNetCore.Mvc;

namespace Welletec.Plm.AppServer.WebApi.Controllers.NewVersions
{
    [Route("api/v{version:apiVersion}/[controller]")]
    [ApiVersion("2.0")]
    public sealed class BoReferenceController : ServiceContracts.BoReferenceController
    {
        public BoReferenceController(IBoReferenceContract boReferenceSystem ) : base(boReferenceSystem)
        { }
    }
}
