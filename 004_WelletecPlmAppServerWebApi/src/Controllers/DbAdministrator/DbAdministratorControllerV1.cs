/*
 * Exposes database-administration operations over HTTP by passing each request to the injected
 * IDbAdministratorContract. The checkup, junk-file, update-files-metadata and cleanup-links
 * actions first turn the request's storage Guid into an internal id with GetFileStorageId, then
 * hand that id to the contract call. Batch actions flatten request items into object-array rows,
 * and the contract answers with a byte array that DataPacketReader maps to column-attributed row
 * classes before they are copied into output DTOs. Both backup-creation actions answer 201 with a
 * link to their matching status-check action.
 */
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.Contracts.DTO.Backup;
using AppServer.Contracts.DTO.FileStorageTest;
using Welletec.Plm.AppServer.WebApi.DTO.DbAdministrator;
using Welletec.Plm.AppServer.WebApi.Extensions;
using Welletec.Plm.Common.Mapping;
using Welletec.Plm.DataPacket;
using Welletec.Plm.FileArchiveService.Models;
using Welletec.Plm.FileArchiveService.Models.FileArchiveTest;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using System;
using System.Collections.Generic;
using System.Linq;
using Asp.Versioning;

namespace Welletec.Plm.AppServer.WebApi.Controllers.DbAdministrator;

[Tags("DbAdministrator")]
[Route("api/DbAdministrator")]
[ApiVersion(ApiVersions.V1)]
public class DbAdministratorControllerV1(IDbAdministratorContract adminConnection) : ApiController
{
    private readonly IDbAdministratorContract _adminConnection = adminConnection;

    [HttpGet("get-activity")]
    public IEnumerable<GetActivityOutputDto> GetActivity()
    {
        return _adminConnection.GetActivity().ReadToEnumerable<GetActivityOutputDto>();
    }

    [HttpGet("get-journal")]
    public IEnumerable<OpenJournalOutputDto> GetJournal(DateTime? dateStart, DateTime? dateEnd, string actions, string users, string objectMask)
    {
        // OpenJournal2 takes its filters in the reverse order of this action's parameters
        // (objectMask, users, actions), and null dates are passed through unchanged.
        var result = _adminConnection.OpenJournal2(dateStart, dateEnd, objectMask, users, actions);

        return result.ReadToEnumerable<OpenJournalOutputDto>();
    }

    [HttpPost("kill-sessions")]
    public IActionResult KillSessions([FromBody] KillSessionsInputDto objectParams)
    {
        // The session id list is copied to an array for the contract; a null SessionIds makes this
        // line throw before any session is touched.
        _adminConnection.KillSessions(objectParams.SessionIds.ToArray());
        return Ok();
    }

    [HttpPost("create-storage-backup")]
    public IActionResult CreateStorageBackup([FromBody] CreateBackupRequest request)
    {
        var result = _adminConnection.CreateStorageBackup(request.FileStorageGuid, request.TypeFilter);
        // Returns 201 with the new backup id as the body and a Location header built from the
        // CheckBackupStatus action with backupGuid as its route value.
        return CreatedAtAction("CheckBackupStatus", new { backupGuid = result }, result);
    }

    [HttpGet("check-backup-status")]
    public IActionResult CheckBackupStatus(Guid fileStorageGuid, Guid backupGuid)
    {
        var result = _adminConnection.CheckStorageBackupStatus(fileStorageGuid, backupGuid);
        return Ok(result);
    }

    [HttpPost("create-full-backup")]
    public IActionResult CreateFullBackup([FromBody] CreateFullBackupRequest request)
    {
        var result = _adminConnection.CreateFullBackup(request.BackupName, request.BackupPath);
        // The anonymous object's backupId name matches CheckFullBackupStatus's parameter, so the
        // Location link carries the id returned here.
        return CreatedAtAction("CheckFullBackupStatus", new { backupId = result }, result);
    }

    [HttpGet("check-full-backup-status")]
    public IActionResult CheckFullBackupStatus(string backupId)
    {
        var result = _adminConnection.CheckFullBackupStatus(backupId);
        return Ok(result);
    }

    [HttpPost("checkup-storage")]
    public IActionResult CheckupStorage([FromBody] CheckupStorageRequest request)
    {
        // The contract works with the internal storage id, so the public Guid from the request is
        // resolved before the test runs.
        var storageId = _adminConnection.GetFileStorageId(request.StorageId);
        var result = _adminConnection.RunFileStorageTest(storageId);

        var response = new CheckupStorageResponse { Files = result };
        return Ok(response);
    }

