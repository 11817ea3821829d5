using System;
using System.Collections.Generic;
using System.Linq;
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.Contracts.Models;
using Welletec.Plm.AppServer.WebApi.Attributes;
using Welletec.Plm.AppServer.WebApi.DTO.CheckOut;
using Welletec.Plm.AppServer.WebApi.Extensions;
using Asp.Versioning;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;

namespace Welletec.Plm.AppServer.WebApi.Controllers.CheckOut
{
    /// <summary>
    /// Класс предоставляет API для работы с методами <see cref="ICheckOutContract"/>.
    /// </summary>
    [ApiVersion("1.0")]
    [Route("api/CheckOut")]
    [Tags("CheckOut")]
    public class CheckOutControllerV1 : ApiController
    {
        /// <summary>
        /// Информация о системе фиксации версий.
        /// </summary>
        protected readonly ICheckOutContract _checkOutSystem;

        /// <summary>
        /// Информация об объектах.
        /// </summary>
        protected readonly IObjectInfoContract _objectInfoSystem;

        /// <summary>
        /// Информация об основной системе.
        /// </summary>
        protected readonly IMainSystemConnectionContract _connectionContract;

        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="checkOutSystem">Информация о системе фиксации версий.</param>
        /// <param name="objectInfoSystem">Информация об объектах.</param>
        /// <param name="connectionContract">Информация об основной системе.</param>
        public CheckOutControllerV1(ICheckOutContract checkOutSystem, IObjectInfoContract objectInfoSystem, IMainSystemConnectionContract connectionContract)
        {
            _checkOutSystem = checkOutSystem;
            _objectInfoSystem = objectInfoSystem;
            _connectionContract = connectionContract;
        }

        /// <summary>
        /// Сохранить в выбранной базе данных состояние объектов, открытых (<see cref="Contracts.ICheckOutContract.Open(int)"/>)
        /// в выбранной папке проверки (<see cref="Contracts.ICheckOutContract.Create(string, ICollection{int}, ProjectCreateOptions, CheckOutOptions, CheckOutConflictResolutionOptions)"/> или
        /// <see cref="Contracts.ICheckOutContract.CheckOut(string, string, string, int, out List{ICheckOutConflict})"/>).
        /// В результате выполнения данного метода:
        /// - значения полей рабочей области объектов-версий, открытых в желаемой папке, записываются в соответствующие поля
        /// в культивируемой версии объекта в выбранной базе данных;
        /// - все добавленные в список изменяемых файлы (<see cref="Contracts.ICheckOutContract.DownloadFile(long, string)"/>) отправляются в репозиторий выбранной базы данных.
        /// После завершения выполнения метода вызов метода <see cref="Contracts.ICheckOutContract.Submit(string, string, ICollection{int}, ProjectSubmitOptions)"/> удаляет выбранную папку проверки из папки проверок, открывает все объекты, которые были
        /// открыты в этой папке проверки, и переводит указанную базу данных в выбранное пользователем подключение,
        /// если предыдущая команда <see cref="CheckOutControllerV1.ConnectToCheckOut(string, string)"/> установила признак продолжения работы,
        /// иначе выполняется переход в режим фиксации версий.
        /// </summary>
        /// <param name="objectParams">
        /// Параметры:
        /// CheckOutName - имя папки проверки.;
        /// DbName - имя репозитрия (базы данных), в который выполняется доставка;
        /// </param>
        /// <returns>-</returns>
        [TestCoverage("1.0", "2.0")]
        [HttpPost("save-changes")]
        public ActionResult<SaveFilesErrorOutputDto> SaveChanges([FromBody] CheckOutInDbInputDto objectParams)
        {
            // Connection state is read before the helper and Submit run, because both can change
            // the current checkout and base.
            var currentCheckOut = (string)_checkOutSystem.CurrentCheckOut;
            var currentBase = _connectionContract.CurrentBase;
            var isCurrentCheckOutNotEmpty = !string.IsNullOrEmpty(currentCheckOut);

            var fileList = GetIdsOfUploadedFiles(objectParams.CheckOutName, null);
            var modifiedFiles = _checkOutSystem.Submit(objectParams.DbName, objectParams.CheckOutName, fileList, ProjectSubmitOptions.None);

            // CleanUpWeb receives each file id once, so modified files with ids [5, 5, 7] pass [5,
            // 7]. An empty result passes an empty array.
            _checkOutSystem.CleanUpWeb(modifiedFiles.Select(f => f.Id).Distinct().ToArray());

            // Exactly one of the two branches runs. If a checkout was current, it is restored;
            // otherwise the session is connected to the checkout just submitted.
            if (isCurrentCheckOutNotEmpty)
            {
                _checkOutSystem.ConnectToCheckOut(currentCheckOut, currentBase);
            }

            if (!isCurrentCheckOutNotEmpty)
            {
                _checkOutSystem.ConnectToCheckOut(objectParams.CheckOutName, objectParams.DbName);
            }

            return Ok();
        }

