/*
 * Exposes the check-out workflow over HTTP by forwarding calls to ICheckOutContract.
 * IObjectInfoContract is used only to resolve a version id, and IMainSystemConnectionContract only
 * to read the current base. Most write endpoints follow the same sequence: collect ids of new
 * uploaded files with GetIdsOfUploadedFiles, call Submit or Cancel, pass the distinct ids of the
 * returned files to CleanUpWeb, then reconnect to or disconnect from a check-out. The contract
 * holds a current check-out that persists between calls. For that reason several endpoints
 * snapshot CurrentCheckOut and CurrentBase first and restore that connection afterwards. The
 * helper also restores the connection itself, in a finally block.
 */
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.WebApi.Attributes;
using Welletec.Plm.AppServer.WebApi.DTO.CheckOut;
using Welletec.Plm.AppServer.WebApi.Extensions;
using Asp.Versioning;
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Mvc;

namespace Welletec.Plm.AppServer.WebApi.Controllers.ServiceContracts
{
    /// <summary>
    /// Контроллер загрузки объекто и выгрузки объектов
    /// </summary>
    [Route("api/[controller]")]
    [ApiController]
    [ApiVersion("1.0")]
    public class CheckOutController : ApiController
    {
        /// <summary>
        /// Holds the current check-out state that most endpoints read before acting and restore
        /// afterwards.
        /// </summary>
        private readonly ICheckOutContract _checkOutSystem;
        private readonly IObjectInfoContract _objectInfoSystem;
        private readonly IMainSystemConnectionContract _connectionContract;

        /// <summary>
        /// Конструктор контроллера
        /// </summary>
        /// <param name="checkOutSystem">Интерфейс контракта для работы с загрузкой и выгрузкой объектов</param>
        /// <param name="objectInfoSystem">Интерфейс контракта для получения информации об объектах системы</param>
        /// <param name="connectionContract">Интерфейс контракта для работы с подключением</param>
        public CheckOutController(ICheckOutContract checkOutSystem, IObjectInfoContract objectInfoSystem,
            IMainSystemConnectionContract connectionContract)
        {
            _checkOutSystem = checkOutSystem;
            _objectInfoSystem = objectInfoSystem;
            _connectionContract = connectionContract;
        }


        /// <summary>
        /// Сохранить изменения локального файла в БД.
        /// </summary>
        [TestCoverage]
        [HttpPost("save-changes")]
        public ActionResult<SaveFilesErrorOutputDto> SaveChanges([FromBody] CheckOutInDbInputDto objectParams)
        {
            // Snapshot taken before any contract call changes the connection; a null or empty
            // value means no check-out was connected.
            var currentCheckOut = (string)_checkOutSystem.CurrentCheckOut;
            var currentBase = (string)_connectionContract.CurrentBase;
            var hasCheckOut = !string.IsNullOrEmpty(currentCheckOut);

            // The helper restores the connection it found, so the snapshot above is still valid
            // after this call.
            var addFileIds = GetIdsOfUploadedFiles(objectParams.CheckOutName);

            // Passes ProjectSubmitOptions.None, whereas SaveChanges2 passes ContinueCurrentWork
            // and the check-in endpoints also add Finalize.
            var pdmProjectFiles = _checkOutSystem.Submit(objectParams.DbName, objectParams.CheckOutName, addFileIds, ProjectSubmitOptions.None);

            // Distinct removes repeated ids before cleanup; for example, returned files with ids
            // 5, 5 and 7 become the list 5, 7.
            _checkOutSystem.CleanUpWeb(pdmProjectFiles
                .Select(f => f.Id)
                .Distinct()
                .ToList());
            
            // Exactly one of the two branches runs, so ConnectToCheckOut is called either way:
            // with the previous check-out if there was one, otherwise with the check-out just
            // submitted.
            if (hasCheckOut)
                _checkOutSystem.ConnectToCheckOut(currentCheckOut, currentBase);
     
            if (!hasCheckOut)
                _checkOutSystem.ConnectToCheckOut(objectParams.CheckOutName, objectParams.DbName);

            return Ok();
        }

