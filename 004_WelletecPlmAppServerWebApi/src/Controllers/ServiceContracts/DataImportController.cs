/*
 * Forwards data-import requests to IDataImportContract and converts each result into a string, an
 * Ok response or a DTO. Every endpoint is marked Obsolete. Apart from BeginImport, the calls
 * identify an import by an integer idThread.
 */
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.WebApi.DTO.DataImport;
using Asp.Versioning;
using System;
using Microsoft.AspNetCore.Mvc;

namespace Welletec.Plm.AppServer.WebApi.Controllers.ServiceContracts
{
    /// <summary>
    /// Контроллер для работы с контрактом IDataImportContract
    /// </summary>
    [Route("api/[controller]")]
    [ApiController]
    [ApiVersion("1.0")]
    public class DataImportController : ApiController
    {
        /// <summary>
        /// The only dependency; every endpoint delegates to it and adds no state of its own.
        /// </summary>
        private readonly IDataImportContract _dataImportSystem;

        /// <summary>
        /// Конструктор контроллера
        /// </summary>
        /// <param name="dataImportSystem">Интерфейс для контракта IDataImportContract</param>
        public DataImportController(IDataImportContract dataImportSystem)
        {
            _dataImportSystem = dataImportSystem;
        }

        /// <summary>
        /// Начать процесс импорта
        /// </summary>
        [Obsolete("Метод API устарел. Функциональность импорта внешних данных в базу данных не поддерживается.")]
        [HttpPost("begin-import")]
        public string BeginImport([FromBody] BeginImportInputDto objectParams)
        {
            // The database name, file name and data from the DTO are passed unchanged, and the
            // result is cast to string.
            return (string)_dataImportSystem.BeginImport(objectParams.DbName, objectParams.FileName, objectParams.Data);
        }

        /// <summary>
        /// Отменить импорт
        /// </summary>
        [Obsolete("Метод API устарел. Функциональность импорта внешних данных в базу данных не поддерживается.")]
        [HttpPost("cancel-import")]
        public IActionResult CancelImport(int idThread)
        {
            // The idThread value is passed to the contract as is; this method does not validate
            // it.
            _dataImportSystem.CancelImport(idThread);
            return Ok();
        }

        /// <summary>
        /// Запросить информацию о ходе работы потока
        /// </summary>
        [Obsolete("Метод API устарел. Функциональность импорта внешних данных в базу данных не поддерживается.")]
        [HttpGet("get-info-about-import")]
        public GetInfoAboutImportOutputDto GetInfoAboutImport(int idThread)
        {
            // The contract reports the import's progress through four out parameters, which are
            // then copied into the DTO.
            _dataImportSystem.GetInfoAboutImport(idThread, out var status, out var log, out var currentPosition, out var amountOperation);

            return new GetInfoAboutImportOutputDto
            {
                Status = (int)status,
                Log = log as string,
                CurrentPosition = (int)currentPosition,
                AmountOperation = (int)amountOperation
            };
        }

        /// <summary>
        /// Остановить процесс импорта данных
        /// </summary>
        [Obsolete("Метод API устарел. Функциональность импорта внешних данных в базу данных не поддерживается.")]
        [HttpPost("pause-import")]
        public IActionResult PauseImport(int idThread)
        {
            // Pausing is left to the contract; this endpoint only forwards idThread and returns
            // Ok.
            _dataImportSystem.PauseImport(idThread);
            return Ok();
        }

        /// <summary>
        /// Возобновить процесс импорта данных
        /// </summary>
        [Obsolete("Метод API устарел. Функциональность импорта внешних данных в базу данных не поддерживается.")]
        [HttpPost("resume-import")]
        public IActionResult ResumeImport(int idThread)
        {
            // Resuming mirrors PauseImport, forwarding the same kind of idThread to the contract.
            _dataImportSystem.ResumeImport(idThread);
            return Ok();
        }
    }
}
