/*
 * Exposes HTTP actions, all hidden from API documentation, for moving an object version's files.
 * Three actions hand a transfer job to the distributed service, then query or cancel it by the job
 * id it returns. The upload action checks the version out, reads its file list to build the
 * expected local names, unpacks the posted zip through the upload service, updates the object
 * state, then saves and checks in. The current checkout and base are captured first and passed to
 * every CheckOutHelper call, and a throw or cancellation inside the upload cancels the checkout.
 */
using Welletec.Plm.AppServer.Common;
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.Contracts.Models;
using Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo.GetInfoAboutVersionOutputDtos;
using Welletec.Plm.AppServer.WebApi.Extensions;
using Welletec.Plm.AppServer.WebApi.Utilities;
using Asp.Versioning;
using CSharpFunctionalExtensions;
using Microsoft.AspNetCore.Mvc;
using Welletec.Plm.AppServer.WebApi.DTO.FilesTransfer;

namespace Welletec.Plm.AppServer.WebApi.Controllers.FilesTransfer
{
    [Route("api/v{version:apiVersion}/[controller]")]
    [ApiVersion("3.0")]
    public class FilesTransferController : ApiController
    {
        /// <summary>
        /// Starts, reads the status of and cancels transfer jobs, each identified by the string id
        /// that StartTransferFilesTask returns.
        /// </summary>
        private readonly IDistributedContract _fileTransferService;
        private readonly IZipFileUploadService _zipFileUploadService;
        private readonly IObjectInfoContract _objectInfoContract;
        private readonly ICheckOutContract _checkOutContract;
        private readonly IMainSystemConnectionContract _connectionContract;
        private readonly IEditObjectContract _editObjectContract;