        /// <summary>
        /// Сохранить в выбранной базе данных состояние объектов, открытых (<see cref="Contracts.ICheckOutContract.Open(int)"/>)
        ///  в выбранной папке проверки (<see cref="Contracts.ICheckOutContract.Create(string, ICollection{int}, ProjectCreateOptions, CheckOutOptions, CheckOutConflictResolutionOptions)"/> или
        /// <see cref="Contracts.ICheckOutContract.CheckOut(string, string, string, int, out List{ICheckOutConflict})"/>).
        /// В результате выполнения данного метода: значения полей рабочей области объектов-версий, открытых в желаемой папке, записываются в соответствующие поля
        /// в культивируемой версии объекта в выбранной базе данных;
        /// все добавленные в список изменяемых файла (<see cref="Contracts.ICheckOutContract.DownloadFile(long, string)"/>) отправляются в репозиторий выбранной базы данных.
        /// После завершения выполнения метода вызов метода <see cref="Contracts.ICheckOutContract.Submit(string, string, ICollection{int}, ProjectSubmitOptions)"/>
        /// переводит указанную базу данных в выбранное пользователем подключение, если предыдущая команда
        /// <see cref="CheckOutControllerV1.ConnectToCheckOut(string, string)"/> установила признак продолжения работы, иначе выполняется
        /// переход в режим фиксации версий.
        /// </summary>
        /// <param name="objectParams">
        ///   Параметры:
        ///   CheckOutName - имя папки проверки.;
        ///   DbName - имя репозитрия (базы данных), в который выполняется доставка.
        /// </param>
        /// <returns>-</returns>
        [TestCoverage("1.0", "2.0")]
        [HttpPost("save-changes-2")]
        public ActionResult<SaveFilesErrorOutputDto> SaveChanges2([FromBody] CheckOutInDbInputDto objectParams)
        {
            var fileList = GetIdsOfUploadedFiles(objectParams.CheckOutName, null);
            // Unlike SaveChanges, this passes ContinueCurrentWork and does not reconnect
            // afterwards, so the connection is whatever Submit leaves.
            var modifiedFiles = _checkOutSystem.Submit(objectParams.DbName, objectParams.CheckOutName, fileList, ProjectSubmitOptions.ContinueCurrentWork);

            _checkOutSystem.CleanUpWeb(modifiedFiles.Select(f => f.Id).Distinct().ToArray());
            return Ok();
        }

