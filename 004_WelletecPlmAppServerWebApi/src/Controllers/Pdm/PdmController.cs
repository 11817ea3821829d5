using System.IO;
using System.IO.Compression;
using System.ServiceModel;
using Welletec.Plm.AppServer.WebApi.AppServerDTO;
using Welletec.Plm.AppServer.WebApi.Attributes;
using Welletec.Plm.AppServer.WebApi.Controllers.Pdm.Dto;
using Welletec.Plm.AppServer.WebApi.Extensions;
using Asp.Versioning;
using Welletec.Plm.AppServer.Contracts;
using CSharpFunctionalExtensions;
using Welletec.Plm.Common.Mapping;
using Welletec.Plm.DataPacket;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Http;
using Welletec.Plm.AppServer.Common;
using System.Text;
using Microsoft.Extensions.Configuration;
using Welletec.Plm.AppServer.Contracts.Models;

namespace Welletec.Plm.AppServer.WebApi.Controllers.Pdm
{
    /// <summary>
    /// Controller at api/Pdm, version 1.0. Most actions are thin wrappers that map the contract
    /// result into DTOs; the ones marked Obsolete are hidden from API Explorer but still routable.
    /// </summary>
    [Route("api/Pdm")]
    [ApiVersion("1.0")]
    [ApiController]
    public class PdmControllerV1 : ApiController
    {
        #region Services
        private readonly IObjectInfoContract _objectInfoSystem;
        private readonly IObjectSearchContract _objectSearchSystem;
        private readonly IMetaDataContract _metaDataSystem;
        private readonly IEditObjectContract _editObjectSystem;
        private readonly IDownloadsService _downloadsService;
        private readonly IFileManager _fileManager;
        #endregion

        public PdmControllerV1(IObjectInfoContract objectInfoSystem,
            IObjectSearchContract objectSearchSystem,
            IMetaDataContract metaDataSystem,
            IEditObjectContract editObjectSystem,
            IDownloadsService downloadsService,
            IFileManager fileManager)
        {
            _objectInfoSystem = objectInfoSystem;
            _objectSearchSystem = objectSearchSystem;
            _metaDataSystem = metaDataSystem;
            _editObjectSystem = editObjectSystem;
            _downloadsService = downloadsService;
            _fileManager = fileManager;

        }

        #region Методы контроллера
        private IEnumerable<ProjectDto> GetProjects()
        {
            // The 0 argument is passed unchanged to GetProjectList2, and the same holds for the
            // trailing 0 in GetTree2.
            return Mapper<ProjectDto>(_objectInfoSystem.GetProjectList2(0).Value);
        }

        private IEnumerable<ObjectDto> GetFullTree(int idVersion, string linkTypes)
        {
            return Mapper<ObjectDto>(_objectInfoSystem.GetTree2(idVersion, linkTypes, 0).Value);
        }

        /// <summary>
        /// Возвращает данные для дерева объектов PDM.
        /// </summary>
        /// <param name="idVersion">Идентификатор обозреваемого объекта</param>
        /// <param name="hasLink">Отображение только связанных объектов?</param>
        /// <param name="linkTypes">
        /// Имена типов связей отображения (разделенные посимвольно) 
        /// или имя объекта-Контекста (строка без спец. символов) для получения FCL-контекста
        /// </param>
        /// <param name="direction">1 - прямое отображение, 2 - визуализация папки проекта</param>
        /// <returns></returns>
        [HttpGet]
        [Route("get-tree")]
        public IEnumerable<ProjectDto> GetObjectsDto(int? idVersion = null, bool hasLink = true, string? linkTypes = null, int direction = 1)
        {
            // With no idVersion, the root of the tree is the project list.
            if (idVersion == null)
            {
                return GetProjects();
            }

            // Direction 1 with hasLink false is treated as a virtual folder, which is resolved
            // from the object's own attributes and not from links.
            if (direction == 1 && !hasLink)
            {
                return LoadVirtualFolder(idVersion.Value);
            }

            // For directions 2 and 4, linkTypes is an SOH-separated list of link type names. For
            // direction 1 it is passed through to GetTree2 unchanged.
            return GetFullTreeEx(idVersion.Value, linkTypes, direction);
        }

