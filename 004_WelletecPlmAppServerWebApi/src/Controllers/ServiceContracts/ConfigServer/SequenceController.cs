/*
 * Exposes sequence management under api/Sequence as thin actions that pass DTO fields straight to
 * ISequenceContract. Reads return contract rows mapped into output DTOs through ReadToEnumerable,
 * and writes return nothing, so a void action answers 200 with an empty body. Only InsSequence
 * returns data: the new sequence id, taken from the contract's out parameter.
 */
using Welletec.Plm.AppServer.Contracts.ConfigServer;
using Welletec.Plm.AppServer.WebApi.Attributes;
using Welletec.Plm.AppServer.WebApi.DTO.Sequence;
using Welletec.Plm.AppServer.WebApi.Extensions;
using Asp.Versioning;
using Microsoft.AspNetCore.Mvc;
using System.Collections.Generic;

namespace Welletec.Plm.AppServer.WebApi.Controllers.ServiceContracts.ConfigServer
{
    [Route("api/[controller]")]
    [ApiController]
    [ApiVersion("1.0")]
    public class SequenceController : ApiController
    {
        private readonly ISequenceContract _sequenceSystem;

        public SequenceController(ISequenceContract sequenceSystem)
        {
            _sequenceSystem = sequenceSystem;
        }

        /// <summary>
        /// Удаляет указанную последовательность.
        /// </summary>
        [TestCoverage]
        [HttpPost("drop-sequence")]
        public void DropSequence(DropSequenceInputDto objectParams)
        {
            // Only the DTO's Id reaches the contract, and any other fields are ignored.
            _sequenceSystem.DropSequence(objectParams.Id);
        }

        /// <summary>
        /// Получение списка последовательностей.
        /// </summary>
        [TestCoverage]
        [HttpGet("get-sequences")]
        public IEnumerable<GetSequencesOutputDto> GetSequences(int? vaNumeratorId)
        {
            // vaNumeratorId is an optional query value, and when it is omitted null is passed to
            // the contract unchanged.
            return _sequenceSystem.GetSequences(vaNumeratorId).ReadToEnumerable<GetSequencesOutputDto>();
        }

        /// <summary>
        /// Вставляет новую последовательность.
        /// </summary>
        [TestCoverage]
        [HttpPost("ins-sequence")]
        public int InsSequence(InsSequenceInputDto objectParams)
        {
            // The contract returns the new id through the out parameter instead of as a return
            // value.
            _sequenceSystem.InsSequence(objectParams.Name, objectParams.Format,
                objectParams.Increment, objectParams.MinValue, objectParams.MaxValue, objectParams.IsCycled, out var vaSequenceId);
            // The out value is converted with an explicit int cast and becomes the response body.
            return (int)vaSequenceId;
        }

        /// <summary>
        /// Сбрасывает указанную последовательность.
        /// </summary>
        [TestCoverage]
        [HttpPost("reset-sequence")]
        public void ResetSequence(ResetSequenceInputDto objectParams)
        {
            // Like DropSequence, only the Id selects which sequence is reset.
            _sequenceSystem.ResetSequence(objectParams.Id);
        }

        /// <summary>
        /// Обновляет информацию по последовательности с указанным идентификатором.
        /// </summary>
        [TestCoverage]
        [HttpPost("update-sequence")]
        public void UpdateSequence(UpdateSequenceInputDto objectParams)
        {
            // Every definition field from the DTO is forwarded along with the Id that selects the
            // sequence, in the same order as for InsSequence.
            _sequenceSystem.UpdateSequence(objectParams.Id, objectParams.Name, objectParams.Format,
                objectParams.Increment, objectParams.MinValue, objectParams.MaxValue, objectParams.IsCycled);
        }
    }
}