        public FilesTransferController(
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

        [ApiExplorerSettings(IgnoreApi = true)]
        [MapToApiVersion("3.0")]
        [HttpPost("file-transfer")]
        public IActionResult FileTransfer(FileTransferInputDto objectParams)
        {
            // Passes every DTO field straight through and returns the job id in a 200 response;
            // progress is read through GetJobInfo and stopped through CancelJob with the same id.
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

        [ApiExplorerSettings(IgnoreApi = true)]
        [MapToApiVersion("3.0")]
        [HttpGet("get-job-info/{jobId}")]
        public IActionResult GetJobInfo(string jobId)
        {
            // Returns whatever status the service reports for the id in a 200 response; the id is
            // not checked here.
            var jobStateName = _fileTransferService.GetStatusTransferFilesTask(jobId);
            return Ok(jobStateName);
        }

        [ApiExplorerSettings(IgnoreApi = true)]
        [HttpPut("cancel-job/{jobId}")]
        public IActionResult CancelJob(string jobId)
        {
            _fileTransferService.CancelTransferFilesTask(jobId);
            return Ok();
        }

        [ApiExplorerSettings(IgnoreApi = true)]
        [MapToApiVersion("3.0")]
        [HttpPost("upload-transfer-file")]
        [DisableRequestSizeLimit]
        public async Task<IActionResult> UploadTransferFile(
            [FromForm] UploadTransferFileInputDto objectParams,
            CancellationToken cancellationToken)
        {
            // Errors are added to ModelState, so the IsValid check below also covers model-binding
            // errors, and a null request gets a 400 before any property is read.
            ValidateInputParameters(objectParams);
            if (!ModelState.IsValid)
            {
                return BadRequest(ModelState);
            }

            // Prepared before the checkout so each failure path reports the request path with
            // status 500.
            var internalServerError = new ProblemDetails
            {
                Instance = HttpContext.Request.Path,
                Status = StatusCodes.Status500InternalServerError
            };

            // Captured before AddObjectToCheckout runs and passed unchanged to every later
            // CheckOutHelper call.
            var originalCheckOut = _checkOutContract.CurrentCheckOut;
            var originalBase = _connectionContract.CurrentBase;

            // On failure the helper's message fills both Title and Detail of a 500 response and no
            // cancel is attempted; on success checkout.Value is passed to save, check-in and
            // cancel.
            var checkout = CheckOutHelper.AddObjectToCheckout(_checkOutContract, objectParams.Database, objectParams.VersionId, originalBase, originalCheckOut);
            if (checkout.IsFailure)
            {
                internalServerError.Title = checkout.Error;
                internalServerError.Detail = checkout.Error;
                return StatusCode(StatusCodes.Status500InternalServerError, internalServerError);
            }

            var files = new List<string>();
            var localNameList = new List<PdmProjectFile>();

            try
            {
                var getInfoAboutVersionDtos = _objectInfoContract.GetInfoAboutVersion7AsDataTable(string.Empty, string.Empty, string.Empty,
                    objectParams.VersionId, out var pdmProjectFilesList);
                // Each expected name is LocalName followed by Name, e.g. LocalName "Docs\" and
                // Name "a.pdf" give "Docs\a.pdf"; the sequence is lazy and is enumerated only when
                // the upload service reads it.
                var objectLocalName = getInfoAboutVersionDtos.ReadToEnumerable<GetInfoAboutVersionMode7OutputDto>(true)
                    .Select(f => f.LocalName + f.Name);

                // The using block disposes the upload stream whether the steps inside finish or
                // throw.
                using (var fileStream = objectParams.FileData.OpenReadStream())
                {
                    // ToList fixes the returned names, which become the body of the 200 response.
                    files = (await _zipFileUploadService.UploadFilesInZipStream(fileStream, objectLocalName, objectParams.VersionId, cancellationToken)).ToList();

                    // State change, save and check-in run in this order inside the try, so a throw
                    // from any of them reaches the catch blocks that cancel the checkout.
                    _editObjectContract.UpdateStateOnObjectById(objectParams.VersionId, objectParams.ObjectState);

                    CheckOutHelper.SaveChanges2(_checkOutContract, objectParams.Database, checkout.Value, originalBase, originalCheckOut);
                    CheckOutHelper.CheckIn2(_checkOutContract, objectParams.Database, checkout.Value, originalBase, originalCheckOut);
                }
            }
            catch (OperationCanceledException) when (cancellationToken.IsCancellationRequested)
            {
                CheckOutHelper.CancelCheckOut(_checkOutContract, objectParams.Database, checkout.Value, originalBase, originalCheckOut);
            }
            catch (Exception ex)
            {
                // The checkout is cancelled before the exception is rethrown with its original
                // stack.
                CheckOutHelper.CancelCheckOut(_checkOutContract, objectParams.Database, checkout.Value, originalBase, originalCheckOut);
                internalServerError.Title = ex.Message;
                internalServerError.Detail = ex.StackTrace;
                throw;
            }

            // Responds 200 with the collected file names unless an error title was recorded.
            return string.IsNullOrEmpty(internalServerError.Title) ? Ok(files) : StatusCode(StatusCodes.Status500InternalServerError, internalServerError);
        }

        /// <summary>
        /// Errors accumulate, so one response can list several problems, while a null request stops
        /// after one general error. FileData is checked separately for null and for a length of
        /// zero or less.
        /// </summary>
        private void ValidateInputParameters(UploadTransferFileInputDto objectParams)
        {
            if (objectParams == null)
            {
                ModelState.AddModelError(string.Empty, "Запрос не может быть пустым.");
                return;
            }
            if (string.IsNullOrWhiteSpace(objectParams.Database))
            {
                ModelState.AddModelError(nameof(objectParams.Database), "Имя базы не может быть пустым.");
            }
            if (objectParams.VersionId <= 0)
            {
                ModelState.AddModelError(nameof(objectParams.VersionId), "Идентификатор не может быть отрицательным или равен 0.");
            }
            if (objectParams.FileData == null)
            {
                ModelState.AddModelError(nameof(objectParams.FileData), "Файловый архив не может быть пустым.");
            }
            if (objectParams.FileData != null && objectParams.FileData.Length <= 0)
            {
                ModelState.AddModelError(nameof(objectParams.FileData), "Файловый архив не может иметь размер 0.");
            }
        }
    }
}
