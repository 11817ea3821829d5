/*
 * Forwards integrator requests to one injected IIntegratorContract with no logic of its own.
 * Lookups take simple query parameters over GET, while the other calls take a JSON body. Tabular
 * results are converted into output DTO sequences with ReadToEnumerable. GetDataByMask returns raw
 * bytes, and SetFileStatus answers Ok with no body.
 */
using Asp.Versioning;
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.WebApi.Attributes;
using Welletec.Plm.AppServer.WebApi.DTO.Integrator;
using Welletec.Plm.AppServer.WebApi.Extensions;
using Microsoft.AspNetCore.Mvc;

namespace Welletec.Plm.AppServer.WebApi.Controllers.ServiceContracts
{
    [ApiVersion("1.0")]
    [Route("api/[controller]")]
    [ApiController]
    public class IntegratorController : ApiController
    {
        private readonly IIntegratorContract _integratorSystem;

        public IntegratorController(IIntegratorContract integratorSystem)
        {
            _integratorSystem = integratorSystem;
        }

        [HttpGet("get-edited-documents")]
        public IEnumerable<GetEditedDocumentsOutputDto> GetEditedDocuments(string checkout, string dbName)
        {
            return _integratorSystem.GetEditedDocuments(checkout, dbName).ReadToEnumerable<GetEditedDocumentsOutputDto>();
        }

        [HttpPost("get-data-by-mask")]
        public byte[]? GetDataByMask([FromBody] GetDataByMaskInputDto objectParams)
        {
            // The bytes are returned as is; a null result is answered by ASP.NET Core's default
            // formatters as 204 No Content.
            return _integratorSystem.GetDataByMask(objectParams.IdObject, objectParams.Mask);
        }

        [IgnoreApiExceptVersionTo("1.0")]
        [Obsolete("Метод устарел и больше не используется")]
        [HttpPost("refresh-document-data")]
        public IEnumerable<RefreshDocumentDataOutputDto> RefreshDocumentData([FromBody] RefreshDocumentDataInputDto objectParams)
        {
            // Every input field is passed through unchanged, including the raw Data payload and
            // the Mode value.
            return _integratorSystem.RefreshDocumentData(objectParams.IdVersion, objectParams.IdDocument, objectParams.LinkType,
                objectParams.FileName, objectParams.FullFilePath, objectParams.Data, objectParams.Mode)
                .ReadToEnumerable<RefreshDocumentDataOutputDto>();
        }

        [HttpPost("set-file-status")]
        public IActionResult SetFileStatus([FromBody] SetFileStatusInputDto objectParams)
        {
            // The contract returns nothing here, so Ok is sent whenever the call does not throw.
            _integratorSystem.SetFileStatus(objectParams.IdLink, objectParams.IdFile, objectParams.IdUseCase, objectParams.Status);
            return Ok();
        }

        [HttpGet("get-file-status")]
        public IEnumerable<GetFileStatusOutputDto> GetFileStatus(int idLink, int idFile, int idUseCase)
        {
            // All three ids are bound from the query string, and an absent id binds as zero.
            return _integratorSystem.GetFileStatus(idLink, idFile, idUseCase).ReadToEnumerable<GetFileStatusOutputDto>();
        }

        [HttpGet("get-opened-files")]
        public IEnumerable<GetOpenedFilesOutputDto> GetOpenedFiles(int status)
        {
            return _integratorSystem.GetOpenedFiles(status).ReadToEnumerable<GetOpenedFilesOutputDto>();
        }

    }
}