        private IEnumerable<ProjectDto> LoadVirtualFolder(int id)
        {
            var image = GetInfoAboutVersion(id).ToList();
            // Attribute names are matched after trimming and lower-casing, so "ExpandAction " and
            // "expandaction" are treated as the same name.
            ObjectAttributeDto? expandAction = image.FirstOrDefault(a => a.name.Trim().ToLower() == "expandaction");
            ObjectAttributeDto? expandParams = image.FirstOrDefault(a => a.name.Trim().ToLower() == "expandparams");

            // Only ExpandAction equal to "2" expands the folder, and the comparison is an exact
            // string match. Both attributes must be present for the folder to expand.
            if (expandAction == null || expandParams == null || expandAction.value != "2")
            {
                return Enumerable.Empty<ProjectDto>();
            }

            // The parameter text is re-read through the plain-text path so that it is decoded as
            // code page 1251, rather than using the value from the attribute list.
            AttrPlainTextValueOutputDto? expandParam = GetAttrPlainTextValue(id, "ExpandParams", 0).FirstOrDefault();

            if (expandParam is null)
            {
                return Enumerable.Empty<ProjectDto>();
            }

            // The search runs with an empty FCL context, and the ExpandParams text is used as the
            // search scheme.
            return FindObjectsInContext("", expandParam.Text);
        }

        /// <summary>
        /// Метод для получения пути найденного объекта
        /// </summary>
        /// <param name="typeName">Имя типа объекта</param>
        /// <param name="productName">Имя объекта</param>
        /// <param name="versionNumber">Номер объекта </param>
        /// <param name="idVersion">Идентификатор версии</param>
        /// <param name="context">Контекст FCL</param>
        /// <returns> Данные о найденом объекта в виде объекта</returns>
        /// <exception cref="OperationException">Текст исключения неправильного контекста FCL</exception>
        /// <exception cref="ProductDefinitionException"> Не задано исходное определение объекта системы PDM</exception>
        /// <exception cref="DataNotFoundException">Нарушение целостности данных</exception>
        [ApiExplorerSettings(IgnoreApi = true)]
        [Obsolete("Используй FindPath")]
        [HttpGet]
        [Route("find-path")]
        public IEnumerable<FindObjectDto> FindPath(string typeName, string productName, string versionNumber, int idVersion, string context)
            => Mapper<FindObjectDto>(_objectInfoSystem.FindPath(typeName, productName, versionNumber, idVersion, context).Value);

        private IEnumerable<ObjectDto> GetFullTreeEx(int idVersion, string? linkTypes, int direction = 1)
        {
            if (direction == 1)
            {
                return GetFullTree(idVersion, linkTypes);
            }
            if (direction == 2 || direction == 4)
            {
                // The link type names come in one string separated by the SOH character \x0001, so
                // "A\x0001B" gives two names. A null linkTypes gives no names and therefore an
                // empty result.
                var linkTypesArray = linkTypes?.Split('\x0001') ?? Array.Empty<string>();
                // Direction 2 or 3... only kind 0 link types are kept for direction 2, and only
                // kind 1 link types for direction 4. ToDictionary throws if two kept link types
                // share a name.
                var linkTypeIdsByName = Mapper<LinkTypeDescriptionDto>(
                    _metaDataSystem.GetLinkList()
                        .Value)
                    .Where(src => (src.kind == 0 && direction != 4) || (src.kind == 1 && direction == 4))
                    .ToDictionary(src => src.name, src => src.id);
                IEnumerable<ObjectDto> res = Enumerable.Empty<ObjectDto>();
                foreach (var type in linkTypesArray)
                {
                    int linkTypeId;
                    // Names that are not in the filtered dictionary are skipped silently, so an
                    // unknown or wrong-kind name adds nothing to the result.
                    if (linkTypeIdsByName.ContainsKey(type))
                    {
                        linkTypeId = linkTypeIdsByName[type];
                        // Direction 2 queries the inverse side of the link, while direction 4
                        // queries the forward side.
                        var list = GetLinkedFast(idVersion, type, direction == 2)
                            .ConvertDto<LinkedFastDto, ObjectDto>((inObj, outObj) =>
                            {
                                outObj.minQuantity = inObj.minCalc;
                                outObj.maxQuantity = inObj.maxCalc;
                                outObj.hasLink = true;
                                // The linkTypeId is declared inside the loop, so each lambda
                                // captures its own id. This matters because the Concat chain below
                                // is deferred and only runs after the loop has finished.
                                outObj.idLinkType = linkTypeId;
                            });
                        // Concat builds a lazy chain. The contract calls have already run at this
                        // point, but ConvertDto and the mapping are only evaluated when the caller
                        // enumerates the result.
                        res = res.Concat(list);
                    }
                }
                return res;
            }
            // Any direction other than 1, 2 or 4 returns an empty list rather than an error.
            return Enumerable.Empty<ObjectDto>();
        }

        /// <summary>
        /// Получает объекты, связанные с данным объектом с указанным типом отношения и направлением, а также номер версии и имя объекта.
        /// </summary>
        /// <param name="idVersion">Id версии объекта.</param>
        /// <param name="linkType">Тип отношения.</param>
        /// <param name="inverse">Направление отношения.</param>
        /// <returns>Дополнительная информация об объекте, связанном по указанному отношенияю.</returns>
        [ApiExplorerSettings(IgnoreApi = true)]
        [Obsolete("Используй GetLinkedFast2")]
        [HttpGet]
        [Route("get-linked-fast")]
        public IEnumerable<LinkedFastDto> GetLinkedFast(int idVersion, string linkType, bool inverse)
        {
            return Mapper<LinkedFastDto>(_objectInfoSystem.GetLinkedFast2(idVersion, linkType, inverse).Value);
        }

