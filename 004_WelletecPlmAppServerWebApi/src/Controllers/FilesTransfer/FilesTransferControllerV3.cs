/*
 * Exposes file-transfer endpoints under API versions 3.0, 4.0 and 5.0, all hidden from the API
 * explorer. Three actions pass straight through to the distributed contract: one starts a transfer
 * of version-bound files between objects, and two query or cancel that job by the id it returned.
 * The upload action validates the form, checks the version out, and reads the version's attached
 * file names. It then passes the uploaded archive to the zip upload service, sets the object
 * state, and saves and checks in. If the upload is cancelled or fails, the checkout is cancelled
 * instead.
 */
using Welletec.Plm.AppServer.Common;
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.Contracts.Models;
using Welletec.Plm.AppServer.WebApi.DTO.FilesTransfer;
using Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo.GetInfoAboutVersionOutputDtos;
using Welletec.Plm.AppServer.WebApi.Extensions;
using Welletec.Plm.AppServer.WebApi.Utilities;
using Asp.Versioning;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;

namespace Welletec.Plm.AppServer.WebApi.Controllers.FilesTransfer;

/// <summary>
/// API для копирования/перемещения файлов из хранилища в хранилище.
/// </summary>
[Tags("FilesTransfer")]
[Route("api/v{version:apiVersion}/FilesTransfer")]
[ApiVersion("3.0"), ApiVersion("4.0"), ApiVersion("5.0")]
public class FilesTransferControllerV3 : ApiController
{
    /// <summary>
    /// Only the three job endpoints use this field. The other five dependencies serve the upload
    /// endpoint.
    /// </summary>
    private readonly IDistributedContract _fileTransferService;
    private readonly IZipFileUploadService _zipFileUploadService;
    private readonly IObjectInfoContract _objectInfoContract;
    private readonly ICheckOutContract _checkOutContract;
    private readonly IMainSystemConnectionContract _connectionContract;
    private readonly IEditObjectContract _editObjectContract;

    public FilesTransferControllerV3(
        IDistributedContract fileTransferService,
        IZipFileUploadService zipFileUploadService,
        IObjectInfoContract objectInfoContract,
        ICheckOutContract checkOutContract,
        IMainSystemConnectionContract connectionContract,
        IEditObjectContract editObjectContract)
    {
        _fileTransferService = fileTransferService;
        _zipFileUploadService = zipFileUploadService;
        _objectInfoContract = objectInfoContract;
        _checkOutContract = checkOutContract;
        _connectionContract = connectionContract;
        _editObjectContract = editObjectContract;
    }

    /// <summary>
    /// Выполняет перенос файлов, привязанных к версии, между объектами.
    /// </summary>
    /// <param name="objectParams">Параметры для запуска длительной задачи по копированию/перемещению файлов, привязанных к версии.</param>
    /// <returns>Фоновое задание по переносу файлов пользователя.</returns>
    /// <response code="200">Запуск задания по переносу файлов пользователя прошел успешно.</response>
    [ApiExplorerSettings(IgnoreApi = true)]
    [HttpPost("file-transfer")]
    public IActionResult FileTransfer(FileTransferInputDto objectParams)
    {
        // The returned job id is sent back with 200. It is the value the get-job-info and
        // cancel-job routes expect in their path.
        var jobId = _fileTransferService.StartTransferFilesTask(
            objectParams.SourceVersionId,
            objectParams.DestinationVersionId,
            objectParams.DestinationAddress,
            objectParams.DestinationDatabase,
            objectParams.DestinationWebLoodsmanSessionId,
            objectParams.DestinationLogin,
            objectParams.DestinationPassword,
            objectParams.SourceObjectState,
            objectParams.DestinationObjectState);
        return Ok(jobId);
    }

    /// <summary>
    /// Возвращает статус задания по переносу файлов.
    /// </summary>
    /// <param name="jobId">Идентификатор задания по переносу файлов.</param>
    /// <returns>Текущий статус выполнения задания по переносу файлов.</returns>
    /// <response code="200">Данные успешно получены.</response>
    [ApiExplorerSettings(IgnoreApi = true)]
    [HttpGet("get-job-info/{jobId}")]
    public IActionResult GetJobInfo(string jobId)
    {
        // The status object from the contract is returned unchanged.
        var status = _fileTransferService.GetStatusTransferFilesTask(jobId);
        return Ok(status);
    }

    /// <summary>
    /// Отменяет выполнение задания по переносу файлов.
    /// </summary>
    /// <param name="jobId">Идентификатор задания по переносу файлов.</param>
    /// <response code="200">Данные успешно получены.</response>
    [ApiExplorerSettings(IgnoreApi = true)]
    [HttpPut("cancel-job/{jobId}")]
    public IActionResult CancelJob(string jobId)
    {
        _fileTransferService.CancelTransferFilesTask(jobId);
        return Ok();
    }