        /// <summary>
        /// Сохранить в выбранной базе данных состояние указанных объектов, открытых (<see cref="Contracts.ICheckOutContract.Open(int)"/>)
        /// в выбранной папке проверки (<see cref="Contracts.ICheckOutContract.Create(string, ICollection{int}, ProjectCreateOptions, CheckOutOptions, CheckOutConflictResolutionOptions)"/> или
        /// <see cref="Contracts.ICheckOutContract.CheckOut(string, string, string, int, out List{ICheckOutConflict})"/>). В результате выполнения данного метода:
        ///  значения полей рабочей области объектов-версий, открытых в желаемой папке, записываются в соответствующие поля
        /// в культивируемой версии объекта в выбранной базе данных;
        /// все изменяемые файлы (<see cref="Contracts.ICheckOutContract.DownloadFile(long, string)"/>) последних версий конструкторских документов, входящих в список открытых объектов,
        /// и всех документов соответствующих указанным объектам - отправляются в репозиторий выбранной базы данных.
        /// После завершения выполнения метода вызов метода <see cref="Contracts.ICheckOutContract.Submit(string, string, ICollection{int}, ProjectSubmitOptions)"/>
        /// переводит указанную базу данных в выбранное пользователем подключение,
        /// если предыдущая команда <see cref="CheckOutControllerV1.ConnectToCheckOut(string, string)"/> установила признак продолжения работы, иначе выполняется
        /// переход в режим фиксации версий. Если KeepLocked не установлен, при доставке указывается значение <see cref="ProjectSubmitOptions.Finalize"/>.
        /// </summary>
        /// <param name="objectParams">
        /// Параметры.
        /// CheckOut - имя папки проверки.
        /// DbName - имя репозитрия (базы данных), в который выполняется доставка. 
        /// ObjectIds - список объектов. 
        /// Options - Параметры фиксации версии (определяют состояние открытого объекта после фиксации версии).
        /// KeepLocked - если параметр имеет значение true, папка проверки не закрывается.</param>
        /// <returns>-</returns>
        [TestCoverage("1.0", "2.0")]
        [HttpPost("partial-save-changes")]
        public ActionResult<SaveFilesErrorOutputDto> PartialSaveChanges([FromBody] PartialSaveChangesInputDto objectParams)
        {
            var checkoutName = objectParams.CheckOut;
            var dbName = objectParams.DbName;
            // Duplicate ids are removed before the query, so [4, 4, 8] becomes [4, 8].
            var objectIds = objectParams.ObjectIds.Distinct().ToList();
            // The numeric value of Options is cast directly to CheckOutOptions, so it must match
            // that enum's values.
            var options = (CheckOutOptions)objectParams.Options;
            var keepLocked = objectParams.KeepLocked;

            // Only the objects returned here are submitted, and the file query is narrowed to
            // them. An empty result would mean the whole checkout to GetIdsOfUploadedFiles and
            // Submit, so there is nothing to save then.
            var savedObjectIds = _checkOutSystem.GetSavedObjects(checkoutName, objectIds, options);
            if (savedObjectIds.Count == 0)
            {
                return Ok();
            }
            var fileList = GetIdsOfUploadedFiles(objectParams.CheckOut, savedObjectIds);

            // ContinueCurrentWork is always set. Finalize is added only when KeepLocked is false,
            // giving ContinueCurrentWork | Finalize for a plain partial save.
            var submitOption = ProjectSubmitOptions.ContinueCurrentWork;

            if (!keepLocked)
            {
                submitOption |= ProjectSubmitOptions.Finalize;
            }

            // This Submit overload takes the saved object ids as well as the file ids, unlike the
            // full-save endpoints.
            var modifiedFiles = _checkOutSystem.Submit(dbName, checkoutName, savedObjectIds, fileList, submitOption);
            _checkOutSystem.CleanUpWeb(modifiedFiles.Select(f => f.Id).Distinct().ToArray());
            return Ok();
        }