        /// <summary>
        /// Сохранить изменения в БД. Можно продолжить работу.
        /// </summary>
        [TestCoverage]
        [HttpPost("save-changes-2")]
        public ActionResult<SaveFilesErrorOutputDto> SaveChanges2([FromBody] CheckOutInDbInputDto objectParams)
        {
            // Unlike SaveChanges, this endpoint takes no snapshot and changes no connection after
            // Submit.
            var addFileIds = GetIdsOfUploadedFiles(objectParams.CheckOutName);

            var pdmProjectFiles = _checkOutSystem.Submit(objectParams.DbName, objectParams.CheckOutName, addFileIds, ProjectSubmitOptions.ContinueCurrentWork);
            
            _checkOutSystem.CleanUpWeb(pdmProjectFiles
                .Select(f => f.Id)
                .Distinct()
                .ToList());

            
            return Ok();
        }


        /// <summary>
        /// Сохранить изменения в БД без снятия блокировок и закрытия проекта.
        /// </summary>
        [TestCoverage]
        [HttpPost("partial-save-changes")]
        public ActionResult<SaveFilesErrorOutputDto> PartialSaveChanges([FromBody] PartialSaveChangesInputDto objectParams)
        {
            var checkOutName = objectParams.CheckOut;
            var dbName = objectParams.DbName;
            var keepLocked = objectParams.KeepLocked;
            // The DTO value is cast directly to CheckOutOptions; nothing here checks whether it is
            // a defined member.
            var options = (CheckOutOptions)objectParams.Options;
            // Duplicate ids in the request are removed before the contract filters them into the
            // objects to save.
            var filteredObjects = _checkOutSystem.GetSavedObjects(checkOutName, objectParams.ObjectIds.Distinct().ToList(), options);
            // No object to save: an empty list would mean all objects and files to Submit.
            if (!filteredObjects.Any())
                return Ok();
            // Passing the filtered objects makes the helper call the GetFiles overload limited to
            // those objects, not the one covering the whole check-out.
            var fileIds = GetIdsOfUploadedFiles(objectParams.CheckOut, filteredObjects);
            var submitOptions = ProjectSubmitOptions.ContinueCurrentWork;
            // For example, KeepLocked true submits with ContinueCurrentWork only, while false
            // submits with ContinueCurrentWork and Finalize.
            if (!keepLocked)
                submitOptions |= ProjectSubmitOptions.Finalize;
            // This Submit overload also receives the object list, so only the filtered objects and
            // their new files are saved.
            var pdmProjectFiles = _checkOutSystem.Submit(dbName, checkOutName,
                filteredObjects,
                fileIds, submitOptions);
            _checkOutSystem.CleanUpWeb(pdmProjectFiles
                .Select(f => f.Id)
                .Distinct()
                .ToList());
            return Ok();
        }

