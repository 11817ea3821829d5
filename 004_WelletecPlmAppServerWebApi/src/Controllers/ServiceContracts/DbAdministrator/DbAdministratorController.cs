using Asp.Versioning;
using AppServer.Contracts.DTO.FileStorageTest;
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.Contracts.DTO.Backup;
using Welletec.Plm.AppServer.WebApi.DTO.DbAdministrator;
using Welletec.Plm.AppServer.WebApi.Extensions;
using Welletec.Plm.Common.Mapping;
using Welletec.Plm.DataPacket;
using Welletec.Plm.FileArchiveService.Models;
using Welletec.Plm.FileArchiveService.Models.FileArchiveTest;
using Microsoft.AspNetCore.Mvc;

namespace Welletec.Plm.AppServer.WebApi.Controllers.ServiceContracts.DbAdministrator;

/// <inheritdoc />
[Route("api/[controller]")]
[ApiController]
[ApiVersion("1.0")]
public class DbAdministratorController : ApiController
{
    /// <summary>
    /// Every endpoint delegates to this contract; the controller itself holds no state between
    /// requests.
    /// </summary>
    private readonly IDbAdministratorContract _adminConnection;

    /// <summary>
    /// Конструктор контроллера.
    /// </summary>
    /// <param name="adminConnection">Сис. объект на стороне AppServer, реализующий перегрузку менеджера БД</param>
    public DbAdministratorController(IDbAdministratorContract adminConnection)
    { 
        _adminConnection = adminConnection; 
    } 

    /// <summary>
    /// Получить открытые сессии рабочих станций
    /// </summary>
    /// <returns> Список активных сессий</returns>
    /// <response code="200">запрос обработан</response>
    [HttpGet("get-activity")]
    public IEnumerable<GetActivityOutputDto> GetActivity()
    {
        // The packet returned by the contract is mapped row by row onto the output DTO, so column
        // names must match the DTO.
        var result = _adminConnection.GetActivity();
        return result.ReadToEnumerable<GetActivityOutputDto>();
    } 

    /// <summary>
    /// Выдать данные из журнала
    /// </summary>
    /// <param name="dateStart">Начальная дата</param>
    /// <param name="dateEnd">Конечная дата</param>
    /// <param name="actions">Действия</param>
    /// <param name="users">Пользователи</param>
    /// <param name="objectMask">Маска объекта</param>
    /// <returns> Table of [O_END_DATE, O_STATE_DESCRIPTION, Y_LOGIN, O_NAME]</returns>
    [HttpGet("get-journal")]
    public IEnumerable<OpenJournalOutputDto> GetJournal(DateTime? dateStart, DateTime? dateEnd, string actions, string users, string objectMask)
    {
        // The contract takes the filters in a different order than this action declares them:
        // mask, users, then actions. Keep that order when editing either signature.
        var result = _adminConnection.OpenJournal2(dateStart, dateEnd, objectMask, users, actions);
        return result.ReadToEnumerable<OpenJournalOutputDto>();
    } 

    /// <summary>
    /// "Прибить" сессии АРМ ( завершить сессии в сервере. )
    /// </summary>
    /// <param name="objectParams">Входные параметры</param>
    /// <response code="200">запрос обработан</response>
    [HttpPost("kill-sessions")]
    public IActionResult KillSessions([FromBody] KillSessionsInputDto objectParams)
    {
        // SessionIds is enumerated into an array here, so a null list in the body fails before the
        // contract is called. An empty list reaches the contract unchanged.
        _adminConnection.KillSessions(objectParams.SessionIds.ToArray());
        return Ok();
    }

    /// <summary>
    /// Создает резервную копию файлового хранилища
    /// </summary>
    /// <param name="request">Запрос с идентификатором хранилища и фильтром по типам файлов</param>
    /// <returns>GUID созданной резервной копии</returns>
    [HttpPost("create-storage-backup")]
    public IActionResult CreateStorageBackup([FromBody] CreateBackupRequest request)
    {
        // The returned id becomes both the response body and the backupGuid query value in the
        // Location header. fileStorageGuid is not added to the route values, so the generated link
        // carries only backupGuid.
        var backupId = _adminConnection.CreateStorageBackup(request.FileStorageGuid, request.TypeFilter);
        return CreatedAtAction(nameof(CheckBackupStatus), new { backupGuid = backupId }, backupId);
    }