        /// <summary>
        /// Возвращает информацию об атрибутах, которые могут быть назначены для типа связи (и по типам дочернего и родительского объекта) как данные для отчета PDM Builder.
        /// </summary>
        /// <returns>Информацию об атрибутах основных и вторичных отчетов, которые могут быть назначены для типа связи 
        /// (и по типам дочернего и родительского объекта) как данные для отчета PDM Builder.</returns>
        [ApiExplorerSettings(IgnoreApi = true)]
        [Obsolete("Используй GetLinkListEx")]
        [HttpGet]
        [Route("link-list")]
        public IEnumerable<LinkTypeDto> GetInfoAboutType()
        {
            return Mapper<LinkTypeDto>(_metaDataSystem.GetLinkListEx().Value);
        }

        /// <summary>
        /// Получает все доступные типы вместе с картинками для типов.
        /// </summary>
        /// <returns>Все доступные типы и их картинки.</returns>
        [ApiExplorerSettings(IgnoreApi = true)]
        [Obsolete("Используй GetTypeList")]
        [HttpGet]
        [Route("types")]
        public IEnumerable<TypeDto> GetTypeList()
        {
            // Icons are run through SetAlphaChannel before they are returned.
            return Mapper<TypeDto>(_metaDataSystem.GetTypeList().Value).SetAlphaChannel(_ => _.icon);
        }

        /// <summary>
        /// Получает все состояния вместе с картинками для них для всех типов.
        /// </summary>
        /// <returns>Информация о состояниях.</returns>
        [ApiExplorerSettings(IgnoreApi = true)]
        [Obsolete("Используй GetStateList")]
        [HttpGet]
        [Route("states")]
        public IEnumerable<StateDto> GetStateList()
        {
            return Mapper<StateDto>(_metaDataSystem.GetStateList().Value).SetAlphaChannel(_ => _.icon);
        }

        /// <summary>
        /// Получает связки типов связей и типов объекта, по которым данные о ЖЦ из Справочника задваиваться не будут.
        /// </summary>
        /// <returns>Информация об атрибуте.</returns>
        [ApiExplorerSettings(IgnoreApi = true)]
        [Obsolete("Используй GetInfoAboutVersion")]
        [HttpGet]
        [Route("version-info")]
        public IEnumerable<ObjectAttributeDto> GetInfoAboutVersion(int idVersion)
            => Mapper<ObjectAttributeDto>(_objectInfoSystem.GetInfoAboutVersion(string.Empty, string.Empty, string.Empty, idVersion, 3).Value);

        /// <summary>
        /// Получает информацию о владельцах оригинала.
        /// </summary>
        /// <param name="idsVersion">Коллекция версий, где нужно искать владельца.</param>
        /// <returns>Информация о владельцах оригинала.</returns>
        [HttpPost]
        [Route("get-info-about-owner")]
        public IEnumerable<InfoAboutOwnerDto> GetInfoAboutOwner([FromBody]GetInfoAboutOwnerDto inDto)
            => inDto.IdsVersion.SelectMany(GetInfoAboutOwner);

        /// <summary>
        /// Mode 13 returns owner rows that do not carry the version id, so the requested idVersion
        /// is stamped onto each row.
        /// </summary>
        private IEnumerable<InfoAboutOwnerDto> GetInfoAboutOwner(int idVersion)
            => Mapper<InfoAboutOwnerDto>(_objectInfoSystem.GetInfoAboutVersion(
                string.Empty, string.Empty, string.Empty, idVersion, 
                13).Value
                ).Apply(a =>
                {
                    a.idVersion = idVersion;
                });

        /// <summary>
        /// Получает объекты-владельцы по идентификаторам.
        /// </summary>
        /// <param name="idsVersion">Идентификаторы версий в виде строки, разделенной сивмоволом SOH "\x0001".</param>
        /// <returns>Объекты-владельцы.</returns>
        [ApiExplorerSettings(IgnoreApi = true)]
        [Obsolete("Используй GetPropObjects2")]
        [HttpGet]
        [Route("prop-objects")]
        public IEnumerable<ProjectDto> GetPropObjects(string idsObject)
        {
            return Mapper<ProjectDto>(_objectInfoSystem.GetPropObjects2(idsObject, 0).Value);
        }

