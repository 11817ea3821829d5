/*
 * Exposes the V1 download endpoints under the versioned route for API versions 2 to 5 and adds two
 * batch endpoints that return several document files in one zip. Each request is turned into a
 * list of FileContent entries; the "ex" variant first resolves each document id from its type
 * name, name and version number. Every entry is checked against object info, and all failures are
 * gathered into one newline-joined 404 message. The archive is then built in memory. Each file is
 * prepared for extraction, given a download session and copied into its own zip entry. A failed
 * preparation stops the build with a 500.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading.Tasks;
using Asp.Versioning;
using Welletec.Plm.AppServer.Common;
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.Contracts.Models;
using Welletec.Plm.AppServer.Controllers.Downloads.Dto;
using Welletec.Plm.AppServer.MainSystem;
using Welletec.Plm.AppServer.Service;
using Welletec.Plm.AppServer.Service.Files;
using Welletec.Plm.AppServer.WebApi.Extensions;
using Welletec.Plm.Common.Protect;
using CSharpFunctionalExtensions;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;

namespace Welletec.Plm.AppServer.Controllers.Downloads;

[Tags("Downloads")]
[Route("api/v{version:apiVersion}/downloads")]
[ApiVersion("2.0")]
[ApiVersion("3.0")]
[ApiVersion("4.0")]
[ApiVersion("5.0")]
public sealed class DownloadsControllerV2 : DownloadsControllerV1
{
    public DownloadsControllerV2(
        DbSessionProvider dbContextProvider,
        IDownloadsService downloads,
        IFileManager fileManager,
        ISecondaryViewSystem secondaryViews,
        ISecondaryViewFileProvider secondaryViewFiles,
        IObjectInfoContract objectInfoSystem)
        : base(
              dbContextProvider,
              downloads,
              fileManager,
              secondaryViews,
              secondaryViewFiles,
              objectInfoSystem)
    {
    }

	[ProducesResponseType(typeof(FileContentResult), 200, "application/zip")]
    [ProducesResponseType(typeof(string), 404)]
    [ProducesResponseType(typeof(string), 500)]
    [HttpPost]
    [DisableRequestSizeLimit]
    [Route("download-files")]
    public async Task<IActionResult> DownloadFiles(DownloadFilesInputDto[] inDto)
    {
        // Each DTO's FilePath becomes FileDirectory; the document id is taken as given and checked
        // in the next step.
        var fileContents = new List<FileContent>(
            inDto.Select(fileInfo =>
            new FileContent
            {
                DocumentId = fileInfo.DocumentId,
                FileDirectory = fileInfo.FilePath,
                FileName = fileInfo.FileName
            }));

        // All missing documents or files are reported together in a single 404 body.
        var downloadCondition = CanDownloadFiles(fileContents);
        if (downloadCondition.IsFailure)
        {
            return NotFound(downloadCondition.Error);
        }

        // The private overload runs the same check again and throws InvalidOperationException if
        // it now fails.
        var downloadResult = await DownloadFiles(fileContents);
        if (downloadResult.IsFailure)
        {
            return StatusCode(StatusCodes.Status500InternalServerError, downloadResult.Error);
        }

        return File(downloadResult.Value, "application/zip", "files.zip");
    }

    [ProducesResponseType(typeof(FileContentResult), 200, "application/zip")]
    [ProducesResponseType(typeof(string), 404)]
    [ProducesResponseType(typeof(string), 500)]
    [HttpPost]
    [DisableRequestSizeLimit]
    [Route("download-files-ex")]
    public async Task<IActionResult> DownloadFiles(DownloadFilesExInputDto[] inDto)
    {
        // Resolves names to document ids first; any unresolved document gives 404 before the file
        // checks run.
        var fileContentsResult = DocumentsExists(inDto);
        if (fileContentsResult.IsFailure)
        {
            return NotFound(fileContentsResult.Error);
        }

        var fileContents = fileContentsResult.Value;
        var downloadCondition = CanDownloadFiles(fileContents);
        if (downloadCondition.IsFailure)
        {
            return NotFound(downloadCondition.Error);
        }

        var downloadResult = await DownloadFiles(fileContents);
        if (downloadResult.IsFailure)
        {
            return StatusCode(StatusCodes.Status500InternalServerError, downloadResult.Error);
        }

        return File(downloadResult.Value, "application/zip", "files.zip");
    }

    /// <summary>
    /// Turns names into document ids and collects every failure instead of stopping at the first. A
    /// null VersionNumber is passed as an empty string, and an id of 0 is treated as not found. For
    /// example, two unknown documents give one error of two lines.
    /// </summary>
    private Result<List<FileContent>> DocumentsExists(IEnumerable<DownloadFilesExInputDto> dtos)
    {
        var fileContents = new List<FileContent>();
        var result = Result.Success();
        foreach (var dto in dtos)
        {
            var documentId = _objectInfoSystem.GetVersionId(dto.TypeName, dto.Name, dto.VersionNumber ?? "");
            if (documentId == 0)
            {
                var message =
                $"Документ с {nameof(dto.TypeName)} = {dto.TypeName}, " +
                $"{nameof(dto.Name)} = {dto.Name} " +
                $"и {nameof(dto.VersionNumber)} = {dto.VersionNumber} " +
                $"не существует в текущей базе данных";
                // Combine joins the error messages with a newline, so the final Error lists every
                // failing DTO.
                result = Result.Combine(Environment.NewLine, result, Result.Failure(message));
                continue;
            }
            var fileContent = new FileContent
            {
                DocumentId = documentId,
                FileDirectory = dto.FilePath,
                FileName = dto.FileName
            };
            fileContents.Add(fileContent);
        }

        // A single failure discards the whole list, so partial results never reach the download.
        return result.IsSuccess
            ? Result.Success(fileContents)
            : Result.Failure<List<FileContent>>(result.Error);
    }

    /// <summary>
    /// Checks each entry in two stages: the document must return a mode-15 version info row, and
    /// its mode-7 file list must hold a row with the same Name whose LocalName matches
    /// FileDirectory once trailing backslashes are trimmed. For example, "Docs\\" matches "Docs".
    /// </summary>
    private Result CanDownloadFiles(IEnumerable<FileContent> fileContents)
    {
        var result = Result.Success();

        foreach (var fileContent in fileContents)
        {
            string message;

            // Mode 15 is queried by document id alone; an empty table yields null through
            // FirstOrDefault.
            var documentProperties = Welletec.Plm.AppServer.WebApi.Extensions.TableResultExtensions.ReadToEnumerable<Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo.GetInfoAboutVersionOutputDtos.GetInfoAboutVersionMode15OutputDto>(_objectInfoSystem.GetInfoAboutVersion(
                null,
                null,
                null,
                fileContent.DocumentId,
                15))
                .FirstOrDefault();
            if (documentProperties is null)
            {
                message = $"Документ с Id = {fileContent.DocumentId} не существует в текущей базе данных";
                result = Result.Combine(Environment.NewLine, result, Result.Failure(message));
                continue;
            }

            // The out value of the mode-7 query is discarded; only the rows are read.
            var docFiles = _objectInfoSystem.GetInfoAboutVersion7AsDataTable(
                null,
                null,
                null,
                fileContent.DocumentId,
                out _)
                .ReadToEnumerable<Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo.GetInfoAboutVersionOutputDtos.GetInfoAboutVersionMode7OutputDto>(true);
            var docFileProperties = docFiles.FirstOrDefault(x =>
                x.Name == fileContent.FileName &&
                x.LocalName!.TrimEnd('\\') == fileContent.FileDirectory.TrimEnd('\\'));
            if (docFileProperties is null)
            {
                message =
                    $"Файл {fileContent.FileDirectory}\\{fileContent.FileName} не зарегистрирован в текущей базе данных " +
                    $"для документа с Id = {fileContent.DocumentId}";
                result = Result.Combine(Environment.NewLine, result, Result.Failure(message));
                continue;
            }
        }

        return result;
    }

    /// <summary>
    /// Builds the zip in a MemoryStream. The first file that fails preparation returns a failure,
    /// and entries already written are dropped with the stream.
    /// </summary>
    private async Task<Result<byte[]>> DownloadFiles(IEnumerable<FileContent> fileContents)
    {
        var downloadCondition = CanDownloadFiles(fileContents);
        if (downloadCondition.IsFailure)
        {
            throw new InvalidOperationException(downloadCondition.Error);
        }

        using var outputStream = new MemoryStream();
        // leaveOpen is true so the MemoryStream outlives the archive. The archive must be disposed
        // before the bytes are read, because disposal writes the zip's central directory.
        using (var zip = new ZipArchive(outputStream, ZipArchiveMode.Create, true))
        {
            foreach (var fileContent in fileContents)
            {
                var filePath = new FilePath(fileContent.FileDirectory, fileContent.FileName);
                // Preparation runs with no properties and options 0; the out PdmProjectFile drives
                // both the session and the content read.
                if (!_fileManager.PrepareForExtraction(
                    fileContent.DocumentId,
                    filePath,
                    null,
                    0,
                    out PdmProjectFile file))
                {
                    return Result.Failure<byte[]>($"Не удалось извлечь файл для документа с Id = {fileContent.DocumentId}");
                }

                var downloadId = Downloads.CreateSession(file);

                // await using disposes each source stream at the end of its iteration, before the
                // next file is opened.
                await using var content = _fileManager.Get(file);

                // The entry name is the file's full path string, so entries keep their directory
                // layout inside the archive.
                var entry = zip.CreateEntry(file.Path.ToString(), CompressionLevel.Optimal);
                using var entryStream = entry.Open();
                await content.CopyToAsync(entryStream);
            }
        }

        outputStream.Position = 0;
        // ToArray copies every written byte regardless of the stream's Position.
        var zipBytes = outputStream.ToArray();
        return Result.Success(zipBytes);
    }
}