    /// <summary>
    /// Проверяет состояние операции резервного копирования файлового хранилища
    /// </summary>
    /// <param name="fileStorageGuid">GUID файлового хранилища</param>
    /// <param name="backupGuid">GUID резервной копии</param>
    /// <returns>Информация о состоянии задачи резервного копирования</returns>
    [HttpGet("check-backup-status")]
    public IActionResult CheckBackupStatus(Guid fileStorageGuid, Guid backupGuid)
    {
        var status = _adminConnection.CheckStorageBackupStatus(fileStorageGuid, backupGuid);
        return Ok(status);
    }

    /// <summary>
    /// Создает полную резервную копию PDM системы
    /// </summary>
    /// <param name="request">Запрос с данными для резервного копирования</param>
    /// <returns>GUID созданной резервной копии</returns>
    [HttpPost("create-full-backup")]
    public IActionResult CreateFullBackup([FromBody] CreateFullBackupRequest request)
    {
        // Full backups are polled through CheckFullBackupStatus with a string id.
        var backupId = _adminConnection.CreateFullBackup(request.BackupName, request.BackupPath);
        return CreatedAtAction(nameof(CheckFullBackupStatus), new { backupId }, backupId);
    }

    /// <summary>
    /// Проверяет состояние операции полного резервного копирования
    /// </summary>
    /// <param name="backupId">Идентификатор резервной копии</param>
    /// <returns>Информация о состоянии задачи резервного копирования</returns>
    [HttpGet("check-full-backup-status")]
    public IActionResult CheckFullBackupStatus(string backupId)
    {
        // A full backup is identified by a string, unlike storage backups, which use a pair of
        // GUIDs.
        var status = _adminConnection.CheckFullBackupStatus(backupId);
        return Ok(status);
    }

    /// <summary>
    /// Проверка диска и метаданных файлового хранилища
    /// </summary>
    /// <param name="request">Идентификатор хранилища в формате guid</param>
    /// <returns>Список файлов найденных в диске</returns>
    [HttpPost("checkup-storage")]
    public IActionResult CheckupStorage([FromBody] CheckupStorageRequest request)
    {
        // The public GUID is resolved to the storage's internal id first, because every storage
        // operation below takes that id rather than the GUID.
        var storageId = _adminConnection.GetFileStorageId(request.StorageId);

        var files = _adminConnection.RunFileStorageTest(storageId);
        var response = new CheckupStorageResponse { Files = files };
        return Ok(response);
    }

    /// <summary>
    /// Запускает удаление файлов не записанных в БД
    /// </summary>
    /// <param name="request">Идентификатор хранилища в формате guid и список полных путей к файлам</param>
    /// <returns>Список полных путей файлов, удаление которых выполнено с ошибками</returns>
    [HttpPost("delete-junk-files")]
    public IActionResult DeleteJunkFiles([FromBody] DeleteJunkFilesRequest request)
    {
        // Resolve the storage id before building the packet, so that a bad GUID fails before any
        // file list is sent.
        var storageId = _adminConnection.GetFileStorageId(request.StorageId);

        // Each file becomes a two-element row [type as int, relative path]. The type goes first,
        // matching the _CONTENT_TYPE and _PATH_ON_STORAGE column order read back. For example, a
        // type of 2 with path "a/b.dat" becomes [2, "a/b.dat"].
        var files = request.Files.Select(f => (object[])[(int)f.Type, f.RelativePath]);
        // The rows are boxed as object so the outer array is object[] of object[]. The reader is
        // disposed at the end of the action, after the result has been copied into the response
        // list.
        using var result = new DataPacketReader(_adminConnection.DeleteJunkFilesFromStorage(files.Cast<object>().ToArray(), storageId).Value);
        // Rows are mapped by the Column names on JunkFileInfo. A nonzero ErrorCode marks a file
        // whose deletion failed.
        var response = result.MapToList<JunkFileInfo>();
        var resultResponse = new DeleteJunkFilesResponse
        {
            Files = response.Select(f => new JunkFileOutputDto
            {
                Type = (ObjectType)f.ContentType,
                RelativePath = f.PathOnStorage,
                ErrorCode = f.ErrorCode,
                Error = f.Error,
            }).ToList()
        };
        return Ok(resultResponse);
    }