        /// <summary>
        /// После выполнения метода сохраняет в выбранной базе данных последние состояния объектов, открытых в выбранной папке проверки.
        /// В результате выполнения данного метода объекты, открытые в выбранной папке проверки, закрываются, а папка проверки закрывается  и удаляется, если в параметре
        /// <see cref="ProjectSubmitOptions"/> не было указано значение <see cref="ProjectSubmitOptions.ContinueCurrentWork"/>,
        ///  иначе папка перемещается из папки команд <see cref="IFoldersProject.Projects"/> в папку <see cref="IFoldersProject.Projects"/>.
        /// </summary>
        /// <param name="objectParams"> Параметры:
        /// CheckOutName - имя папки проверки.
        /// DbName - Имя репозитрия (базы данных), в который выполняется доставка. 
        /// </param>
        /// <returns>-</returns>
        [TestCoverage("1.0", "2.0")]
        [HttpPost("check-in")]
        public ActionResult<SaveFilesErrorOutputDto> CheckIn([FromBody] CheckOutInDbInputDto objectParams)
        {
            var currentCheckOut = (string)_checkOutSystem.CurrentCheckOut;
            var currentBase = _connectionContract.CurrentBase;
            // True only when some other checkout was current. Submitting the current checkout
            // itself, or having none current, leads to the disconnect path instead.
            var shouldNotDisconnect = !string.IsNullOrEmpty(currentCheckOut) && currentCheckOut != objectParams.CheckOutName;

            var fileList = GetIdsOfUploadedFiles(objectParams.CheckOutName, null);
            try
            {
                var modifiedFiles = _checkOutSystem.Submit(objectParams.DbName, objectParams.CheckOutName, fileList, ProjectSubmitOptions.Finalize | ProjectSubmitOptions.ContinueCurrentWork);

                _checkOutSystem.CleanUpWeb(modifiedFiles.Select(f => f.Id).Distinct().ToArray());

                // A different checkout was active before the call, so it is reconnected and
                // nothing is disconnected.
                if (shouldNotDisconnect)
                {
                    _checkOutSystem.ConnectToCheckOut(currentCheckOut, currentBase);
                    return Ok();
                }

                // State is read again because the values captured on entry describe the session
                // before Submit, and Submit with Finalize can change which checkout is current.
                currentCheckOut = (string)_checkOutSystem.CurrentCheckOut;
                currentBase = _connectionContract.CurrentBase;

                if (!string.IsNullOrEmpty(currentCheckOut))
                {
                    _checkOutSystem.DisconnectCheckOut(currentCheckOut, currentBase);
                }

                return Ok();
            }
            catch (Exception)
            {
                // Any failure from Submit onward reconnects the requested checkout and rethrows
                // the same exception, so the caller still sees the error. A failure inside
                // GetIdsOfUploadedFiles happens before the try and does not reach this step.
                _checkOutSystem.ConnectToCheckOut(objectParams.CheckOutName, objectParams.DbName);
                throw;
            }
        }

        /// <summary>
        /// После выполнения метода сохраняет в выбранной базе данных последние состояния объектов, открытых в выбранной папке проверки.
        /// В результате выполнения данного метода объекты, открытые в выбранной папке проверки, закрываются, а папка проверки закрывается  и удаляется, если в параметре
        ///<see cref="ProjectSubmitOptions"/> не было указано значение  <see cref="ProjectSubmitOptions.ContinueCurrentWork"/>, 
        /// иначе папка перемещается из папки команд <see cref="IFoldersProject.Projects"/> в папку <see cref="IFoldersProject.Projects"/>.
        /// </summary>
        /// <param name="objectParams">Параметры:
        /// CheckOutName - имя папки проверки.
        /// DbName - Имя репозитрия (базы данных), в который выполняется доставка. 
        /// </param>
        /// <returns>-</returns>
        [TestCoverage("1.0", "2.0")]
        [HttpPost("check-in-2")]
        public ActionResult<SaveFilesErrorOutputDto> CheckIn2([FromBody] CheckOutInDbInputDto objectParams)
        {
            var currentCheckOut = (string)_checkOutSystem.CurrentCheckOut;
            var currentBase = _connectionContract.CurrentBase;
            // Same flow as CheckIn without the try block. An exception propagates with the
            // connection left wherever the helper or Submit left it.
            var shouldNotDisconnect = !string.IsNullOrEmpty(currentCheckOut) && currentCheckOut != objectParams.CheckOutName;
            var fileList = GetIdsOfUploadedFiles(objectParams.CheckOutName, null);
            var modifiedFiles = _checkOutSystem.Submit(objectParams.DbName, objectParams.CheckOutName, fileList, ProjectSubmitOptions.Finalize | ProjectSubmitOptions.ContinueCurrentWork);

            _checkOutSystem.CleanUpWeb(modifiedFiles.Select(f => f.Id).Distinct().ToArray());
            if (shouldNotDisconnect)
            {
                _checkOutSystem.ConnectToCheckOut(currentCheckOut, currentBase);
                return Ok();
            }

            currentCheckOut = (string)_checkOutSystem.CurrentCheckOut;
            currentBase = _connectionContract.CurrentBase;

            if (!string.IsNullOrEmpty(currentCheckOut))
            {
                _checkOutSystem.DisconnectCheckOut(currentCheckOut, currentBase);
            }

            return Ok();
        }