        /// <summary>
        /// Сохранить изменения и закрыть загрузку объектов
        /// </summary>
        [TestCoverage]
        [HttpPost("check-in")]
        public ActionResult<SaveFilesErrorOutputDto> CheckIn([FromBody] CheckOutInDbInputDto objectParams)
        {

            var currentCheckOut = (string)_checkOutSystem.CurrentCheckOut;
            var currentBase = (string)_connectionContract.CurrentBase;
            // True only when some check-out is connected and it is not the one being checked in.
            // For example, current "12" with request "15" gives true, current "15" gives false,
            // and an empty current gives false.
            var connectToOtherCheckOut = !string.IsNullOrEmpty(currentCheckOut) && currentCheckOut != objectParams.CheckOutName;
            var addFileIds = GetIdsOfUploadedFiles(objectParams.CheckOutName);
            try
            {
                // Finalize together with ContinueCurrentWork is the same combination that
                // PartialSaveChanges uses when KeepLocked is false.
                var pdmProjectFiles = _checkOutSystem.Submit(objectParams.DbName, objectParams.CheckOutName, addFileIds,
                    ProjectSubmitOptions.Finalize | ProjectSubmitOptions.ContinueCurrentWork);
                _checkOutSystem.CleanUpWeb(pdmProjectFiles
                    .Select(f => f.Id)
                    .Distinct()
                    .ToList());
                // Restores the unrelated check-out that was active before the request and ends
                // without any disconnect.
                if (connectToOtherCheckOut)
                {
                    _checkOutSystem.ConnectToCheckOut(currentCheckOut, currentBase);
                    return Ok();
                }

                // The state is read again after Submit rather than reusing the snapshot, and
                // whatever check-out is connected now is disconnected.
                currentCheckOut = (string)_checkOutSystem.CurrentCheckOut;
                currentBase = (string)_connectionContract.CurrentBase;
                if (!string.IsNullOrEmpty(currentCheckOut))
                    _checkOutSystem.DisconnectCheckOut(currentCheckOut, currentBase);

                return Ok();

            }
            catch (Exception)
            {
                // On any exception the requested check-out is connected again, and throw rethrows
                // the original exception with its stack trace.
                _checkOutSystem.ConnectToCheckOut(objectParams.CheckOutName, objectParams.DbName);
                throw;
            }
        }

        /// <summary>
        /// Сохранить изменения и закрыть загрузку объектов
        /// </summary>
        [TestCoverage]
        [HttpPost("check-in-2")]
        public ActionResult<SaveFilesErrorOutputDto> CheckIn2([FromBody] CheckOutInDbInputDto objectParams)
        {

            // Same sequence as CheckIn, but with no try/catch: if a call fails, the connection is
            // left as the failing call left it.
            var currentCheckOut = (string)_checkOutSystem.CurrentCheckOut;
            var currentBase = (string)_connectionContract.CurrentBase;
            var connectToOtherCheckOut = !string.IsNullOrEmpty(currentCheckOut) && currentCheckOut != objectParams.CheckOutName;
            var addFileIds = GetIdsOfUploadedFiles(objectParams.CheckOutName);
            var pdmProjectFiles = _checkOutSystem.Submit(objectParams.DbName, objectParams.CheckOutName, addFileIds,
                ProjectSubmitOptions.Finalize | ProjectSubmitOptions.ContinueCurrentWork);
            _checkOutSystem.CleanUpWeb(pdmProjectFiles
                .Select(f => f.Id)
                .Distinct()
                .ToList());
            if (connectToOtherCheckOut)
            {
                _checkOutSystem.ConnectToCheckOut(currentCheckOut, currentBase);
                return Ok();
            }

            currentCheckOut = (string)_checkOutSystem.CurrentCheckOut;
            currentBase = (string)_connectionContract.CurrentBase;

            if (!string.IsNullOrEmpty(currentCheckOut))
                _checkOutSystem.DisconnectCheckOut(currentCheckOut, currentBase);

            return Ok();
        }

        /// <summary>
        /// Возвращает название текущего веб-проекта
        /// </summary>
        [TestCoverage]
        [HttpGet("current-check-out")]
        public string CurrentCheckOut()
        {
            return (string)_checkOutSystem.CurrentCheckOut;
        }

        /// <summary>
        /// Возвращает таблицу с блокировками текущего пользователя
        /// </summary>
        /// <param name="parameter">
        /// Параметр, работа с которым еще не разработана
        /// </param>
        [TestCoverage]
        [HttpGet("get-locked-objects")]
        public IEnumerable<GetLockedObjectsOutputDto> GetLockedObjects(int parameter = 0)
        {
            // The parameter is passed through unchanged, and each returned row is mapped to
            // GetLockedObjectsOutputDto by ReadToEnumerable.
            return _checkOutSystem
                .GetLockedObjects(parameter)
                .ReadToEnumerable<GetLockedObjectsOutputDto>();
        }