        /// <summary>
        /// Возвращает информацию об атрибутах, которые могут быть назначены для типа связи (и по типам дочернего и родительского объекта) как данные для отчета PDM Builder.
        /// </summary>        
        /// <param name="typeName">Имя типа связи.</param>
        /// <returns>Информацию об атрибутах основных и вторичных отчетов, которые могут быть назначены для типа связи 
        /// (и по типам дочернего и родительского объекта) как данные для отчета PDM Builder.</returns>
        [ApiExplorerSettings(IgnoreApi = true)]
        [Obsolete("Используй GetInfoAboutType")]
        [HttpGet]
        [Route("get-info-about-link-type")]
        public IEnumerable<AboutLinkTypeDto> GetInfoAboutLinkType(string typeName)
        {
            return Mapper<AboutLinkTypeDto>(_metaDataSystem.GetInfoAboutType(typeName, 11).Value).SetAlphaChannel(_ => _.icon);
        }

        /// <summary>
        /// Возвращает информацию об атрибутах для указанного типа объекта и всех его предков как данные для отчета PDM Builder.
        /// </summary>        
        /// <param name="typeName">Имя типа объекта.</param>
        /// <returns>Информацию об атрибутах основных и вторичных отчетов для указанного типа объекта и всех его предков.</returns>
        [ApiExplorerSettings(IgnoreApi = true)]
        [Obsolete("Используй GetInfoAboutType")]
        [HttpGet]
        [Route("get-info-about-type")]
        public IEnumerable<TypeAttributeDto> GetInfoAboutType(string typeName)
        {
            return Mapper<TypeAttributeDto>(_metaDataSystem.GetInfoAboutType(typeName, 12).Value);
        }

        /// <summary>
        /// Возвращает информацию об атрибутах для указанного типа объекта, всех его предков и всех его потомков с типом отношения, как данные для отчета PDM Builder.
        /// </summary>
        /// <returns>Информацию об атрибутах основных и вторичных отчетов для указанного типа объекта, всех его предков и всех его потомков с типом отношения.</returns>
        [ApiExplorerSettings(IgnoreApi = true)]
        [Obsolete("Используй GetInfoAboutType")]
        [HttpGet]
        [Route("get-info-state-type")]
        public IEnumerable<StateTypeDto> GetInfoStateType(string typeName, int queryMode = 2)
        {
            return Mapper<StateTypeDto>(_metaDataSystem.GetInfoAboutType(typeName, queryMode).Value);
        }

        /// <summary>
        /// Возвращает информацию об атрибутах, которые могут быть назначены для типа связи (и по типам дочернего и родительского объекта) 
        /// как данные для отчета PDM Builder.
        /// </summary>
        /// <returns>Информация об атрибутах основных и вторичных отчетов, которые могут быть назначены для типа связи
        /// по типам дочернего и родительского объекта, как данные для отчета PDM Builder.</returns>
        [ApiExplorerSettings(IgnoreApi = true)]
        [Obsolete("Используй GetLinkAttrForTypes2")]
        [HttpGet]
        [Route("attributes-for-link")]
        public IEnumerable<TypeAttributeDto> GetLinkAttributeListForType(string parentType, string childType, string linkType)
        {
            return Mapper<TypeAttributeDto>(_metaDataSystem.GetLinkAttrForTypes2(parentType, childType, linkType, 0).Value);
        }

        /// <summary>
        /// Возвращает информацию об атрибутах связи PDM-объекта.
        /// </summary>
        /// <returns>Атрибуты связи.</returns>
        [ApiExplorerSettings(IgnoreApi = true)]
        [Obsolete("Используй GetLinkAttributes2")]
        [HttpGet]
        [Route("get-link-attributes")]
        public IEnumerable<ObjectAttributeDto> GetLinkAttributes(int idLink, int mode)
        {
            return Mapper<ObjectAttributeDto>(_objectInfoSystem.GetLinkAttributes2(idLink, mode).Value);
        }

        /// <summary>
        /// Возвращает атрибуты объекта.
        /// </summary>
        /// <returns>Атрибуты объекта.</returns>
        /// <remarks>
        /// Ресурс не используется в клиентах и является устаревшим - вместо него следует воспользоваться корректно работающим ресурсом GetInfoAboutVersion.
        /// </remarks>
        [ApiExplorerSettings(IgnoreApi = true)]
        [Obsolete("Используй GetAttributeList2")]
        [HttpGet]
        [Route("attribute-list")]
        public IEnumerable<TypeAttributeDto> GetAttributeList(string typeName)
        {
            // NB: параметр игнорируется
            return Mapper<TypeAttributeDto>(_metaDataSystem.GetAttributeList2(0).Value);
        }