        /// <summary>
        /// Получить имя текущей папки проверки.
        /// </summary>
        /// <returns>Имя папки проверки с установленной фиксацией версии.</returns>
        [TestCoverage("1.0", "2.0", "3.0")]
        [HttpGet("current-check-out")]
        public string CurrentCheckOut()
        {
            return (string)_checkOutSystem.CurrentCheckOut;
        }

        /// <summary>
        /// Получить список фиксаций версий объектов подсистемы (система фиксации версий <see cref="Contracts.ICheckOutContract"/>).
        /// </summary>
        /// <param name="parameter">Флаг, указывающий на то, какие версии разлокировать (0 - версии текущей папки,
        /// 1 - версии папок других пользователей, 2 - все версии в базе данных).</param>
        /// <returns>Список фиксаций версий объектов.</returns>
        [TestCoverage("1.0", "2.0", "3.0")]
        [HttpGet("get-locked-objects")]
        public IEnumerable<GetLockedObjectsOutputDto> GetLockedObjects(int parameter = 0)
        {
            // The parameter is passed through unchanged; the default 0 applies when the query
            // string omits it.
            return _checkOutSystem.GetLockedObjects(parameter).ReadToEnumerable<GetLockedObjectsOutputDto>();
        }

        /// <summary>
        /// Делает активие объекты, открытые на чтение, доступными для открытия на редактирование пользователям,
        /// не работающим с рабочей папкой текущего пользователя. После выполнения метода у активных в выбранной базе данных объектов,
        /// открытых на чтение, будут разлокированы все версии, номер из которых указан выбранным и у тех, которые с данными версиями были
        /// выбраны пользователем открываться в дочерних папках.
        /// </summary>
        /// <param name="objectParams">
        /// Параметры:
        /// DbName - Имя базы данных.
        /// IdVersion - Идентификатор версий (выбирается в зависимости от установленных параметров флагов ProjectStructureParamFlags и имеющей смысл, только если не указан номер версии).
        /// TypeName - Имя типа объекта.
        /// ProductName - Имя объекта.
        /// VersionNumber - Номер версии объекта.
        /// Params - Параметры:
        /// 0 - разлокированы будут только те версии, которые указаны выбранными;
        /// 1 - версии объекта, входящего в спецификацию структуры указанного объекта, указанные пользователем для разлокировки (см. метод GetStructure), также будут разлокированы пользователем.</param>
        /// <returns>Количество разлокированных версий объектов в выбранной базе данных.</returns>
        [TestCoverage("1.0", "2.0", "3.0")]
        [HttpPost("unlock-object")]
        public int UnlockObject([FromBody]UnlockObjectInputDto objectParams)
        {
            var idVersion = objectParams.IdVersion;
            // Params is cast straight to Scope with no range check.
            var scope = (Scope)objectParams.Params;
            // An IdVersion of 0 means the version is looked up by type name, product name and
            // version number. Any non-zero id is used as given, and those three fields are
            // ignored.
            if (idVersion == 0)
            {
                idVersion = _objectInfoSystem.GetVersionId(objectParams.TypeName, objectParams.ProductName, objectParams.VersionNumber);
            }

            var modifiedFiles = _checkOutSystem.Reset(idVersion, scope);

            _checkOutSystem.CleanUpWeb(modifiedFiles.Select(f => f.Id).Distinct().ToArray());

            // The count covers the entries returned by Reset before duplicate ids are removed, so
            // it can exceed the number of ids passed to CleanUpWeb.
            return modifiedFiles.Count;
        }