        /// <summary>
        /// Отменить блокировку у объекта
        /// </summary>
        [TestCoverage]
        [HttpPost("unlock-object")]
        public int UnlockObject([FromBody] UnlockObjectInputDto objectParams)
        {
            var idVersion = objectParams.IdVersion;
            var unlockScope = (Scope)objectParams.Params;
            // An IdVersion of 0 means the version is resolved from the type name, product name and
            // version number instead.
            if (idVersion == 0)
                idVersion =
                    _objectInfoSystem.GetVersionId(objectParams.TypeName, objectParams.ProductName,
                        objectParams.VersionNumber);
            // Reset returns the files affected by removing the lock within the given scope; the
            // scope is cast from the integer Params field.
            var tocAffectedFiles = _checkOutSystem.Reset(idVersion, unlockScope);
            _checkOutSystem.CleanUpWeb(tocAffectedFiles
                .Select(f => f.Id)
                .Distinct()
                .ToList());

            // Counts every returned entry, including repeats, because Distinct applies only to the
            // list sent to CleanUpWeb. For example, ids 3, 3 and 8 clean up two files but return
            // 3.
            return tocAffectedFiles.Count;
        }

        [TestCoverage]
        [HttpGet("check-out")]
        public string CheckOut(string typeName, string productName, string versionNumber, int mode)
        {
            // The contract result is cast to string, and mode is forwarded without any check.
            return (string)_checkOutSystem
                .CheckOut(typeName, productName, versionNumber, mode);
        }

        [TestCoverage]
        [HttpGet("connect-to-check-out")]
        public int ConnectToCheckOut(string checkOutName, string dbName)
        {
            // The contract result is cast to int and returned as the response body.
            return (int)_checkOutSystem.ConnectToCheckOut(checkOutName, dbName);
        }

        [TestCoverage]
        [HttpPost("disconnect-check-out")]
        public IActionResult DisconnectCheckOut([FromBody] CheckOutInDbInputDto objectParams)
        {
            // Disconnects exactly the named check-out, with no snapshot or reconnection.
            _checkOutSystem.DisconnectCheckOut(objectParams.CheckOutName, objectParams.DbName);
            return Ok();
        }

        [TestCoverage]
        [HttpPost("cancel-check-out")]
        public IActionResult CancelCheckOut([FromBody] CheckOutInDbInputDto objectParams)
        {

            var currentCheckOut = (string)_checkOutSystem.CurrentCheckOut;
            var currentBase = (string)_connectionContract.CurrentBase;
            // Same rule as in CheckIn: true only when a different, non-empty check-out is
            // currently connected.
            var connectToOtherCheckOut = !string.IsNullOrEmpty(currentCheckOut) && currentCheckOut != objectParams.CheckOutName;

            try
            {
                // Passes false as the third argument, whereas CancelCheckOut2 passes true; the
                // affected files come back through the out parameter.
                _checkOutSystem.Cancel(objectParams.DbName, objectParams.CheckOutName, false, out var pdmProjectFiles);
                _checkOutSystem.CleanUpWeb(pdmProjectFiles
                    .Select(f => f.Id)
                    .Distinct()
                    .ToList());

                if (connectToOtherCheckOut)
                {
                    _checkOutSystem.ConnectToCheckOut(currentCheckOut, currentBase);
                    return Ok();
                }

                // As in CheckIn, the state is re-read after cancelling, and any check-out still
                // connected is disconnected.
                currentCheckOut = (string)_checkOutSystem.CurrentCheckOut;
                currentBase = (string)_connectionContract.CurrentBase;
                if (!string.IsNullOrEmpty(currentCheckOut))
                    _checkOutSystem.DisconnectCheckOut(currentCheckOut, currentBase);

                return Ok();
            }
            catch (Exception)
            {
                // Reconnects to the cancelled check-out before rethrowing, matching the recovery
                // path in CheckIn.
                _checkOutSystem.ConnectToCheckOut(objectParams.CheckOutName, objectParams.DbName);
                throw;
            }

        }