        /// <summary>
        /// Получает признак "документа" у выбранного объекта.
        /// </summary>
        /// <param name="idVersion">Id версии объекта, для которого нужно получить список файлов.</param>
        /// <returns>Признак "документ".</returns>
        /// <exception cref="ArgumentException">Некорректное значение idVersion.</exception>
        /// <exception cref="DataNotFoundException">Объект по idVersion не найден.</exception>
        [ApiExplorerSettings(IgnoreApi = true)]
        [Obsolete("Используй GetInfoAboutVersion")]
        [HttpGet]
        [Route("is-document")]
        public IEnumerable<DocumentDto> IsDocument(int idVersion)
            => Mapper<DocumentDto>(_objectInfoSystem.GetInfoAboutVersion(string.Empty, string.Empty, string.Empty, idVersion, 15).Value);

        /// <summary>
        /// Получает файлы выбранного объекта.
        /// </summary>
        /// <param name="idVersion">Id версии объекта, для которого нужно получить список файлов.</param>
        /// <returns>Файл объекта, прикрепленного к "оригинальной версии".</returns>
        [ApiExplorerSettings(IgnoreApi = true)]
        [Obsolete("Используй GetInfoAboutVersion")]
        [HttpGet]
        [Route("files")]
        public IEnumerable<FileDto> GetFiles(int idVersion)
            => _objectInfoSystem.GetInfoAboutVersion7AsDataTable(string.Empty, string.Empty, string.Empty, idVersion, out _).ReadToEnumerable<FileDto>();

        /// <summary>
        /// Скачивает файл.
        /// </summary>
        /// <param name="typeName">Имя типа объекта.</param>
        /// <param name="productName">Имя объекта.</param>
        /// <param name="versionNumber">Ревизия объекта.</param>
        /// <param name="fileName">Имя файла</param>
        /// <param name="filePath">Путь к файлу.</param>
        /// <returns>Файл, прикрепленный к "оригинальной версии" объекта.</returns>
        [HttpGet]
        [DisableRequestSizeLimit]
        [Route("download-files")]
        public IActionResult DownloadFile(string typeName, string productName, string versionNumber, string fileName, string filePath)
        {
            // A null versionNumber is sent as an empty string. A result of 0 means no such version
            // exists.
            var idVersion = _objectInfoSystem.GetVersionId(typeName, productName, versionNumber ?? string.Empty);

            if (idVersion == 0)
            {
                return NotFound();
            }

            // Сначала определим файл в нашем представлении
            var sourceFile = new FilePath(filePath, fileName);
            // Теперь подготовим его к экспорту
            if (!_fileManager.PrepareForExtraction(idVersion, sourceFile, null, ExtractFileToWorkOptions.Default, out var file))
            {
                return StatusCode(500);
            }
            // A download session is opened before the stream is taken. If getting the stream
            // fails, the session is suspended and the exception is rethrown.
            var sessionId = _downloadsService.CreateSession(file);
            _downloadsService.Activate(sessionId);
            try
            {
                // Получаем поток файла
                Stream resStream = _fileManager.Get(file);

                // FileStreamResult disposes the stream after the response has been written, so the
                // stream is not disposed here.
                return File(resStream, "application/octet-stream", file.Path.Filename);

            }
            catch
            {
                _downloadsService.Suspend(sessionId);
                throw;
            }
        }

        /// <summary>
        /// Builds the whole zip in memory, which means memory use grows with the total size of all
        /// the requested files.
        /// </summary>
        [HttpPost]
        [DisableRequestSizeLimit]
        [Route("download-all-files")]
        public async Task<IActionResult> DownloadAllFiles(DownloadAllFilesInputDto[] inDto)
        {
            using var outStream = new MemoryStream();
            // leaveOpen is true so that outStream is still readable after the archive is disposed.
            // Disposing the archive writes the central directory, which is why ToArray is called
            // only after this block.
            using (ZipArchive zip = new(outStream, ZipArchiveMode.Create, true))
            {
                foreach (var entry in inDto)
                {
                    var idVersion = _objectInfoSystem.GetVersionId(entry.TypeName, entry.ProductName, entry.VersionNumber ?? string.Empty);

                    // A single unknown entry fails the whole request with 404, and any entries
                    // already zipped are discarded.
                    if (idVersion == 0)
                    {
                        return NotFound();
                    }

                    var sourceFile = new FilePath(entry.FilePath, entry.FileName);

                    if (!_fileManager.PrepareForExtraction(idVersion, sourceFile, null, ExtractFileToWorkOptions.Default, out var file))
                    {
                        return StatusCode(500);
                    }

                    // A session is created for each file here, but unlike DownloadFile it is not
                    // activated or suspended.
                    _downloadsService.CreateSession(file);

                    // The using declarations are scoped to the loop body, so each source stream
                    // and entry stream is disposed before the next entry is created. This matters
                    // because ZipArchive in Create mode allows only one open entry at a time.
                    await using var content = _fileManager.Get(file);

                    // The entry name is the file path's string form. If two inputs give the same
                    // path, the archive ends up with duplicate entry names.
                    var zipEntry = zip.CreateEntry(file.Path.ToString());
                    using var entryStream = zipEntry.Open();
                    await content.CopyToAsync(entryStream);
                }
            }

            return File(outStream.ToArray(), "application/zip", "files.zip");

        }

