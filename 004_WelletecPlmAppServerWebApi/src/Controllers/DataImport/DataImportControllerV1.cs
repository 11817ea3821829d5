using System;
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.WebApi.DTO.DataImport;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Asp.Versioning;

namespace Welletec.Plm.AppServer.WebApi.Controllers.DataImport;

/// <summary>
/// These routes are V1 only. Every action is marked obsolete, which gives compile warnings to C#
/// callers while requests are still served.
/// </summary>
[Tags("DataImport")]
[Route("api/DataImport")]
[ApiVersion(ApiVersions.V1)]
public class DataImportControllerV1(IDataImportContract dataImportSystem) : ApiController
{
    private readonly IDataImportContract _dataImportSystem = dataImportSystem;

    /// <summary>
    /// Начать импорт внешних данных в БД
    /// </summary>
    /// <returns>Идентификатор процесса переноса</returns>
    [HttpPost("begin-import")]
    [Obsolete("Метод API устарел. Функциональность импорта внешних данных в базу данных не поддерживается.")]
    public string BeginImport([FromBody] BeginImportInputDto objectParams)
    {
        // The contract returns object, so a direct cast throws if the value is not a string. A
        // null value passes.
        return (string)_dataImportSystem.BeginImport(objectParams.DbName, objectParams.FileName, objectParams.Data);
    }

    /// <summary>
    /// Отменить импорт внешних данных в БД
    /// </summary>
    /// <param name="idThread">Идентификатор процесса переноса, полученный в результате вызова BeginImport</param>
    [HttpPost("cancel-import")]
    [Obsolete("Метод API устарел. Функциональность импорта внешних данных в базу данных не поддерживается.")]
    public IActionResult CancelImport(int idThread)
    {
        _dataImportSystem.CancelImport(idThread);
        return Ok();
    }

    /// <summary>
    /// Получить информацию о процессе импорта внешних данных в БД
    /// </summary>
    /// <param name="idThread">Идентификатор процесса переноса, полученный в результате вызова BeginImport</param>
    /// <returns>Сущность, содержащая текущий статус импорта, лог полученный при обработке данных и информация о позиции обработки и необходимом количестве операций по импорту</returns>
    [HttpGet("get-info-about-import")]
    [Obsolete("Метод API устарел. Функциональность импорта внешних данных в базу данных не поддерживается.")]
    public GetInfoAboutImportOutputDto GetInfoAboutImport(int idThread)
    {
        // Status, CurrentPosition and AmountOperation are unboxed with direct int casts, so null
        // or another type throws. Log uses as and becomes null if it is not a string.
        _dataImportSystem.GetInfoAboutImport(idThread, out object status, out object log, out object currentPosition, out object amountOperation);
        return new GetInfoAboutImportOutputDto
        {
            Status = (int)status, 
            Log = log as string, 
            CurrentPosition = (int)currentPosition, 
            AmountOperation = (int)amountOperation
        };
    }

    /// <summary>
    /// Приостановить процесс импорта внешних данных в БД
    /// </summary>
    /// <param name="idThread">Идентификатор процесса переноса, полученный в результате вызова BeginImport</param>
    [HttpPost("pause-import")]
    [Obsolete("Метод API устарел. Функциональность импорта внешних данных в базу данных не поддерживается.")]
    public IActionResult PauseImport(int idThread)
    {
        _dataImportSystem.PauseImport(idThread);
        return Ok();
    }

    /// <summary>
    /// Возобновить процесс импорта внешних данных в БД
    /// </summary>
    /// <param name="idThread">Идентификатор процесса переноса, полученный в результате вызова BeginImport</param>
    [HttpPost("resume-import")]
    [Obsolete("Метод API устарел. Функциональность импорта внешних данных в базу данных не поддерживается.")]
    public IActionResult ResumeImport(int idThread)
    {
        _dataImportSystem.ResumeImport(idThread);
        return Ok();
    }
}
