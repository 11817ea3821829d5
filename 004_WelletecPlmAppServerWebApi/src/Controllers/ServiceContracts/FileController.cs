/*
 * Exposes document file operations over HTTP by turning request DTOs into calls on one injected
 * IFileContract and mapping the outcome to HTTP results. Directory and name pairs are wrapped as
 * FilePath values before they reach the contract. Rename compares the old and new paths first and
 * calls the contract only when they differ. File content arrives in three ways: as a byte array in
 * a JSON body, as a form file buffered into memory, or as a form file streamed straight to the
 * contract. Delete answers NotFound when the contract reports failure.
 */
using Asp.Versioning;
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.WebApi.Attributes;
using Welletec.Plm.AppServer.WebApi.DTO.File;
using Welletec.Plm.AppServer.WebApi.Extensions;
using Welletec.Plm.AppServer.Contracts.Models;
using Microsoft.AspNetCore.Mvc;

namespace Welletec.Plm.AppServer.WebApi.Controllers.ServiceContracts
{
    [ApiVersion("1.0")]
    [Route("api/[controller]")]
    [ApiController]
    public class FileController : ApiController
    {
        private readonly IFileContract _fileSystem;

        public FileController(IFileContract fileSystem)
        {
            _fileSystem = fileSystem;
        }

        [HttpPost("check-file-name-ex")]
        public IEnumerable<CheckFileNameExOutputDto> CheckFileNameEx([FromBody] CheckFileNameExInputDto objectParams)
        {
            // The contract's result is converted by ReadToEnumerable into a sequence of output
            // DTOs, which MVC serializes as the response body.
            return _fileSystem.CheckFileNameEx(objectParams.FileName, objectParams.Localname).ReadToEnumerable<CheckFileNameExOutputDto>();
        }

        [HttpPost("rename-file-by-id")]
        public IActionResult RenameFileById([FromBody] RenameFileByIdInputDto objectParams)
        {
            var oldFilePath = new FilePath(objectParams.FullFilePath, objectParams.FileName);
            var newFilePath = new FilePath(objectParams.NewFullFilePath, objectParams.NewFileName);
            // When the two paths compare equal, the rename is a no-op and Ok is returned without
            // calling the contract.
            if (oldFilePath.Equals(newFilePath))
            {
                return Ok();
            }
            else
            {
                // The out value is discarded, so the response is Ok whenever Rename returns
                // without throwing.
                _fileSystem.Rename(objectParams.IdDocument, oldFilePath, newFilePath, out _);
                return Ok();
            }
        }

        [ApiExplorerSettings(IgnoreApi = true)]
        [Obsolete]
        [HttpPost("up-file-by-id")]
        public IActionResult UpFileById([FromBody] UpFileByIdInputDto objectParams)
        {
            _fileSystem.UpFileById(objectParams.IdDocument, objectParams.FileName, objectParams.FullFilePath,
                objectParams.FileData,
                objectParams.DateOfCreate, objectParams.Delete);
            return Ok();
        }

        [ApiExplorerSettings(IgnoreApi = true)]
        [Obsolete]
        [HttpPost("upload-file-by-id")]
        public async Task<IActionResult> UploadFileById([FromForm] int idDocument, [FromForm] string fileName, [FromForm] string fullFilePath, [FromForm] IFormFile fileData)
        {
            // Only the id, the name and the presence of the file are checked, so a blank
            // fullFilePath still passes to the contract.
            if (idDocument == 0 || string.IsNullOrWhiteSpace(fileName) || fileData == null) return BadRequest("Ошибка параметров запроса");

            using MemoryStream ms = new MemoryStream();
            // The whole upload is buffered in memory before it is passed on as a byte array, so
            // memory use grows with the file size.
            await fileData.CopyToAsync(ms);
            var bytes = ms.ToArray();

            // The default date and a false delete flag fill the same positional slots that the
            // JSON variant fills from DateOfCreate and Delete.
            _fileSystem.UpFileById(idDocument, fileName, fullFilePath, bytes, default, false);
            return Ok();
        }

        /// <summary>
        /// Метод регистрирует файл, предварительно создав соответствующие типу документа объекты.
        /// </summary>
        /// <param name="objectParams"></param>
        /// <returns>Возвращает идентификаторы созданных объектов.</returns>
        [IgnoreApiExceptVersionTo("1.0")]
        [Obsolete]
        [HttpPost("registration-of-file")]
        public IActionResult RegistrationOfFile([FromBody] RegistrationOfFileInputDto objectParams)
        {
            var result = _fileSystem.RegistrationOfFile(objectParams.TypeName, objectParams.ProductName,
                objectParams.VersionNumber, objectParams.IdDocument, objectParams.FileName, objectParams.FullFilePath);
            return Ok(result);
        }

        [HttpPost("add")]
        public IActionResult AddFile([FromForm] AddFileInputDto objectParams)
        {
            // Size is the form file's length in bytes, and the UTC fields come from
            // ToUniversalTime, which treats Unspecified-kind values as local time.
            var properties = new FileProperties
            {
                Size = objectParams.FileData.Length,
                CreatedAt = objectParams.CreatedAt,
                CreatedUtc = objectParams.CreatedAt.ToUniversalTime(),
                ModifiedAt = objectParams.ModifiedAt,
                ModifiedUtc = objectParams.ModifiedAt.ToUniversalTime()
            };
            var filePath = new FilePath(objectParams.Directory, objectParams.FileName);
            // The stream is disposed when the method returns, so AddFileWeb has to finish reading
            // it before it returns.
            using var fileStream = objectParams.FileData.OpenReadStream();
            _fileSystem.AddFileWeb(objectParams.IdDocument, filePath, properties, fileStream);
            return Ok();
        }

        [HttpDelete("delete")]
        public IActionResult DeleteFile(DeleteFileInputDto objectParams)
        {
            var filePath = new FilePath(objectParams.Directory, objectParams.FileName);
            // A false result from the contract becomes 404, and a true result becomes 200 with no
            // body.
            if (!_fileSystem.Delete(objectParams.IdDocument, filePath, out _))
            {
                return NotFound();
            }
            return Ok();
        }
    }
}