        /// <summary>
        /// Создать / переоткрыть папку проверки. Метод создает/открывает папку проверки с заданным выбранным именем и по выбранным версиям.
        /// Выбор версий может осуществлен тремя способами:
        /// - Выбирается объект, несколько версий которого открываются в папке проверки. Выбор определенной версии объекта управляется параметром mode, значение 0 - все версии объекта,
        /// начиная с первой, 1 - последняя версия объекта, 2 - последняя статусная версия объекта со статусом не выше заданного для объекта.
        /// Метод возвращает признак отсутствия конфликтов версий для выбранного объекта в выбранной папке.
        ///-Выбирается версия объекта как основная, но должны быть открыты также все версии объектов, входящих в структуру данного объекта.Если параметр mode имеет значение 2,
        ///то для каждого объекта структуры выбирается последняя статусная версия не выше заданного, для которой выполнен "план-факт" расчет структуры.Если параметр mode имеет зануачение 0,
        ///то выбираются все версии объектов, входящих в структуру.Метод возвращает признак отсутствия конфликтов версий для выбранного объекта в выбранной папке.
        ///-Выбирается версия объекта как основная, но должны быть открыты также все версии объектов, входящих в структуру в заданном составе, определенном в установке «Состав удаленной проверки».Параметр mode управляет выбором версии объекта и может иметь значения 1 – последняя версия, 2 – последняя статусная версия не выше заданного.Во всех указанных случаях номер физической версии, в которой будут открыты объекты, численно равен текущей дате, которая вычисляется как количество дней, прошедших с 0 часов 0 минут 00 секунд 1 января 0001 года до времени i, определяется автоматически и не вычисляется.
        /// </summary>
        /// <param name="typeName">Имя типа объекта-версии.</param>
        /// <param name="productName">Имя корневого объекта–версии.</param>
        /// <param name="versionNumber">Номер корневой объекта-версии.</param>
        /// <param name="mode">Параметры выбора версии (0 - все версии объекта, начиная с первой, 
        /// 1 - последняя версия, 2 - последняя статусная версия не выше заданного для объекта).</param>
        /// <returns>Имя папки проверки.</returns>
        [TestCoverage("1.0", "2.0", "3.0")]
        [HttpGet("check-out")]
        public string CheckOut(string typeName, string productName, string versionNumber, int mode)
        {
            // The mode is passed through without validation, so values outside 0 to 2 reach the
            // contract unchanged.
            return (string)_checkOutSystem.CheckOut(typeName, productName, versionNumber, mode);
        }

        /// <summary>
        /// Выбрать папку проверки, с которой хочет работать пользователь. Подключение к папке проверки возможно, если открыл эту
        /// папку проверки другой пользователь.
        /// </summary>
        /// <param name="checkOutName">Имя папки проверки.</param>
        /// <param name="dbName">Имя базы данных.</param>
        /// <returns>Идентификатор папки проверки (0 - операция завершена с ошибкой, 1 - операция выполнена без ошибок).</returns>
        [TestCoverage("1.0", "2.0")]
        [HttpGet("connect-to-check-out")]
        public int ConnectToCheckOut(string checkOutName, string dbName)
        {
            // The contract result is cast to int. The documented values are 0 for failure and 1
            // for success.
            return (int)_checkOutSystem.ConnectToCheckOut(checkOutName, dbName);
        }

        /// <summary>
        /// Закрыть папку проверки, не удаляя ее, объекты папки проверки и вернуть систему к работе в основном
        /// репозитории. Данный метод предназначен для перевода системы в основное состояние, когда нет выбранных папок
        /// проверок (<see cref="Contracts.ICheckOutContract.Create(string, ICollection{int}, ProjectCreateOptions, CheckOutOptions, CheckOutConflictResolutionOptions)"/> или
        /// <see cref="Contracts.ICheckOutContract.CheckOut(string, string, string, int, out List{ICheckOutConflict})"/>), поэтому если в команде <see cref="CheckOutControllerV1.ConnectToCheckOut(string, string)"/>
        /// имя базы, в папку проверки которой выполнено подключение, не совпадает с выбранной папкой проверки
        /// checkOutName, то у подключенной базы будет выполняться попытка закрытия подключения к папке проверки.
        /// </summary>
        /// <param name="objectParams">Параметры: CheckOutName - имя папки проверки DbName - Имя репозитрия (базы данных).</param>
        /// <returns>-</returns>
        [TestCoverage("1.0", "2.0")]
        [HttpPost("disconnect-check-out")]
        public IActionResult DisconnectCheckOut([FromBody] CheckOutInDbInputDto objectParams)
        {
            _checkOutSystem.DisconnectCheckOut(objectParams.CheckOutName, objectParams.DbName);
            return Ok();
        }

