/*
 * Serves the sequence actions for API versions 3.0 to 5.0 and replaces GetSequences with a version
 * that returns V3 output DTOs. The other actions come unchanged from the earlier controllers.
 */
using System.Collections.Generic;
using System.Linq;
using Asp.Versioning;

namespace Welletec.Plm.AppServer.WebApi.Controllers.Sequence;

using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;

using AppServer.Contracts.ConfigServer;

using Attributes;

using DTO.Sequence;

using Extensions;

[Tags("Sequence")]
[ApiVersion("3.0")]
[ApiVersion("4.0")]
[ApiVersion("5.0")]
public class SequenceControllerV3 : SequenceControllerV2
{
    #region .ctor

    public SequenceControllerV3(ISequenceContract sequenceSystem)
        : base(sequenceSystem)
    {
    }

    #endregion

    #region Methods

    #region GetSequences

    [TestCoverage("3.0")]
    [MapToApiVersion("3.0")]
    [MapToApiVersion("4.0")]
    [MapToApiVersion("5.0")]
    [HttpGet("get-sequences")]
    public new ActionResult<IEnumerable<V3_GetSequencesOutputDto>> GetSequences(int? vaNumeratorId)
    {
        // `new` hides the base GetSequences, and only this method is mapped to 3.0 through 5.0.
        // ToList reads all rows before Ok wraps them in an ActionResult.
        var items = _sequenceSystem.GetSequences(vaNumeratorId)
            .ReadToEnumerable<V3_GetSequencesOutputDto>()
            .ToList();

        return Ok(items);
    }

    #endregion

    #endregion
}