        /// <summary>
        /// Получает подробную информацию о версии с указанным идентификатором.
        /// </summary>
        /// <param name="idVersion">Id версии.</param>
        /// <param name="mode">Режим выполнения.</param>
        /// <returns>Дополнительная информация о версии.</returns>
        [ApiExplorerSettings(IgnoreApi = true)]
        [Obsolete("Используй GetInfoAboutVersion")]
        [HttpGet]
        [Route("info-about-version")]
        public IActionResult GetInfoAboutVersion(int idVersion, int mode)
        {
            // Only modes 3 and 15 are supported, and each maps to a different DTO shape. Any other
            // mode gets 400.
            if (mode == 3)
            {
                return Ok(Mapper<ObjectAttributeDto>(_objectInfoSystem.GetInfoAboutVersion(string.Empty, string.Empty, string.Empty, idVersion, mode).Value));
            }

            if (mode == 15)
            {
                // Mode 15 returns a single object, or null if the version yields no rows.
                return Ok(Mapper<VersionInMode15Dto>(_objectInfoSystem.GetInfoAboutVersion(string.Empty, string.Empty, string.Empty, idVersion, mode).Value).FirstOrDefault());
            }

            return BadRequest();
        }

        /// <summary>
        /// Получает подробную информацию о версии с указанным идентификатором.
        /// </summary>
        /// <param name="idVersion">Id версии.</param>
        /// <returns>Дополнительная информация о версии.</returns>
        [ApiExplorerSettings(IgnoreApi = true)]
        [Obsolete("Используй GetInfoAboutVersionMode3")]
        [HttpGet]
        [Route("info-about-version-mode-3")]
        public IActionResult GetInfoAboutVersionMode3(int idVersion)
        {
            return Ok(Mapper<ObjectAttributeDto>(_objectInfoSystem.GetInfoAboutVersion(string.Empty, string.Empty, string.Empty, idVersion, 3).Value));
        }

        /// <summary>
        /// Получает подробную информацию о версии с указанным идентификатором.
        /// </summary>
        /// <param name="idVersion">Id версии.</param>
        /// <returns>Дополнительная информация о версии.</returns>
        [ApiExplorerSettings(IgnoreApi = true)]
        [Obsolete("Используй GetInfoAboutVersionMode15")]
        [HttpGet]
        [Route("info-about-version-mode-15")]
        public IActionResult GetInfoAboutVersionMode15(int idVersion)
        {
            return Ok(Mapper<VersionInMode15Dto>(_objectInfoSystem.GetInfoAboutVersion(string.Empty, string.Empty, string.Empty, idVersion, 15).Value).FirstOrDefault());
        }

        /// <summary>
        /// Получает списком значения атрибутов объекта или связи.
        /// </summary>
        /// <param name="inDto"></param>
        /// <returns>Значения атрибутов объекта или связи (кроме многострочных атрибутов).</returns>
        [HttpPost]
        [Route("get-attributes-values")]
        public IEnumerable<ObjectAttributeLightDto> GetAttributesValues([FromBody] GetAttributesValuesInputDto inDto)
        {
            // Mode 1 reads object attributes by ids. Mode 2 first loads the link ids into the
            // contract with LoadIds and then reads them, so the two calls must stay in this order.
            if (inDto.Mode == 1)
            {
                return Mapper<ObjectAttributeLightDto>(_objectInfoSystem.GetAttributesValues2(inDto.stIds, inDto.stAttrIds).Value)
                    .HtmlEncode(m => m.value);
            }
            else if (inDto.Mode == 2)
            {
                _objectInfoSystem.LoadIds(inDto.stIds, 2);
                return Mapper<LinkAttributeLightDto>(_objectInfoSystem.GetAttributesValues(inDto.stAttrIds, 2, 0).Value)
                    .HtmlEncode(m => m.value);
            }
            else
            {
                // Any Mode other than 1 or 2 throws NotSupportedException.
                throw new NotSupportedException("Данный режим не поддерживается.");
            }
        }

        /// <summary>
        /// Проверка уникальности имени объекта.
        /// </summary>
        /// <param name="typeName">Тип объекта.</param>
        /// <param name="ojectProduct">Имя продукта.</param>
        /// <returns>Информация о существовании объекта с таким обозначением и наименованием.</returns>
        [ApiExplorerSettings(IgnoreApi = true)]
        [Obsolete("Используй CheckUniqueName")]
        [HttpGet]
        [Route("check-unique-name")]
        public IEnumerable<ObsoleteCheckUniqueNameOutputDto> CheckUniqueName(string typeName, string ojectProduct)
        {
            return Mapper<ObsoleteCheckUniqueNameOutputDto>(_objectInfoSystem.CheckUniqueName(typeName, ojectProduct).Value);
        }

