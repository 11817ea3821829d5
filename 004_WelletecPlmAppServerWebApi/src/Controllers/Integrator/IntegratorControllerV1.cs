using System;
using System.Collections.Generic;
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.WebApi.Attributes;
using Welletec.Plm.AppServer.WebApi.DTO.Integrator;
using Welletec.Plm.AppServer.WebApi.Extensions;
using Asp.Versioning;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;

namespace Welletec.Plm.AppServer.WebApi.Controllers.Integrator;

/// <summary>
/// Контроллер зарегистрированных в PlmServer'е интеграторов.
/// </summary>
[Tags("Integrator")]
[ApiVersion("1.0")]
[Route("api/Integrator")]
public class IntegratorControllerV1(IIntegratorContract integratorSystem) : ApiController
{
    /// <summary>
    /// This field is protected so that IntegratorControllerV2, which inherits these actions, uses
    /// the same contract instance.
    /// </summary>
    protected readonly IIntegratorContract _integratorSystem = integratorSystem;

    /// <summary>
    /// Изменённые документы для синхронизации.
    /// </summary>
    [HttpGet("get-edited-documents")]
    public IEnumerable<GetEditedDocumentsOutputDto> GetEditedDocuments(string checkout, string dbName)
    {
        // The contract result is read into a sequence of output DTOs, so the client always gets a
        // list rather than a single object.
        return _integratorSystem.GetEditedDocuments(checkout, dbName).ReadToEnumerable<GetEditedDocumentsOutputDto>();
    }

    /// <summary>
    /// Сделать выборку информации, расположенной на сервере GDBM, в соответствии с заданным шаблоном.
    /// </summary>
    [HttpPost("get-data-by-mask")]
    public byte[] GetDataByMask([FromBody] GetDataByMaskInputDto objectParams)
    {
        // Mask and result pass through as opaque byte arrays. Version 5.0 offers the same query
        // with structured DTOs.
        return _integratorSystem.GetDataByMask(objectParams.IdObject, objectParams.Mask);
    }

    /// <summary>
    /// Установить связь файла с объектом и задать статус этого файла.
    /// </summary>
    [IgnoreApiExceptVersionTo("1.0")]
    [Obsolete("Метод устарел и больше не используется")]
    [HttpPost("refresh-document-data")]
    public IEnumerable<RefreshDocumentDataOutputDto> RefreshDocumentData([FromBody] RefreshDocumentDataInputDto objectParams)
    {
        // Arguments are passed by position, so this order must match the contract's parameter
        // order.
        return _integratorSystem.RefreshDocumentData(objectParams.IdVersion, objectParams.IdDocument,
                objectParams.LinkType, objectParams.FileName, objectParams.FullFilePath, objectParams.Data,
                objectParams.Mode)
            .ReadToEnumerable<RefreshDocumentDataOutputDto>();
    }

    /// <summary>
    /// Установить статус существующей связи.
    /// </summary>
    [HttpPost("set-file-status")]
    public IActionResult SetFileStatus([FromBody] SetFileStatusInputDto objectParams)
    {
        // The contract returns nothing here. The client gets an empty 200 once the call completes
        // without throwing.
        _integratorSystem.SetFileStatus(objectParams.IdLink, objectParams.IdFile, objectParams.IdUseCase,
            objectParams.Status);

        return Ok();
    }

    /// <summary>
    /// Получить статус существующей связи.
    /// </summary>
    [HttpGet("get-file-status")]
    public IEnumerable<GetFileStatusOutputDto> GetFileStatus(int idLink, int idFile, int idUseCase)
    {
        // The three ids are passed unchecked. The status comes back as a sequence, not a single
        // value.
        return _integratorSystem.GetFileStatus(idLink, idFile, idUseCase)
            .ReadToEnumerable<GetFileStatusOutputDto>();
    }

    /// <summary>
    /// Получить файлы, открытые на редактирование.
    /// </summary>
    [HttpGet("get-opened-files")]
    public IEnumerable<GetOpenedFilesOutputDto> GetOpenedFiles(int status)
    {
        return _integratorSystem.GetOpenedFiles(status).ReadToEnumerable<GetOpenedFilesOutputDto>();
    }
}