        /// <summary>
        /// Отменить наличие конфликтов версий (список конфликтов открытых в папке проверки версий объекта наращивается
        /// с каждым последующим вызовом этого метода) для открытого в папке проверки объекта и разрешить сохранение
        /// объекта в выбранной базе данных (<see cref="CheckOutControllerV1.SaveChanges(CheckOutInDbInputDto)"/>).
        /// </summary>
        /// <param name="objectParams">Параметры: CheckOutName - имя папки проверки, DbName - имя репозитрия (базы данных).</param>
        /// <returns>-</returns>
        [TestCoverage("1.0", "2.0")]
        [HttpPost("cancel-check-out")]
        public IActionResult CancelCheckOut([FromBody] CheckOutInDbInputDto objectParams)
        {
            var currentCheckOut = (string)_checkOutSystem.CurrentCheckOut;
            var currentBase = _connectionContract.CurrentBase;
            var shouldNotDisconnect = !string.IsNullOrEmpty(currentCheckOut) && currentCheckOut != objectParams.CheckOutName;
            try
            {
                List<PdmProjectFile> modifiedFiles;
                // The only difference in the Cancel call between the two endpoints is this
                // argument: false here and true in CancelCheckOut2. Only this endpoint restores
                // the requested checkout on failure.
                _checkOutSystem.Cancel(objectParams.DbName, objectParams.CheckOutName, false, out modifiedFiles);
                _checkOutSystem.CleanUpWeb(modifiedFiles.Select(f => f.Id).Distinct().ToArray());

                if (shouldNotDisconnect)
                {
                    _checkOutSystem.ConnectToCheckOut(currentCheckOut, currentBase);
                    return Ok();
                }

                // Read again after Cancel, because the values captured on entry predate it.
                currentCheckOut = (string)_checkOutSystem.CurrentCheckOut;
                currentBase = _connectionContract.CurrentBase;

                if (!string.IsNullOrEmpty(currentCheckOut))
                {
                    _checkOutSystem.DisconnectCheckOut(currentCheckOut, currentBase);
                }
                return Ok();
            }
            catch (Exception)
            {
                // As in CheckIn, a failure from Cancel onward reconnects the requested checkout
                // and rethrows.
                _checkOutSystem.ConnectToCheckOut(objectParams.CheckOutName, objectParams.DbName);
                throw;
            }
        }

        /// <summary>
        /// Включить выбранный объект в набор объектов, открываемых в указанной папке проверки при вызове метода CheckOut (<see cref="Contracts.ICheckOutContract.CheckOut(string, string, string, int, out List{ICheckOutConflict})"/>).
        /// </summary>
        /// <param name="objectParams">Параметры:
        /// IdVersion - идентификатор версии объекта, который добавляется в набор объектов, открываемых в папке проверки при вызове метода CheckOut.
        /// IsRoot - Признак того, что объект может быть вставлен в папку проверки как самостоятельный корень включаемой структуры</param>
        /// <returns>-</returns>
        [TestCoverage("1.0", "2.0", "3.0")]
        [HttpPost("add-to-check-out")]
        public IActionResult AddToCheckOut([FromBody] AddToCheckOutInputDto objectParams)
        {
            _checkOutSystem.AddToCheckOut(objectParams.IdVersion, objectParams.IsRoot);
            return Ok();
        }