    /// <summary>
    /// Обновление метаданных файлов, записанных в БД
    /// </summary>
    /// <param name="request">Идентификатор хранилища в формате guid и список объектов, для которых необходимо выполнить запрос</param>
    /// <returns>Список файлов, у которых обновлено хотя бы одно из полей: тип и признак временного объекта</returns>
    [HttpPost("update-files-metadata")]
    public IActionResult UpdateFilesMetadata([FromBody] UpdateMetadataRequest request)
    {
        var storageId = _adminConnection.GetFileStorageId(request.StorageId);

        // Metadata updates run against the resolved internal storage id, not the GUID from the
        // request.
        var files = _adminConnection.UpdateFilesMetadata(storageId, request.Files);

        var response = new UpdateMetadataResponse { Files = files };
        return Ok(response);
    }

    /// <summary>
    /// Проверка всех файлов на диске
    /// </summary>
    /// <param name="request">Список файлов для обновления метаданных</param>
    /// <returns>Список файлов и результат обновления</returns>
    [HttpPost("update-metadata-files-on-storage")]
    public IActionResult UpdateMetadataFilesOnStorage([FromBody] UpdateMetadataFilesOnStorageRequest request)
    {
        // Each row is [Id, Description, ContentType]. This order is positional, so it must match
        // what the contract expects, even though the result columns come back in a different
        // order.
        var files = request.Files.Select(f => (object[])[f.Id, f.Description, f.ContentType]);
        // Unlike the other storage operations, this call has no storage id. The files are
        // identified only by their ids.
        using var result = new DataPacketReader(_adminConnection.UpdateMetadataFilesOnStorage(files.Cast<object>().ToArray()).Value);
        var response = result.MapToList<UpdatedMetadataFileInfo>();
        var resultResponse = new UpdateMetadataFilesOnStorageResponse
        {
            Files = response.Select(f => new UpdateMetadataFilesOnStorageOutputDto
            {
                Id = f.Id,
                ContentType = f.ContentType,
                Description = f.Description,
                ErrorCode = f.ErrorCode,
                Error = f.Error,
            }).ToList()
        };
        return Ok(resultResponse);
    }

    /// <summary>
    /// Проверка ссылок на файлы в базе данных и их удаление
    /// </summary>
    /// <param name="request">Список файлов для проверки</param>
    /// <returns>Обработанные файлы с результатами</returns>
    [HttpPost("cleanup-file-links")]
    public IActionResult CleanupFileLinks([FromBody] CleanupLinksRequest request)
    {
        var storageId = _adminConnection.GetFileStorageId(request.StorageId);

        // Links are checked and removed within the resolved storage only.
        var files = _adminConnection.CleanupLinks(storageId, request.Files);

        var response = new CleanupLinksResponse { Files = files };
        return Ok(response);
    }

    /// <summary>
    /// Запрос на удаление мусорных файлов
    /// </summary>
    public class DeleteJunkFilesRequest
    {
        /// <summary>
        /// Список мусорных файлов
        /// </summary>
        public List<JunkFileInputDto> Files { get; set; }

        /// <summary>
        /// Идентификатор хранилища
        /// </summary>
        public Guid StorageId { get; set; }
    }
}

/// <summary>
/// Описание мусорного файла
/// </summary>
public class JunkFileInfo
{
    /// <summary>
    /// Тип объекта
    /// </summary>
    [Column("_CONTENT_TYPE")]
    public int ContentType { get; set; }

    /// <summary>
    /// Относительный путь файла
    /// </summary>
    [Column("_PATH_ON_STORAGE")]
    public string PathOnStorage { get; set; }

    /// <summary>
    /// Код ошибки
    /// </summary>
    [Column("_ERROR_CODE")] 
    public int ErrorCode { get; set; }

    /// <summary>
    /// Описание ошибки
    /// </summary>
    [Column("_ERROR")]
    public string Error { get; set; }
}

/// <summary>
/// Информация о файле с обновлёнными метаданными
/// </summary>
public class UpdatedMetadataFileInfo
{
    /// <summary>
    /// Идентификатор файла
    /// </summary>
    [Column("_ID")]
    public int Id { get; set; }

    /// <summary>
    /// Описание файла
    /// </summary>
    [Column("_DESCRIPTION")]
    public string Description { get; set; }

    /// <summary>
    /// Тип содержимого файла
    /// </summary>
    [Column("_CONTENT_TYPE")]
    public int ContentType { get; set; }

    /// <summary>
    /// Код ошибки при обработке файла
    /// </summary>
    [Column("_ERROR_CODE")] 
    public int ErrorCode { get; set; }

    /// <summary>
    /// Сообщение об ошибке при обработке файла
    /// </summary>
    [Column("_ERROR")]
    public string Error { get; set; }
}