        /// <summary>
        ///  Создание объекта.
        /// </summary>
        /// <param name="objectParams">Параметры объекта.</param>
        /// <returns>Идентификатор объекта, который был создан.</returns>
        [ApiExplorerSettings(IgnoreApi = true)]
        [Obsolete("Используй NewObject")]
        [HttpPost]
        [Route("new-object")]
        public int NewObject([FromBody] ObsoleteNewObjectInputDto objectParams)
        {
            // IsProject is sent to the contract as 1 or 0, and the returned id is cast to int.
            return (int)_editObjectSystem.NewObject(objectParams.TypeName, objectParams.StateName, objectParams.ProductName, objectParams.IsProject ? 1 : 0);
        }

        /// <summary>
        /// Возвращает значение текстового атрибута.
        /// </summary>
        /// <param name="idVersion">Идентификатор версии объекта.</param>
        /// <param name="attrName">Наименование атрибута.</param>
        /// <param name="idLink">Идентификатор связи.</param>
        /// <returns>Значение атрибута.</returns>
        [ApiExplorerSettings(IgnoreApi = true)]
        [Obsolete("Используй GetAttrPlainTextValue")]
        [HttpGet]
        [Route("get-attr-plain-text-value")]
        public AttrPlainTextValueOutputDto[] GetAttrPlainTextValue(int idVersion, string attrName, int idLink)
        {
            using var reader = new DataPacketReader(_objectInfoSystem.GetAttrPlainTextValue(idVersion, attrName, idLink).Value);
            var res = reader
                .MapToEnumerable<AttrPlainTextValueOutputDto>()
                .ToArray();

            foreach (var item in res)
            {
                // The stored bytes are decoded as Windows-1251. On .NET 6 this needs
                // CodePagesEncodingProvider to be registered; otherwise GetEncoding(1251) throws.
                item.Text = Encoding.GetEncoding(1251).GetString(item.bytes);
            }

            return res;
        }

        /// <summary>
        /// Получение картинки атрибута.
        /// </summary>
        /// <param name="idVersion">Идентификатор объекта</param>
        /// <param name="attrName">Имя атрибута</param>
        /// <param name="idLink">Идентификатор связи</param>
        /// <returns>Значение атрибута в формате изображения</returns>
        [ApiExplorerSettings(IgnoreApi = true)]
        [Obsolete("Используй GetAttrImageValueById")]
        [HttpGet]
        [Route("get-attr-image-value-by-id")]
        public IEnumerable<AttrImageValueDto> GetAttrImageValueById(int idVersion, string attrName, int idLink)
        {
            return Mapper<AttrImageValueDto>(_objectInfoSystem.GetAttrImageValueById(idVersion, attrName, idLink).Value);
        }

        /// <summary>
        /// Получает указанную фильтром информацию о существующих объектах схемы PDM в рамках указанного FCL-контекста.
        /// </summary>
        /// <param name="context">FCL-Контекст.</param>
        /// <param name="schemeSearch">XML схема, описывающая тип объекта и условия поиска.</param>
        /// <returns>Информация о существующих объектах таблицы PDM.</returns>
        [ApiExplorerSettings(IgnoreApi = true)]
        [Obsolete("Используй FindObjectsInContext2")]
        [HttpGet]
        [Route("find-objects-in-context")]
        public IEnumerable<ProjectDto> FindObjectsInContext(string context, string schemeSearch)
        {
            return Mapper<ProjectDto>(_objectSearchSystem.FindObjectsInContext2(context, schemeSearch, 0).Value);
        }

        /// <summary>
        /// Получает список "подходящих" версий PDM-объектов с учетом "газированности" версий согласно параметрам
        /// для поиска объекта. Возвращает VersionsList.
        /// </summary>
        /// <param name="idType">Идентификатор типа объекта.</param>
        /// <param name="product">Имя продукта объекта.</param>
        /// <returns>Версии объекта.</returns>
        [ApiExplorerSettings(IgnoreApi = true)]
        [Obsolete("Используй GetVersionList2")]
        [HttpGet]
        [Route("version-list")]
        public IEnumerable<VersionDto> GetVersionList(int idType, string product)
        {
            return Mapper<VersionDto>(_objectInfoSystem.GetVersionList2(idType, product).Value);
        }