        [TestCoverage]
        [HttpPost("add-to-check-out")]
        public IActionResult AddToCheckOut([FromBody] AddToCheckOutInputDto objectParams)
        {
            // Forwards the version id and the root flag directly to the contract.
            _checkOutSystem.AddToCheckOut(objectParams.IdVersion, objectParams.IsRoot);
            return Ok();
        }

        [TestCoverage]
        [HttpPost("cancel-check-out-2")]
        public IActionResult CancelCheckOut2([FromBody] CheckOutInDbInputDto objectParams)
        {
            var currentCheckOut = (string)_checkOutSystem.CurrentCheckOut;
            var currentBase = (string)_connectionContract.CurrentBase;
            var connectToOtherCheckOut = !string.IsNullOrEmpty(currentCheckOut) && currentCheckOut != objectParams.CheckOutName;
            // Passes true as the third argument and, unlike CancelCheckOut, has no try/catch
            // recovery.
            _checkOutSystem.Cancel(objectParams.DbName, objectParams.CheckOutName, true, out var pdmProjectFiles);
            _checkOutSystem.CleanUpWeb(pdmProjectFiles
                .Select(f => f.Id)
                .Distinct()
                .ToList());

            if (connectToOtherCheckOut)
            {
                _checkOutSystem.ConnectToCheckOut(currentCheckOut, currentBase);
                return Ok();
            }

            currentCheckOut = (string)_checkOutSystem.CurrentCheckOut;
            currentBase = (string)_connectionContract.CurrentBase;
            if (!string.IsNullOrEmpty(currentCheckOut)) 
                _checkOutSystem.DisconnectCheckOut(currentCheckOut, currentBase);
            return Ok();
        }

        #region Вспомогательные методы

        /// <summary>
        /// Returns ids of the check-out's files that need uploading, optionally limited to the
        /// given objects, and leaves the connection as it found it.
        /// </summary>
        private List<int> GetIdsOfUploadedFiles(string checkoutName, ICollection<int> objectIds = null)
        {
            var currentCheckOut = (string)_checkOutSystem.CurrentCheckOut;
            var currentBase = (string)_connectionContract.CurrentBase;
            var hasNotConnection = string.IsNullOrEmpty(currentCheckOut);
            // The two flags are complementary, so exactly one of the finally branches runs.
            var oldCheckOutConnected = !hasNotConnection;

            try
            {
                // A null collection counts as empty, and the HashSet drops duplicate object ids.
                var objectIdsHashSet = new HashSet<int>(objectIds ?? Enumerable.Empty<int>());

                // The check-out name is parsed with Convert.ToInt32, which throws for non-numeric
                // text and turns a null string into 0.
                var projectFiles = objectIdsHashSet.Any() ? _checkOutSystem.GetFiles(Convert.ToInt32(checkoutName), objectIdsHashSet.ToArray()) : _checkOutSystem.GetFiles(Convert.ToInt32(checkoutName));

                var fileList = projectFiles
                    .Where(f =>
                    {
                        // Only new files that are neither read-only nor deleted pass this filter.
                        // For example, a new read-only file and a new deleted file are both
                        // excluded, and existing modified files are excluded as well.
                        if (f.IsReadOnly) // файл только на чтение
                            return false;
                        if (f.Status.IsDeleted) // удаленный
                            return false;
                        if (f.Status.IsNew) // новый
                            return true;

                        return false;
                    })
                    .Select(file => file.Id)
                    .ToList();
                return fileList;
            }
            finally
            {
                // Runs even after an exception: it reconnects to the check-out found at entry, or
                // disconnects the requested one using the base read at entry.
                if (oldCheckOutConnected)
                    _checkOutSystem.ConnectToCheckOut(currentCheckOut, currentBase);
                if (hasNotConnection)
                    _checkOutSystem.DisconnectCheckOut(checkoutName, currentBase);
            }
        }
        #endregion
    }


}
