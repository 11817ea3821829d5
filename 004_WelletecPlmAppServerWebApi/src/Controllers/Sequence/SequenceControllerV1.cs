/*
 * Forwards sequence create, update, reset, drop and list requests to the sequence contract. Body
 * DTOs are unpacked into arguments, and listing reads the packet into DTOs. Void actions answer
 * with an empty 200. The contract field is protected for the versioned subclasses.
 */
using System.Collections.Generic;
using Asp.Versioning;

namespace Welletec.Plm.AppServer.WebApi.Controllers.Sequence;

using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;

using AppServer.Contracts.ConfigServer;

using Attributes;

using DTO.Sequence;

using Extensions;

[Tags("Sequence")]
[Route("api/Sequence")]
[ApiVersion("1.0")]
public class SequenceControllerV1 : ApiController
{
    #region Fields

    protected readonly ISequenceContract _sequenceSystem;

    #endregion

    #region .ctor

    public SequenceControllerV1(ISequenceContract sequenceSystem)
    {
        _sequenceSystem = sequenceSystem;
    }

    #endregion

    #region Methods

    #region DropSequence

    /// <summary>
    /// Test coverage here runs through 3.0, while GetSequences stops at 2.0 because the V3
    /// controller replaces it.
    /// </summary>
    [TestCoverage("1.0", "2.0", "3.0")]
    [HttpPost("drop-sequence")]
    public void DropSequence(DropSequenceInputDto objectParams)
    {
        _sequenceSystem.DropSequence(objectParams.Id);
    }

    #endregion

    #region GetSequences

    [TestCoverage("1.0", "2.0")]
    [HttpGet("get-sequences")]
    public IEnumerable<GetSequencesOutputDto> GetSequences(int? vaNumeratorId)
    {
        // A null numerator id is passed through unchanged to the contract.
        return _sequenceSystem.GetSequences(vaNumeratorId)
           .ReadToEnumerable<GetSequencesOutputDto>();
    }

    #endregion

    #region InsSequence

    [TestCoverage("1.0", "2.0", "3.0")]
    [HttpPost("ins-sequence")]
    public int InsSequence(InsSequenceInputDto objectParams)
    {
        // The contract returns the new id through an out parameter. It is cast to int for the
        // response, which truncates if the contract's type is wider.
        _sequenceSystem.InsSequence(
            objectParams.Name,
            objectParams.Format,
            objectParams.Increment,
            objectParams.MinValue,
            objectParams.MaxValue,
            objectParams.IsCycled,
            out var id);
        return (int)id;
    }

    #endregion

    #region ResetSequence

    [TestCoverage("1.0", "2.0", "3.0")]
    [HttpPost("reset-sequence")]
    public void ResetSequence(ResetSequenceInputDto objectParams)
    {
        // Only the id from the body is used, as in DropSequence.
        _sequenceSystem.ResetSequence(objectParams.Id);
    }

    #endregion

    #region UpdateSequence

    [TestCoverage("1.0", "2.0", "3.0")]
    [HttpPost("update-sequence")]
    public void UpdateSequence(UpdateSequenceInputDto objectParams)
    {
        _sequenceSystem.UpdateSequence(
            objectParams.Id,
            objectParams.Name,
            objectParams.Format,
            objectParams.Increment,
            objectParams.MinValue,
            objectParams.MaxValue,
            objectParams.IsCycled);
    }

    #endregion

    #endregion
}