    /// <summary>
    /// Загрузить файлы вложений в хранилище проекта.
    /// </summary>
    /// <param name="objectParams">Параметры для загрузки файла вложений в хранилище проекта.</param>
    /// <param name="cancellationToken"><see cref="CancellationToken"/>.</param>
    /// <returns>Путь загруженного файла вложения в хранилище проекта.</returns>
    /// <response code="200">Файл был успешно загружен в хранилище проекта.</response>
    [ApiExplorerSettings(IgnoreApi = true)]
    [HttpPost("upload-transfer-file")]
    [DisableRequestSizeLimit]
    public async Task<IActionResult> UploadTransferFile([FromForm] UploadTransferFileInputDto objectParams, CancellationToken cancellationToken)
    {
        // Validation errors are added to ModelState alongside any binding errors, so the 400
        // response lists every problem at once.
        ValidateInputParameters(objectParams);

        if (!ModelState.IsValid)
        {
            return BadRequest(ModelState);
        }

        // The problem object is created before any work starts. A failure branch fills in its
        // Title, and at the end a non-empty Title selects the 500 response.
        var internalServerError = new ProblemDetails
        {
            Instance = HttpContext.Request.Path,
            Status = StatusCodes.Status500InternalServerError,
        };

        // The active checkout and base are captured here and passed to every CheckOutHelper call
        // below. That way each helper receives the context that was current before this request.
        var originalCheckOut = (string)_checkOutContract.CurrentCheckOut;
        var originalBase = _connectionContract.CurrentBase;
        var checkout = CheckOutHelper.AddObjectToCheckout(_checkOutContract, objectParams.Database, objectParams.VersionId, originalBase, originalCheckOut);
        // If the version could not be checked out, the checkout error becomes the 500 title and
        // detail, and nothing is uploaded.
        if (checkout.IsFailure)
        {
            internalServerError.Title = checkout.Error;
            internalServerError.Detail = checkout.Error;
            return StatusCode(StatusCodes.Status500InternalServerError, internalServerError);
        }

        var files = new List<string>();

        try
        {
            // The empty string arguments and the out value are not used afterwards. Each mode-7
            // row becomes one expected file path made by joining LocalName and Name. The Select is
            // lazy, so the rows are only read when the upload service enumerates the sequence.
            var fileList = _objectInfoContract.GetInfoAboutVersion7AsDataTable(
                    string.Empty,
                    string.Empty,
                    string.Empty,
                    objectParams.VersionId,
                    out var attachedFiles)
                .ReadToEnumerable<GetInfoAboutVersionMode7OutputDto>(true)
                .Select(f => f.LocalName + f.Name);

            // The form file stream is disposed when the try block ends, after the upload has
            // finished reading it.
            using var fileStream = objectParams.FileData.OpenReadStream();
            files = (await _zipFileUploadService.UploadFilesInZipStream(
                    fileStream, fileList, objectParams.VersionId, cancellationToken))
                .ToList();

            // The state change, save and check-in run only after the archive upload completes
            // without exceptions. Save comes before check-in, so the check-in covers the saved
            // changes.
            _editObjectContract.UpdateStateOnObjectById(objectParams.VersionId, objectParams.ObjectState);
            CheckOutHelper.SaveChanges2(_checkOutContract, objectParams.Database, checkout.Value, originalBase, originalCheckOut);
            CheckOutHelper.CheckIn2(_checkOutContract, objectParams.Database, checkout.Value, originalBase, originalCheckOut);
        }
        catch (OperationCanceledException) when (cancellationToken.IsCancellationRequested)
        {
            // This branch applies only when the request's own token was cancelled. The checkout is
            // cancelled and no exception escapes. Because Title stays empty, the method then
            // returns 200 with the empty file list.
            CheckOutHelper.CancelCheckOut(_checkOutContract, objectParams.Database, checkout.Value, originalBase, originalCheckOut);
        }
        catch (Exception ex)
        {
            // The checkout is cancelled before the exception is rethrown. As a result, the
            // response for this failure comes from the pipeline, not from the problem object.
            CheckOutHelper.CancelCheckOut(_checkOutContract, objectParams.Database, checkout.Value, originalBase, originalCheckOut);
            internalServerError.Title = ex.Message;
            internalServerError.Detail = ex.StackTrace;
            throw;
        }

        // Reached with an empty Title on success and on cancellation, giving 200 with the stored
        // paths.
        return string.IsNullOrEmpty(internalServerError.Title) ?
            Ok(files) :
            StatusCode(StatusCodes.Status500InternalServerError, internalServerError);
    }

    /// <summary>
    /// Осуществляет валидацию входных параметров метода.
    /// </summary>
    /// <param name="objectParams">Параметры для метода.</param>
    private void ValidateInputParameters(UploadTransferFileInputDto objectParams)
    {
        // A null request adds one model-level error and skips the field checks, which would
        // otherwise dereference null.
        if (objectParams == null)
        {
            ModelState.AddModelError("", "Запрос не может быть пустым.");
            return;
        }

        if (string.IsNullOrWhiteSpace(objectParams.Database))
        {
            ModelState.AddModelError("Database", "Имя базы не может быть пустым.");
        }

        // Only positive ids pass. For example, 0 and -5 both add a VersionId error.
        if (objectParams.VersionId <= 0)
        {
            ModelState.AddModelError("VersionId", "Идентификатор не может быть отрицательным или равен 0.");
        }

        if (objectParams.FileData == null)
        {
            ModelState.AddModelError("FileData", "Файловый архив не может быть пустым.");
        }

        // The property pattern matches only a non-null file, so a missing file gets the single
        // error above. A present file whose Length is zero gets this error instead.
        if (objectParams.FileData is { Length: <= 0 })
        {
            ModelState.AddModelError("FileData", "Файловый архив не может иметь размер 0.");
        }
    }
}