        /// <summary>
        /// Изменяет значение атрибута по ид.
        /// </summary>
        /// <param name="idVersion">Идентификатор.</param>
        /// <param name="attrName">Имя атрибута.</param>
        /// <param name="attrValue">Новое значение атрибута.</param>
        /// <param name="idUnit"></param>
        /// <param name="isDel">Флаг что атрибут был удален.</param>
        [ApiExplorerSettings(IgnoreApi = true)]
        [Obsolete("Используй UpAttrValueById")]
        [HttpPost]
        [Route("update-attr-value-by-id")]
        public IActionResult UpAttrValueById(
            [FromForm] int idVersion,
            [FromForm] string attrName,
            [FromForm] string attrValue,
            [FromForm] string idUnit = "",
            [FromForm] bool isDel = false)
        {
            // attrValue может быть nullable
            if (string.IsNullOrEmpty(attrName))
            {
                return BadRequest(false);
            }
            _editObjectSystem.UpAttrValueById(idVersion, attrName, attrValue, idUnit, isDel);
            return Ok(true);
        }

        /// <summary>
        /// Обновляет значение атрибута связи.
        /// </summary>
        /// <param name="idLink">Ид связи.</param>
        /// <param name="attrName">Имя атрибута.</param>
        /// <param name="attrValue">Значение атрибута.</param>
        /// <param name="idUnit"></param>
        /// <param name="isDel">Флаг является ли атрибут "удаленным".</param>
        [ApiExplorerSettings(IgnoreApi = true)]
        [Obsolete("Используй UpLinkAttrValue")]
        [HttpPost]
        [Route("update-link-attr-value")]
        public IActionResult UpLinkAttrValue(
            [FromForm] int idLink,
            [FromForm] string attrName,
            [FromForm] string attrValue,
            [FromForm] bool isDel = false,
            [FromForm] string idUnit = ""
            )
        {
            // The six leading empty strings and the trailing empty string are left blank because
            // the link is addressed only by idLink.
            _editObjectSystem.UpLinkAttrValue("", "", "", "", "", "", idLink, attrName,
                attrValue, idUnit, isDel, "");
            return Ok(true);
        }

        /// <summary>
        /// Обновление значения плоскотекстового атрибута (изображение).
        /// </summary>
        /// <param name="idVersion">Идентификатор объекта, для которого обновляется атрибут.</param>
        /// <param name="attrName">Имя атрибута.</param>
        /// <param name="file">Значение атрибута.</param>
        /// <param name="isDel">Флаг является ли атрибут "удаленным".</param>
        /// <returns>Всегда <see langword="true"/>.</returns>
        [HttpPost]
        [Route("upload-attr-value-from-file")]
        public async Task<IActionResult> UploadFileAttrValueById(
            [FromForm] int idVersion,
            [FromForm] string attrName,
            IFormFile file,
            [FromForm] bool isDel = false)
        {
            if (file == null || string.IsNullOrEmpty(attrName))
            {
                return BadRequest(false);
            }

            // 104857600 bytes is 100 × 1024 × 1024, which is 100 MiB. A larger file throws instead
            // of returning 400.
            if (file.Length > 104857600)
            {
                throw new FileLoadException($"Размер загружаемого файла не может превышать 100мб");
            }

            using MemoryStream stream = new();
            // The whole file is buffered in memory, up to 100 MiB, because the contract takes the
            // value as a byte array.
            await file.CopyToAsync(stream);

            var attrValue = stream.ToArray();

            // The idUnit is always empty for file values.
            _editObjectSystem.UpAttrValueById(idVersion, attrName, attrValue, "", isDel);

            return Ok(true);
        }

        /// <summary>
        /// Обновление значения атрибута связи множественного типа (например изображение).
        /// </summary>
        /// <param name="idLink">Идентификатор связи.</param>
        /// <param name="attrName">Имя атрибута.</param>
        /// <param name="file">Значение атрибута.</param>
        /// <param name="isDel">Флаг является ли атрибут "удаленным".</param>
        /// <returns>Всегда <see langword="true"/>.</returns>
        [HttpPost]
        [Route("upload-link-attr-value-from-file")]
        public async Task<IActionResult> UploadFileAttrValue(
            [FromForm] int idLink,
            [FromForm] string attrName,
            IFormFile file,
            [FromForm] bool isDel = false)
        {
            // Unlike the object version, this action does not reject an empty attrName.
            if (file == null)
            {
                return BadRequest(false);
            }

            // This is the same 100 MiB limit as UploadFileAttrValueById, and it also throws.
            if (file.Length > 104857600)
            {
                throw new FileLoadException($"Размер загружаемого файла не может превышать 100мб");
            }

            using MemoryStream stream = new();
            await file.CopyToAsync(stream);

            var attrValue = stream.ToArray();

            _editObjectSystem.UpLinkAttrValue("", "", "", "", "", "", idLink, attrName, attrValue, "", isDel, "");

            return Ok(true);
        }
        #endregion
    }
}
