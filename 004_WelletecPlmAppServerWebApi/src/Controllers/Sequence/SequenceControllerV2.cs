/*
 * Republishes every V1 sequence action under api/v2/Sequence for API version 2.0 only, and adds no
 * behaviour of its own.
 */
using Asp.Versioning;

namespace Welletec.Plm.AppServer.WebApi.Controllers.Sequence;

using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;

using AppServer.Contracts.ConfigServer;

[Tags("Sequence")]
[Route("api/v{version:apiVersion}/Sequence")]
[ApiVersion("2.0")]
public class SequenceControllerV2 : SequenceControllerV1
{
    #region .ctor

    public SequenceControllerV2(ISequenceContract sequenceSystem)
        : base(sequenceSystem)
    {
    }

    #endregion
}