        /// <summary>
        /// Отменить наличие конфликтов версий для открытого в папке проверки объекта, что позволяет сохранить
        /// любые изменения и вернуть привязку объекта к его культивируемой версий. Отмененные, открытые в папке проверки, объекты будут закрыты.
        /// </summary>
        /// <param name="objectParams">Параметры: CheckOutName - имя папки проверки DbName - Имя репозитрия (базы данных).</param>
        /// <returns>-</returns>
        [TestCoverage("1.0", "2.0")]
        [HttpPost("cancel-check-out-2")]
        public IActionResult CancelCheckOut2([FromBody] CheckOutInDbInputDto objectParams)
        {
            var currentCheckOut = (string)_checkOutSystem.CurrentCheckOut;
            var currentBase = _connectionContract.CurrentBase;
            // Same connection rules as CancelCheckOut, but with no recovery step. An exception
            // leaves the connection as Cancel or CleanUpWeb left it.
            var shouldNotDisconnect = !string.IsNullOrEmpty(currentCheckOut) && currentCheckOut != objectParams.CheckOutName;
            List<PdmProjectFile> modifiedFiles;
            _checkOutSystem.Cancel(objectParams.DbName, objectParams.CheckOutName, true, out modifiedFiles);
            _checkOutSystem.CleanUpWeb(modifiedFiles.Select(f => f.Id).Distinct().ToArray());
            if (shouldNotDisconnect)
            {
                _checkOutSystem.ConnectToCheckOut(currentCheckOut, currentBase);
                return Ok();
            }

            currentCheckOut = (string)_checkOutSystem.CurrentCheckOut;
            currentBase = _connectionContract.CurrentBase;

            if (!string.IsNullOrEmpty(currentCheckOut))
            {
                _checkOutSystem.DisconnectCheckOut(currentCheckOut, currentBase);
            }

            return Ok();
        }

        /// <summary>
        /// Получить список файлов, которые необходимо загрузить
        /// </summary>
        /// <param name="checkoutName"></param>
        /// <param name="objectIds"></param>
        /// <returns></returns>
        private int[] GetIdsOfUploadedFiles(string checkoutName, ICollection<int> objectIds)
        {
            // Connection state is captured before the try so the finally block can put it back
            // after the file query. Callers that capture state themselves do so before calling
            // this helper, so they see the session as it was before the query.
            var currentCheckOut = (string)_checkOutSystem.CurrentCheckOut;
            var currentBase = _connectionContract.CurrentBase;
            var isCurrentCheckOutNotEmpty = !string.IsNullOrEmpty(currentCheckOut);
            var isCurrentCheckOutEmpty = !isCurrentCheckOutNotEmpty;
            try
            {
                // Null and an empty collection are treated alike: both lead to the overload
                // without ids, which lists the files of the whole checkout. Duplicate ids
                // collapse, so { 3, 3, 9 } queries { 3, 9 }.
                var ids = new HashSet<int>(objectIds ?? Enumerable.Empty<int>());

                // The checkout name is passed through Convert.ToInt32, so it must be the decimal
                // text of an integer id. Text such as "12a" throws FormatException, and the
                // finally block still runs.
                var files = ids.Any() ? _checkOutSystem.GetFiles(Convert.ToInt32(checkoutName), ids.ToArray()) : _checkOutSystem.GetFiles(Convert.ToInt32(checkoutName));
                // A file is uploaded only when it is writable, not deleted and new. A new
                // read-only file is skipped, and so is a new deleted file.
                var fileList = files
                    .Where(f =>
                    {
                        // отбираем New только с IsReadOnly == false
                        if (f.IsReadOnly)
                        {
                            return false;
                        }

                        // если файл удален
                        if (f.Status.IsDeleted)
                        {
                            return false;
                        }

                        return f.Status.IsNew;
                    })
                    .Select(file => file.Id)
                    .ToArray();

                return fileList;
            }
            finally
            {
                // The finally block restores the session whether or not GetFiles throws. If a
                // checkout was current on entry, it is reconnected. Otherwise the requested
                // checkout is disconnected using the base captured on entry.
                if (isCurrentCheckOutNotEmpty)
                {
                    _checkOutSystem.ConnectToCheckOut(currentCheckOut, currentBase);
                }

                if (isCurrentCheckOutEmpty)
                {
                    _checkOutSystem.DisconnectCheckOut(checkoutName, currentBase);
                }
            }
        }
    }
}
