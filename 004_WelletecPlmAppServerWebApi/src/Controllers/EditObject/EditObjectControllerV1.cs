using Welletec.Plm.AppServer.Common;
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.Contracts.Models;
using Welletec.Plm.AppServer.WebApi.Attributes;
using Welletec.Plm.AppServer.WebApi.Extensions;
using Welletec.Plm.Common.Extensions;
using Asp.Versioning;
using CSharpFunctionalExtensions;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Welletec.Plm.AppServer.WebApi.Controllers.EditObject
{
    /// <summary>
    /// Контроллер для изменения объектов
    /// </summary>
    [Tags("EditObject")]
    [Route("api/EditObject")]
    [ApiVersion("1.0")]
    public class EditObjectControllerV1 : ApiController
    {
        #region Declarations
        /// <summary>
        /// Системный модуль для получения и выполнения информации об объекте
        /// </summary>
        protected readonly IObjectInfoContract _objectInfoSystem;

        /// <summary>
        /// Системный модуль для изменения объекта
        /// </summary>
        protected readonly IEditObjectContract _editObjectSystem;
        #endregion


        #region Constructor and Destructor
        /// <summary>
        /// Конструктор экземпляра контроллера
        /// </summary>
        /// <param name="editObjectSystem">Системный модуль для изменения объекта</param>
        /// <param name="objectInfoSystem">Системный модуль для получения и выполнения информации об объекте</param>
        public EditObjectControllerV1(IEditObjectContract editObjectSystem, IObjectInfoContract objectInfoSystem)
        {
            _editObjectSystem = editObjectSystem;
            _objectInfoSystem = objectInfoSystem;
        }
        #endregion



        #region Public and private methods
        /// <summary>
        /// Объект/изделие является проектом
        /// </summary>
        /// <param name="objectParams">Входные параметры.</param>
        /// <remarks>
        /// Запрос:
        /// {
        ///     "Type": "DEFAULT",
        ///     "Product": "Product",
        ///     "IsProject": true
        /// }
        /// </remarks>
        /// <returns>Результат операции.</returns>
        [TestCoverage("1.0", "2.0", "3.0", "4.0")]
        [HttpPost("is-project")]
        public IActionResult IsProject([FromBody] DTO.EditObject.IsProjectInputDto objectParams)
        {
            _editObjectSystem.IsProject(objectParams.Type, objectParams.Product, objectParams.IsProject);
            return Ok();
        }

        /// <summary>
        /// Создать новую связь между объектами
        /// </summary>
        /// <remarks>
        /// Запрос:
        /// {
        /// "ParentVersionId": 0,
        /// "ParentType": "Type",
        /// "ParentProduct": "Product",
        /// "ParentVersion": "167.1.0",
        /// "ChildVersionId": 0,
        /// "ChildType": "Type",
        /// "ChildProduct": "Product",
        /// "ChildVersion": "167.1.0",
        /// "MinQuantity": 1,
        /// "MaxQuantity": 2,
        /// "UnitId": 1,
        /// "LinkType": 1073741823
        /// }
        /// </remarks>
        /// <returns>Результат операции.</returns>
        [TestCoverage("1.0", "2.0", "3.0", "4.0")]
        [HttpPost("new-link")]
        public int NewLink([FromBody] DTO.EditObject.NewLinkInputDto objectParams)
        {
            // The new link's result is returned as the raw response body rather than wrapped in
            // Ok. Ids and names for both ends are all passed through.
            return _editObjectSystem.NewLink(objectParams.ParentVersionId, objectParams.ParentType,
                objectParams.ParentProduct, objectParams.ParentVersion, objectParams.ChildVersionId,
                objectParams.ChildType, objectParams.ChildProduct, objectParams.ChildVersion,
                objectParams.MinQuantity, objectParams.MaxQuantity, objectParams.UnitId, objectParams.LinkType);
        }

        /// <summary>
        /// Создать новую версию
        /// </summary>
        /// <remarks>
        /// Запрос:
        /// {
        /// "TypeName": "Type",
        /// "ProductName": "Product",
        /// "VersionNumber": "165.1.0",
        /// "StateName": "Новое состояние",
        /// "FileList":
        /// [
        ///     {
        ///     "Localname": "C:\\PlmWork\\Data\\Workspace\\Type_Product_165_1_0_main\\Files\\",
        ///     "Filename": "Root.mo",
        ///     "NewLocalname": "C:\\PlmWork\\Data\\Workspace\\Type_Product_165_1_0_main\\Files\\",
        ///     "NewFilename": "NewRoot.mo"
        ///     }
        /// ],
        /// "Group":0,
        /// "Params":63
        /// }
        /// </remarks>
        /// <returns>Результат операции.</returns>
        [TestCoverage("1.0", "2.0", "3.0", "4.0")]
        [HttpPost("new-version-ex")]
        public int NewVersionEx([FromBody] DTO.EditObject.NewVersionExInputDto objectParams)
        {
            string typeName = objectParams.TypeName;
            string productName = objectParams.ProductName;
            string versionNumber = objectParams.VersionNumber;
            string stateName = objectParams.StateName;
            // File entries are converted before the parent lookup, so malformed file data fails
            // with error 8000 even when the object does not exist.
            List<FileCopyInfo> fileList = ConvertFileList(objectParams.FileList);
            int group = objectParams.Group;
            // The cast does not check Params against the defined flags, so the integer is passed
            // on as given. For example, 63 sets the lowest six bits (1+2+4+8+16+32).
            NewVersionOptions options = (NewVersionOptions)objectParams.Params;

            // The version is looked up by type, product and version number. A result of 0 means no
            // such version, and the request fails with PdmException 41 before anything is created.
            int idParent = _objectInfoSystem.GetVersionId(typeName, productName, versionNumber);
            if (idParent == 0)
            {
                throw new PdmException(41, "Объект не существует.");
            }

            // создадим версию
            var idVersion = _editObjectSystem.CreateVersion(idParent, group, stateName, options,
                fileList, true, out var idObjectCreateDictionary, out _);

            // This must run after CreateVersion, because it takes the ids of every object that
            // call created (the dictionary values). The second out value is not needed.
            _editObjectSystem.CompleteVersionCreation(idObjectCreateDictionary.Values.ToList());

            return idVersion;
        }

        /// <summary>
        /// Редактировать связь между объектами
        /// </summary>
        /// <remarks>
        /// Запрос:
        /// {
        /// "ParentType": "Type",
        /// "ParentProduct": "Product",
        /// "ParentVersion": "167.1.0",
        /// "ChildType": "Type",
        /// "ChildProduct": "Product",
        /// "ChildVersion": "167.1.0",
        /// "LinkId": 1,
        /// "MinQuantity": 1,
        /// "MaxQuantity": 2,
        /// "UnitId": 1,
        /// "DelLink": 0,
        /// "LinkType": 1073741823
        /// }
        /// </remarks>
        /// <returns>Результат операции.</returns>
        [TestCoverage("1.0", "2.0", "3.0", "4.0")]
        [HttpPost("up-link")]
        public int UpLink([FromBody] DTO.EditObject.UpLinkInputDto objectParams)
        {
            // The contract's result is cast to int for the response body.
            return (int)_editObjectSystem.UpLink(objectParams.ParentType, objectParams.ParentProduct,
                objectParams.ParentVersion, objectParams.ChildType, objectParams.ChildProduct, objectParams.ChildVersion,
                objectParams.LinkId, objectParams.MinQuantity, objectParams.MaxQuantity, objectParams.UnitId,
                objectParams.DelLink, objectParams.LinkType);
        }

        /// <summary>
        /// Удаляет версию с заданными параметрами
        /// </summary>
        /// <remarks>
        /// Запрос:
        /// {
        ///   "VersionId": 123456789
        /// }
        /// </remarks>
        /// <returns>Результат.</returns>
        [TestCoverage("1.0", "2.0", "3.0", "4.0")]
        [HttpPost("kill-version")]
        public IActionResult KillVersion([FromBody] DTO.EditObject.KillVersionInputDto objectParams)
        {
            // The version is resolved by type, product and version number, and the resulting id
            // goes straight to KillVersionById.
            var idVersion = _objectInfoSystem
                .GetVersionId(objectParams.TypeName, objectParams.ProductName, objectParams.VersionNumber);

            _editObjectSystem.KillVersionById(idVersion);

            return Ok();
        }

        /// <summary>
        /// Переименовать объект
        /// </summary>
        /// <returns>Новое имя.</returns>
        /// <remarks>
        /// Запрос:
        /// {
        ///   "TypeName": "TypeName",
        ///   "ProductName": "ProductName",
        ///   "NewProductName": "NewProductName"
        /// }
        /// </remarks>
        [TestCoverage("1.0", "2.0", "3.0", "4.0")]
        [HttpPost("up-object")]
        public string UpObject([FromBody] DTO.EditObject.UpObjectInputDto objectParams)
        {
            // The contract's result is cast to string. Per the summary, it is the object's new
            // name.
            return (string)_editObjectSystem.UpObject(objectParams.TypeName, objectParams.ProductName, objectParams.NewProductName);
        }

        /// <summary>
        /// Создать копию в ветке обозначения
        /// </summary>
        /// <remarks>
        /// Запрос:
        ///  {
        ///    "VersionId": 123456789,
        ///    "ProductName": "Product",
        ///    "StateName": null,
        ///    "FileList":
        ///    [
        ///          {
        ///          "Localname": "C:\\PlmWork\\Data\\Workspace\\Type_Product_165_1_0_main\\Files",
        ///          "Filename": "Root.mo",
        ///          "NewLocalname": "C:\\PlmWork\\Data\\Workspace\\Type_Product_165_1_0_main\\Files",
        ///          "NewFilename": "NewRoot.mo"
        ///          }
        ///    ],
        ///    "kind": 1816133632,
        ///    "Params": 0
        ///}
        /// </remarks>
        /// <returns>Результат операции.</returns>
        [TestCoverage("1.0", "2.0", "3.0", "4.0")]
        [HttpPost("create-copy")]
        public int CreateCopy([FromBody] DTO.EditObject.CreateCopyInputDto objectParams)
        {
            // The copy is based on a version id, not a type, product and number, so no lookup step
            // is needed here.
            int idVersion = objectParams.VersionId;
            string newName = objectParams.ProductName;
            string stateName = objectParams.StateName;
            List<FileCopyInfo> fileList = ConvertFileList(objectParams.FileList);
            // As in NewVersionEx, the integer is cast straight to the flags enum. Any value,
            // including 0, is passed on unchecked.
            CreateCopyOptions options = (CreateCopyOptions)objectParams.Params;

            // создадим объект
            var idCopy = _editObjectSystem.CreateCopy(idVersion, newName, stateName, options,
                fileList, true, out var idObjectCreateDictionary, out _);

            // Same finishing step as in NewVersionEx. It receives every object id CreateCopy
            // reports as created, so it has to follow that call.
            _editObjectSystem.CompleteVersionCreation(idObjectCreateDictionary.Values.ToList());

            return idCopy;
        }

        /// <summary>
        /// Turns the request's file entries into FileCopyInfo items in the same order. A null list
        /// is treated as empty, so the create calls get an empty list, never null.
        /// </summary>
        private List<FileCopyInfo> ConvertFileList(IEnumerable<DTO.EditObject.FileInfo> fileList)
        {
            if (fileList == null)
            {
                fileList = Array.Empty<DTO.EditObject.FileInfo>();
            }

            List<FileCopyInfo> fileListFinal = new List<FileCopyInfo>();

            foreach (var item in fileList)
            {
                // Only InvalidCastException is turned into PdmException 8000. Anything else the
                // FilePath constructor throws passes through unchanged.
                try
                {
                    // A null Localname or NewLocalname becomes an empty string before FilePath is
                    // built. Filename and NewFilename are passed as they are.
                    fileListFinal.Add(new FileCopyInfo()
                    {
                        OriginalFilePath = new FilePath(item.Localname ?? "", item.Filename),
                        NewFilePath = new FilePath(item.NewLocalname ?? "", item.NewFilename)
                    });
                }
                catch (InvalidCastException)
                {
                    throw new PdmException(8000, "Не удалось преобразовать входные данные о файле.");
                }
            }

            if (fileListFinal.Count != fileList.Count())
            {
                throw new PdmException(8000, "Количество корректно переданных наборов данных о файлах не совпадает с количеством списка файлов.");
            }

            return fileListFinal;
        }

        /// <summary>
        /// Подключить объект к связи
        /// </summary>
        /// <remarks>
        /// Запрос:
        /// {
        ///   "ParentType": "Type",
        ///   "ParentProduct": "Product",
        ///   "ParentVersion": "167.1.0",
        ///   "TypeName": "Тип",
        ///   "ProductName": "Имя объекта",
        ///   "VersionNumber": "167.1.0",
        ///   "StateName": "Новое",
        ///   "KeyInsert": 1,
        ///   "Link": 1
        /// }
        /// </remarks>
        /// <returns>Результат операции.</returns>
        [TestCoverage("1.0", "2.0", "3.0", "4.0")]
        [HttpPost("insert-object")]
        public int InsertObject([FromBody] DTO.EditObject.InsertObjectInputDto objectParams)
        {
            // The call's argument order differs from the request's field order. Link comes before
            // StateName, and KeyInsert is last.
            return (int)_editObjectSystem.InsertObject(objectParams.ParentType, objectParams.ParentProduct, objectParams.ParentVersion, 
                objectParams.TypeName, objectParams.ProductName, objectParams.VersionNumber,
                objectParams.Link, objectParams.StateName, objectParams.KeyInsert);
        }

        /// <summary>
        /// Изменить состояние объекта по его идентификатору
        /// </summary>
        /// <remarks>
        /// Запрос:
        /// {
        ///   "IdVersion": 39604200,
        ///   "StateName": "Test_State"
        /// }
        /// </remarks>
        /// <returns>Результат.</returns>
        [TestCoverage("1.0", "2.0", "3.0", "4.0")]
        [HttpPost("update-state-on-object-by-id")]
        public IActionResult UpdateStateOnObjectById([FromBody] DTO.EditObject.UpdateStateOnObjectByIdInputDto objectParams)
        {
            _editObjectSystem.UpdateStateOnObjectById(objectParams.IdVersion, objectParams.StateName);
            return Ok();
        }

        /// <summary>
        /// Создать объект
        /// </summary>
        /// <remarks>
        /// Запрос:
        ///  {
        ///    "StateName": "Тестовое",
        ///    "TypeName": "DEFAULT",
        ///    "KeyAttribute": "KeyAttribute",
        ///    "IsProject": false
        ///}
        /// </remarks>
        /// <returns>Результат операции.</returns>
        [TestCoverage("1.0", "2.0", "3.0", "4.0")]
        [HttpPost("new-object")]
        public ActionResult<int> NewObject([FromBody] DTO.EditObject.NewObjectInputDto objectParams)
        {
            // The flag is passed as an int. Only true gives 1; anything else gives 0.
            int result = (int)_editObjectSystem
                .NewObject(objectParams.TypeName, objectParams.StateName, objectParams.KeyAttribute,
                objectParams.IsProject == true ? 1 : 0);
            return Ok(result);
        }

        /// <summary>
        /// Обновить значение атрибута по ID версии объекта
        /// </summary>
        /// <remarks>
        /// Запрос:
        /// {
        ///   "IdVersion": 39604202,
        ///   "AttrName": "Test_Atribute_1",
        ///   "AttrValue": 123,
        ///   "IdUnit": 0,
        ///   "Delete": 0
        /// }
        /// </remarks>
        /// <returns>Результат.</returns>
        [TestCoverage("1.0", "2.0", "3.0", "4.0")]
        [HttpPost("up-attr-value-by-id")]
        public IActionResult UpAttrValueById([FromBody] DTO.EditObject.UpAttrValueByIdInputDto objectParams)
        {
            // AttrValue is unwrapped with GetValue before the call. IdUnit and Delete are passed
            // on as given.
            _editObjectSystem.UpAttrValueById(objectParams.IdVersion, objectParams.AttrName, objectParams.AttrValue.GetValue(), 
                objectParams.IdUnit, objectParams.Delete);
            return Ok();
        }

        /// <summary>
        /// Обновить значение атрибута по связи между объектами
        /// </summary>
        /// <remarks>
        /// Запрос:
        /// {
        ///   "ParentType": "DEFAULT",
        ///   "ParentProduct": "ppp",
        ///   "ParentVersion": "1.1.0",
        ///   "ChildType": "DEFAULT",
        ///   "ChildProduct": "cccc",
        ///   "ChildVersion": "1.1.0",
        ///   "LinkId": 39130004,
        ///   "AttrName": "Test_Atribute_Link_1",
        ///   "AttrValue": 1234,
        ///   "UnitId": 0,
        ///   "DeleteAttr": 0,
        ///   "LinkType": 37746692
        /// }
        /// </remarks>
        /// <returns>Результат.</returns>
        [TestCoverage("1.0", "2.0", "3.0", "4.0")]
        [HttpPost("up-link-attr-value")]
        public IActionResult UpLinkAttrValue([FromBody] DTO.EditObject.UpLinkAttrValueInputDto objectParams)
        {
            // The link is identified by both parent and child type, product and version plus
            // LinkId and LinkType. All of them are passed on without checks.
            _editObjectSystem.UpLinkAttrValue(objectParams.ParentType, objectParams.ParentProduct,
                objectParams.ParentVersion, objectParams.ChildType, objectParams.ChildProduct, objectParams.ChildVersion,
                objectParams.LinkId, objectParams.AttrName, objectParams.AttrValue.GetValue(),
                objectParams.UnitId, objectParams.DeleteAttr, objectParams.LinkType);
            return Ok();
        }

        /// <summary>
        /// Удаляет версии с заданными идентификаторами
        /// </summary>
        /// <remarks>
        /// Запрос:
        /// {
        ///   "Ids": [ 123456789 ],
        ///   "Parameters": 0
        /// }
        /// </remarks>
        /// <returns>Результат.</returns>
        [TestCoverage("1.0", "2.0", "3.0", "4.0")]
        [HttpPost("kill-versions")]
        public ActionResult<IEnumerable<DTO.EditObject.KillVersionsOutputDto>> KillVersions(
            [FromBody] DTO.EditObject.KillVersionsInputDto objectParams)
        {
            // The ids are sent as one comma-separated string. [1, 2, 3] becomes "1,2,3", and an
            // empty array becomes an empty string. A null array makes string.Join throw
            // ArgumentNullException.
            var ids = string.Join(",", objectParams.Ids);
            var result = _editObjectSystem.KillVersions(ids, objectParams.Parameters)
                .ReadToEnumerable<DTO.EditObject.KillVersionsOutputDto>().ToList();

            // Any returned row counts as a failure. The rows are sent back with status 500, and an
            // empty result gives 200 with no body.
            if (result.Any())
            {
                return StatusCode(500, result);
            }

            return Ok();
        }

        /// <summary>
        /// Перепривязывает связь к версии и используется в том случае, если пользователь сменил промежуточную версию
        /// и нужно перепривязать к ней связи с потомками
        /// </summary>
        /// <param name="item">Входные параметры</param>
        /// <remarks>
        /// Запрос: 
        ///     {
        ///        "LinkId": 251946500,
        ///        "VersionId": 251968004
        ///     }
        /// </remarks>
        /// <returns>Результат операции</returns>
        [TestCoverage("1.0", "2.0", "3.0", "4.0")]
        [HttpPost("move-link-to-version")]
        public ActionResult<int> MoveLinkToVersion(DTO.EditObject.MoveLinkToVersionInputDto item)
        {
            // The link is moved to the given version, and the contract's result is returned
            // unchanged with 200.
            var result = _editObjectSystem.MoveLinkToVersion(item.LinkId, item.VersionId);
            return Ok(result);
        }
        #endregion
    }
}