    [HttpPost("delete-junk-files")]
    public IActionResult DeleteJunkFiles([FromBody] DeleteJunkFilesRequest request)
    {
        var storageId = _adminConnection.GetFileStorageId(request.StorageId);
        // Each file becomes a two-column row {(int)Type, RelativePath}; Cast<object> turns the
        // sequence of rows into the object[] the contract takes, so a single file gives an array
        // holding one two-element array.
        var inputData = request.Files.Select(f => new object[] { (int)f.Type, f.RelativePath }).Cast<object>().ToArray();
        var result = _adminConnection.DeleteJunkFilesFromStorage(inputData, storageId);

        // The contract's Value must be a byte array or this cast throws; the reader is disposed
        // when the method returns because of the using declaration.
        using var reader = new DataPacketReader((byte[])result.Value);
        var mappedResult = reader.MapToList<JunkFileInfo>();

        // ContentType comes back as an int and is cast back to ObjectType, reversing the int cast
        // made on the way in.
        var responseData = mappedResult.Select(f => new JunkFileOutputDto
        {
            Type = (ObjectType)f.ContentType,
            RelativePath = f.PathOnStorage,
            ErrorCode = f.ErrorCode,
            Error = f.Error
        }).ToList();

        var response = new DeleteJunkFilesResponse
        {
            Files = responseData
        };
        return Ok(response);
    }

    [HttpPost("update-files-metadata")]
    public IActionResult UpdateFilesMetadata([FromBody] UpdateMetadataRequest request)
    {
        var storageId = _adminConnection.GetFileStorageId(request.StorageId);
        var result = _adminConnection.UpdateFilesMetadata(storageId, request.Files);

        var response = new UpdateMetadataResponse { Files = result };
        return Ok(response);
    }

    [HttpPost("update-metadata-files-on-storage")]
    public IActionResult UpdateMetadataFilesOnStorage([FromBody] UpdateMetadataFilesOnStorageRequest request)
    {
        // Rows here are {Id, Description, ContentType}, and unlike the other storage actions no
        // storage id is resolved or passed.
        var inputData = request.Files.Select(f => new object[] { f.Id, f.Description, f.ContentType }).Cast<object>().ToArray();
        var result = _adminConnection.UpdateMetadataFilesOnStorage(inputData);

        using var reader = new DataPacketReader((byte[])result.Value);
        var mappedResult = reader.MapToList<UpdatedMetadataFileInfo>();

        var responseData = mappedResult.Select(f => new UpdateMetadataFilesOnStorageOutputDto
        {
            Id = f.Id,
            ContentType = f.ContentType,
            Description = f.Description,
            ErrorCode = f.ErrorCode,
            Error = f.Error
        }).ToList();

        var response = new UpdateMetadataFilesOnStorageResponse
        {
            Files = responseData
        };
        return Ok(response);
    }

    [HttpPost("cleanup-file-links")]
    public IActionResult CleanupFileLinks([FromBody] CleanupLinksRequest request)
    {
        var storageId = _adminConnection.GetFileStorageId(request.StorageId);
        // Same three-column row shape as the metadata-on-storage action, but the resolved storage
        // id is passed as the first argument.
        var inputData = request.Files.Select(f => new object[] { f.Id, f.Description, f.ContentType }).Cast<object>().ToArray();
        var result = _adminConnection.CleanupBrokenLinks(storageId, inputData);

        using var reader = new DataPacketReader((byte[])result.Value);
        var mappedResult = reader.MapToList<CleanupBrokenLinksResult>();

        // The result rows have no content type column, so only id, description and the per-row
        // error fields reach the response.
        var responseData = mappedResult.Select(f => new CleanupLinksOutputDto
        {
            Id = f.Id,
            Description = f.Description,
            ErrorCode = f.ErrorCode,
            Error = f.Error
        }).ToList();

        var response = new CleanupLinksResponse
        {
            Files = responseData
        };
        return Ok(response);
    }

    /// <summary>
    /// Request body for delete-junk-files; StorageId is the public Guid that DeleteJunkFiles
    /// resolves through GetFileStorageId.
    /// </summary>
    public class DeleteJunkFilesRequest
    {
        public List<JunkFileInputDto> Files { get; set; }

        public Guid StorageId { get; set; }
    }
}
