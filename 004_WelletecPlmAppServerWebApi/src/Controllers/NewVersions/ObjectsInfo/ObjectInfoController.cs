using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo;
using Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo.GetInfoAboutLinkOutputDtos;
using Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo.GetInfoAboutVersionOutputDtos;
using Welletec.Plm.AppServer.WebApi.Extensions;
using Microsoft.AspNetCore.Mvc;
using CSharpFunctionalExtensions;
using Asp.Versioning;
using Welletec.Plm.AppServer.WebApi.Enums;
using Welletec.Plm.AppServer.WebApi.Attributes;

namespace Welletec.Plm.AppServer.WebApi.Controllers.NewVersions.ObjectsInfo;
/// <summary>
/// The class inherits the base controller's actions and serves both 2.0 and 3.0 on this route.
/// Actions marked MapToApiVersion("3.0") exist only under v3, while unmarked actions answer on both
/// versions.
/// </summary>
[Route("api/v{version:apiVersion}/[controller]")]
[ApiVersion("2.0")]
[ApiVersion("3.0")]
public sealed class ObjectInfoController : Controllers.ServiceContracts.ObjectInfoController
{
    /// <summary>
    /// Built here from the same contract instance as the base class rather than injected, so it
    /// shares the lifetime of this controller.
    /// </summary>
    private readonly TextAttributeInfoFacade _textAttributeInfoFacade;

    public ObjectInfoController(IObjectInfoContract objectInfoSystem, IObjectSearchContract objectSearchSystem) : base(objectInfoSystem, objectSearchSystem)
    {
        // The facade gets the same objectInfoSystem the base class stores, so both paths talk to
        // one contract instance.
        _textAttributeInfoFacade = new TextAttributeInfoFacade(objectInfoSystem);
    }

    /// <summary>
    /// No MapToApiVersion is given, so this action is reachable under v2 and v3 alike.
    /// </summary>
    [HttpPost]
    [Route("check-unique-names")]
    [ProducesResponseType(typeof(IEnumerable<Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo.ObjectUniqueNamesGroupDto>), StatusCodes.Status200OK)]
    public IEnumerable<Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo.ObjectUniqueNamesGroupDto> CheckUniqueNames(CheckUniqueNamesInputDto objectParams)
    {
        // One group is built per input item, and each runs its own CheckUniqueName query.
        // Duplicate type and name pairs are queried and returned again, and ToList forces every
        // query to run before the response is written.
        return objectParams.ObjectsData.Select(od => new ObjectUniqueNamesGroupDto
        {
            TypeName = od.TypeName,
            ProductName = od.ProductName,
            ObjectVersions = _objectInfoSystem.CheckUniqueName(od.TypeName, od.ProductName).ReadToEnumerable<CheckUniqueNameOutputDto>().ToList()
        }).ToList();
    }

    /// <summary>
    /// Available under v2 and v3. The ids are read from repeated query keys.
    /// </summary>
    [HttpGet]
    [Route("get-spec-info-for-versions")]
    public ActionResult<IEnumerable<GetSpecInfoForVersionsOutputDto>> GetSpecInfoForVersions(string consumer, [FromQuery] int[] ids)
    {
        var result = _objectInfoSystem.GetSpecInfoForVersions(consumer, ids).ReadToEnumerable<GetSpecInfoForVersionsOutputDto>().Select(dto =>
        {
            // SpecInfo is filled only when raw bytes came back. A version with no spec data keeps
            // whatever SpecInfo the reader set, and the bytes are decoded as UTF-8.
            if (dto.SpecInfoBytes != null)
            {
                dto.SpecInfo = System.Text.Encoding.UTF8.GetString(dto.SpecInfoBytes);
            }
            return dto;
        }).ToList();

        return Ok(result);
    }

    [HttpGet]
    [Route("get-spec-info-for-links")]
    public ActionResult<IEnumerable<GetSpecInfoForLinksOutputDto>> GetSpecInfoForLinks(string consumer, [FromQuery] int[] ids)
    {
        var result = _objectInfoSystem.GetSpecInfoForLinks(consumer, ids).ReadToEnumerable<GetSpecInfoForLinksOutputDto>().Select(dto =>
        {
            // Same decoding as for versions: raw spec bytes are turned into UTF-8 text only when
            // they are present.
            if (dto.SpecInfoBytes != null)
            {
                dto.SpecInfo = System.Text.Encoding.UTF8.GetString(dto.SpecInfoBytes);
            }
            return dto;
        }).ToList();

        return Ok(result);
    }

    [HttpGet]
    [Route("get-spec-info-for-main-by-ids")]
    public ActionResult<IEnumerable<GetSpecInfoForMainByIdsOutputDto>> GetSpecInfoForMainByIds(string consumer, [FromQuery] int[] ids)
    {
        var result = _objectInfoSystem.GetSpecInfoForMainByIds(consumer, ids).ReadToEnumerable<GetSpecInfoForMainByIdsOutputDto>().Select(dto =>
        {
            // Same UTF-8 decoding for the main objects. Rows without bytes pass through unchanged.
            if (dto.SpecInfoBytes != null)
            {
                dto.SpecInfo = System.Text.Encoding.UTF8.GetString(dto.SpecInfoBytes);
            }
            return dto;
        }).ToList();

        return Ok(result);
    }

    [HttpPost]
    [Route("get-spec-info-for-main-by-type-id-and-key-attr")]
    public ActionResult<IEnumerable<GetSpecInfoForMainByTypeIdAndKeyAttrOutputDto>> GetSpecInfoForMainByTypeIdAndKeyAttr([FromBody] GetSpecInfoForMainByTypeIdAndKeyAttrInputDto objectParams)
    {
        // Each pair is packed as an untyped object array in the order type id, then key attribute.
        // The contract method depends on that position, so swapping the two fields breaks the
        // lookup without any compile error.
        var pairs = objectParams.Mains.Select(i => new object[] { i.IdType, i.KeyAttribute }).ToArray();
        var result = _objectInfoSystem.GetSpecInfoForMainByTypeIdAndKeyAttr(objectParams.Consumer, pairs).ReadToEnumerable<GetSpecInfoForMainByTypeIdAndKeyAttrOutputDto>().Select(dto =>
        {
            // Same UTF-8 decoding of spec bytes as in the other spec-info endpoints.
            if (dto.SpecInfoBytes != null)
            {
                dto.SpecInfo = System.Text.Encoding.UTF8.GetString(dto.SpecInfoBytes);
            }
            return dto;
        }).ToList();

        return Ok(result);
    }

    #region v3.0
    /// <summary>
    /// Информация о связи
    /// </summary>
    /// <remarks>
    /// Связь между объектами с заданным идентификатором 
    /// </remarks>
    /// <param name="idLink">Идентификатор связи объектов</param>
    /// <param name="mode">Режим вывода связи</param>
    /// <returns></returns>
    [HttpGet]
    [Route("get-info-about-link")]
    [MapToApiVersion("3.0")]
    public IActionResult V3_GetInfoAboutLink(int idLink, GetInfoAboutLinkOutputModes mode)
    {
        // The numeric literal passed by each mode method to GetInfoAboutLink is the backend mode.
        // Adding an enum member without a case here makes the request fall through to a 400 that
        // names the numeric value.
        return mode switch
        {
            GetInfoAboutLinkOutputModes.Common_info_about_link_between_objects => V3_GetInfoAboutLinkMode1(idLink),
            GetInfoAboutLinkOutputModes.Objects_associated_link => V3_GetInfoAboutLinkMode2(idLink),
            _ => BadRequest($"Режим вывода с номером \"{(int)mode}\" не существует")
        };
    }

    /// <summary>
    /// Получить общие сведения о связи между объектами
    /// </summary>
    /// <param name="idLink">Идентификатор связи</param>
    /// <returns></returns>
    [HttpGet]
    [Route("get-info-about-link-mode-1")]
    [MapToApiVersion("3.0")]
    [ProducesResponseType(typeof(IEnumerable<V3_GetInfoAboutLinkMode1OutputDto>), StatusCodes.Status200OK)]
    public IActionResult V3_GetInfoAboutLinkMode1(int idLink)
    {
        // The literal 1 is the backend mode and must stay in step with the enum case that routes
        // here.
        var value = _objectInfoSystem.GetInfoAboutLink(idLink, 1).ReadToEnumerable<V3_GetInfoAboutLinkMode1OutputDto>();
        return Ok(value);
    }
    /// <summary>
    /// Получить объекты, связанные связью 
    /// </summary>
    /// <param name="idLink">Идентификатор связи</param>
    /// <returns></returns>
    [HttpGet]
    [Route("get-info-about-link-mode-2")]
    [MapToApiVersion("3.0")]
    [ProducesResponseType(typeof(IEnumerable<V3_GetInfoAboutLinkMode2OutputDto>), StatusCodes.Status200OK)]
    public IActionResult V3_GetInfoAboutLinkMode2(int idLink)
    {
        // The literal 2 is the backend mode for linked objects and must match the dispatch in
        // V3_GetInfoAboutLink.
        var value = _objectInfoSystem.GetInfoAboutLink(idLink, 2).ReadToEnumerable<V3_GetInfoAboutLinkMode2OutputDto>();
        return Ok(value);
    }

    /// <summary>
    /// Информация об объекте
    /// </summary>
    /// <remarks>
    /// Объект задаётся по типу, обозначению, версии и идентификатору (по любой комбинации параметров). Обязательный параметр:  В режиме Object_full_info - идентификатор версии объекта, остальные необязательны. 
    /// В остальных режимах должны быть указаны идентификатор версии объекта или тип объекта, обозначение объекта, номер версии объекта. 
    /// При указании типа объекта и обозначения объекта выдается информация о последней версии объекта. 
    /// </remarks>
    /// <param name="typeName">Тип объекта</param>
    /// <param name="productName">Обозначение объекта</param>
    /// <param name="versionNumber">Номер версии объекта</param>
    /// <param name="idVersion">Идентификатор версии объекта</param>
    /// <param name="mode">Режим вывода данных</param>
    /// <returns></returns>
    [HttpGet]
    [Route("get-info-about-version")]
    [MapToApiVersion("3.0")]
    public IActionResult V3_GetInfoAboutVersion(string typeName, string productName, string versionNumber, int idVersion, GetInfoAboutVersionOutputModes mode)
    {
        // Each enum member routes to a method that passes its own fixed mode number to the
        // backend. Modes without a case, for example numbers that have no dedicated method, are
        // refused with 400 and never reach the backend.
        return mode switch
        {
            GetInfoAboutVersionOutputModes.Object_attributes_exclude_system_attributes => V3_GetInfoAboutVersionMode2(typeName, productName, versionNumber, idVersion),
            GetInfoAboutVersionOutputModes.All_object_attributes => V3_GetInfoAboutVersionMode3(typeName, productName, versionNumber, idVersion),
            GetInfoAboutVersionOutputModes.Document_files => V3_GetInfoAboutVersionMode7(typeName, productName, versionNumber, idVersion),
            GetInfoAboutVersionOutputModes.States_for_transition => V3_GetInfoAboutVersionMode9(typeName, productName, versionNumber, idVersion),
            GetInfoAboutVersionOutputModes.Objects_for_build_object_path => V3_GetInfoAboutVersionMode10(typeName, productName, versionNumber, idVersion),
            GetInfoAboutVersionOutputModes.User_whose_work_project_has_locked_object => V3_GetInfoAboutVersionMode12(typeName, productName, versionNumber, idVersion),
            GetInfoAboutVersionOutputModes.User_which_owned_and_changed_object => V3_GetInfoAboutVersionMode13(typeName, productName, versionNumber, idVersion),
            GetInfoAboutVersionOutputModes.Object_full_info => V3_GetInfoAboutVersionMode15(typeName, productName, versionNumber, idVersion),
            GetInfoAboutVersionOutputModes.Object_BO_data => V3_GetInfoAboutVersionMode16(typeName, productName, versionNumber, idVersion),
            GetInfoAboutVersionOutputModes.Object_sign_roles => V3_GetInfoAboutVersionMode19(typeName, productName, versionNumber, idVersion),
            GetInfoAboutVersionOutputModes.Object_change_variants => V3_GetInfoAboutVersionMode20(typeName, productName, versionNumber, idVersion),
            GetInfoAboutVersionOutputModes.Users_and_posts_and_units_which_have_direct_rights_from_object => V3_GetInfoAboutVersionMode22(typeName, productName, versionNumber, idVersion),
            GetInfoAboutVersionOutputModes.Users_and_posts_and_units_which_have_role_rights_from_object_type_and_state => V3_GetInfoAboutVersionMode23(typeName, productName, versionNumber, idVersion),

            _ => BadRequest($"Режим вывода с номером \"{(int)mode}\" не существует")
        };
    }

    /// <summary>
    /// Получить информацию об атрибутах объекта
    /// </summary>
    /// <returns></returns>
    [HttpGet]
    [Route("get-info-about-version-mode-2")]
    [MapToApiVersion("3.0")]
    [ProducesResponseType(typeof(IEnumerable<V3_GetInfoAboutVersionMode2OutputDto>), StatusCodes.Status200OK)]
    public IActionResult V3_GetInfoAboutVersionMode2(string typeName, string productName, string versionNumber, int idVersion)
    {
        // From here down, each mode method differs only in the mode literal and its DTO type. Both
        // must change together, or rows are read into the wrong shape.
        var value = _objectInfoSystem.GetInfoAboutVersion(typeName, productName, versionNumber, idVersion, 2).ReadToEnumerable<V3_GetInfoAboutVersionMode2OutputDto>();
        return Ok(value);
    }

    /// <summary>
    /// Получить информацию об атрибутах объекта
    /// </summary>
    /// <returns></returns>
    [HttpGet]
    [Route("get-info-about-version-mode-3")]
    [MapToApiVersion("3.0")]
    [ProducesResponseType(typeof(IEnumerable<V3_GetInfoAboutVersionMode3OutputDto>), StatusCodes.Status200OK)]
    public IActionResult V3_GetInfoAboutVersionMode3(string typeName, string productName, string versionNumber, int idVersion)
    {
        var value = _objectInfoSystem.GetInfoAboutVersion(typeName, productName, versionNumber, idVersion, 3).ReadToEnumerable<V3_GetInfoAboutVersionMode3OutputDto>();
        return Ok(value);
    }

    /// <summary>
    /// Получить информацию о файлах объекта
    /// </summary>
    /// <returns></returns>
    [HttpGet]
    [Route("get-info-about-version-mode-7")]
    [MapToApiVersion("3.0")]
    [ProducesResponseType(typeof(IEnumerable<V3_GetInfoAboutVersionMode7OutputDto>), StatusCodes.Status200OK)]
    public IActionResult V3_GetInfoAboutVersionMode7(string typeName, string productName, string versionNumber, int idVersion)
    {
        // The final true argument to ReadToEnumerable is what separates mode 7 from the plain
        // GetInfoAboutVersion modes, which call it without an argument. Mode 7 also goes through
        // its own data-table call instead of passing the mode number 7.
        var value = _objectInfoSystem.GetInfoAboutVersion7AsDataTable(typeName, productName, versionNumber, idVersion, out var renditionRoleFileIdMap).ReadToEnumerable<V3_GetInfoAboutVersionMode7OutputDto>(true);
        return Ok(value);
    }

    /// <summary>
    /// Получить информацию о файлах объекта
    /// </summary>
    /// <returns></returns>
    [HttpPost]
    [Route("get-info-about-versions-mode-7")]
    [MapToApiVersion("3.0")]
    [ProducesResponseType(typeof(IEnumerable<V3_GetInfoAboutVersionsMode7OutputDto>), StatusCodes.Status200OK)]
    public ActionResult<IEnumerable<V3_GetInfoAboutVersionsMode7OutputDto>> V3_GetInfoAboutVersionsMode7([FromBody] IEnumerable<V3_GetInfoAboutVersionsMode7InputDto> objectParams)
    {
        var results = new List<V3_GetInfoAboutVersionsMode7OutputDto>();
        foreach (var objectParam in objectParams)
        {
            // Each input item runs its own backend query, so the cost grows linearly with the
            // number of items. Results keep input order, and each group is tagged with the
            // VersionId it was sent with, even when the object was addressed by type, name and
            // version number.
            var value = _objectInfoSystem.GetInfoAboutVersion7AsDataTable(objectParam.TypeName, objectParam.ProductName, objectParam.VersionNumber, objectParam.VersionId, out var renditionRoleFileIdMap).ReadToEnumerable<V3_GetInfoAboutVersionMode7OutputDto>(true);
            results.Add(new V3_GetInfoAboutVersionsMode7OutputDto { DocumentId = objectParam.VersionId, FileInfoCollection = value });
        }
        return Ok(results);
    }

    /// <summary>
    /// Получить информацию о допустимых переходах жизненного цикла объекта
    /// </summary>
    /// <returns></returns>
    [HttpGet]
    [Route("get-info-about-version-mode-9")]
    [MapToApiVersion("3.0")]
    [ProducesResponseType(typeof(IEnumerable<V3_GetInfoAboutVersionMode9OutputDto>), StatusCodes.Status200OK)]
    public IActionResult V3_GetInfoAboutVersionMode9(string typeName, string productName, string versionNumber, int idVersion)
    {
        var value = _objectInfoSystem.GetInfoAboutVersion(typeName, productName, versionNumber, idVersion, 9).ReadToEnumerable<V3_GetInfoAboutVersionMode9OutputDto>();
        return Ok(value);
    }

    /// <summary>
    /// Получить объекты, включенные в состав объекта
    /// </summary>
    /// <returns></returns>
    [HttpGet]
    [Route("get-info-about-version-mode-10")]
    [MapToApiVersion("3.0")]
    [ProducesResponseType(typeof(IEnumerable<V3_GetInfoAboutVersionMode10OutputDto>), StatusCodes.Status200OK)]
    public IActionResult V3_GetInfoAboutVersionMode10(string typeName, string productName, string versionNumber, int idVersion)
    {
        var value = _objectInfoSystem.GetInfoAboutVersion(typeName, productName, versionNumber, idVersion, 10).ReadToEnumerable<V3_GetInfoAboutVersionMode10OutputDto>();
        return Ok(value);
    }

    /// <summary>
    /// Получить информацию о пользователе из рабочего проекта которого заблокирован объект
    /// </summary>
    /// <returns></returns>
    [HttpGet]
    [Route("get-info-about-version-mode-12")]
    [MapToApiVersion("3.0")]
    [ProducesResponseType(typeof(IEnumerable<V3_GetInfoAboutVersionMode12OutputDto>), StatusCodes.Status200OK)]
    public IActionResult V3_GetInfoAboutVersionMode12(string typeName, string productName, string versionNumber, int idVersion)
    {
        var value = _objectInfoSystem.GetInfoAboutVersion(typeName, productName, versionNumber, idVersion, 12).ReadToEnumerable<V3_GetInfoAboutVersionMode12OutputDto>();
        return Ok(value);
    }

    /// <summary>
    /// Получить информацию о владельце объекта
    /// </summary>
    /// <returns></returns>
    [HttpGet]
    [Route("get-info-about-version-mode-13")]
    [MapToApiVersion("3.0")]
    [ProducesResponseType(typeof(IEnumerable<V3_GetInfoAboutVersionMode13OutputDto>), StatusCodes.Status200OK)]
    public IActionResult V3_GetInfoAboutVersionMode13(string typeName, string productName, string versionNumber, int idVersion)
    {
        var value = _objectInfoSystem.GetInfoAboutVersion(typeName, productName, versionNumber, idVersion, 13).ReadToEnumerable<V3_GetInfoAboutVersionMode13OutputDto>();
        return Ok(value);
    }

    /// <summary>
    /// Получить полную информацию об объекте
    /// </summary>
    /// <returns></returns>
    [HttpGet]
    [Route("get-info-about-version-mode-15")]
    [MapToApiVersion("3.0")]
    [ProducesResponseType(typeof(IEnumerable<V3_GetInfoAboutVersionMode15OutputDto>), StatusCodes.Status200OK)]
    public IActionResult V3_GetInfoAboutVersionMode15(string typeName, string productName, string versionNumber, int idVersion)
    {
        var value = _objectInfoSystem.GetInfoAboutVersion(typeName, productName, versionNumber, idVersion, 15).ReadToEnumerable<V3_GetInfoAboutVersionMode15OutputDto>();
        return Ok(value);
    }

    /// <summary>
    /// Получить BO-данные электронной структуры изделия. Режим предназначен для версий объекта типа "Структура изделия"
    /// </summary>
    /// <returns></returns>
    [HttpGet]
    [Route("get-info-about-version-mode-16")]
    [MapToApiVersion("3.0")]
    [ProducesResponseType(typeof(IEnumerable<V3_GetInfoAboutVersionMode16OutputDto>), StatusCodes.Status200OK)]
    public IActionResult V3_GetInfoAboutVersionMode16(string typeName, string productName, string versionNumber, int idVersion)
    {
        var value = _objectInfoSystem.GetInfoAboutVersion(typeName, productName, versionNumber, idVersion, 16).ReadToEnumerable<V3_GetInfoAboutVersionMode16OutputDto>();
        return Ok(value);
    }

    /// <summary>
    /// Получить информацию о ролях подписывающих объект
    /// </summary>
    /// <returns></returns>
    [HttpGet]
    [Route("get-info-about-version-mode-19")]
    [MapToApiVersion("3.0")]
    [ProducesResponseType(typeof(IEnumerable<V3_GetInfoAboutVersionMode19OutputDto>), StatusCodes.Status200OK)]
    public IActionResult V3_GetInfoAboutVersionMode19(string typeName, string productName, string versionNumber, int idVersion)
    {
        var value = _objectInfoSystem.GetInfoAboutVersion(typeName, productName, versionNumber, idVersion, 19).ReadToEnumerable<V3_GetInfoAboutVersionMode19OutputDto>();
        return Ok(value);
    }

    /// <summary>
    /// Получить варианты изменения объекта
    /// </summary>
    /// <returns></returns>
    [HttpGet]
    [Route("get-info-about-version-mode-20")]
    [MapToApiVersion("3.0")]
    [ProducesResponseType(typeof(IEnumerable<V3_GetInfoAboutVersionMode20OutputDto>), StatusCodes.Status200OK)]
    public IActionResult V3_GetInfoAboutVersionMode20(string typeName, string productName, string versionNumber, int idVersion)
    {
        var value = _objectInfoSystem.GetInfoAboutVersion(typeName, productName, versionNumber, idVersion, 20).ReadToEnumerable<V3_GetInfoAboutVersionMode20OutputDto>();
        return Ok(value);
    }

    /// <summary>
    /// Получить пользователей, посты и подразделения, которые имеют прямые права на объект
    /// </summary>
    /// <returns></returns>
    [HttpGet]
    [Route("get-info-about-version-mode-22")]
    [MapToApiVersion("3.0")]
    [ProducesResponseType(typeof(IEnumerable<V3_GetInfoAboutVersionMode22OutputDto>), StatusCodes.Status200OK)]
    public IActionResult V3_GetInfoAboutVersionMode22(string typeName, string productName, string versionNumber, int idVersion)
    {
        var value = _objectInfoSystem.GetInfoAboutVersion(typeName, productName, versionNumber, idVersion, 22).ReadToEnumerable<V3_GetInfoAboutVersionMode22OutputDto>();
        return Ok(value);
    }
    /// <summary>
    /// Получить пользователей, посты и подразделения, на которых распространяется действие роли. Определяются для всех параллельных маршрутов,
    /// в состав которых входит документ. Если параллельные маршруты не определены, выбираются участники основного маршрута.
    /// Если основной маршрут не определен, выбираются участники маршрута, запущенного как дополнительный из основного маршрута.
    /// Если основного маршрута нет, выбираются участники маршрута, запущенного записью вида объекта.
    /// </summary>
    /// <returns></returns>
    [HttpGet]
    [Route("get-info-about-version-mode-23")]
    [MapToApiVersion("3.0")]
    [ProducesResponseType(typeof(IEnumerable<V3_GetInfoAboutVersionMode23OutputDto>), StatusCodes.Status200OK)]

    public IActionResult V3_GetInfoAboutVersionMode23(string typeName, string productName, string versionNumber, int idVersion)
    {
        var value = _objectInfoSystem.GetInfoAboutVersion(typeName, productName, versionNumber, idVersion, 23).ReadToEnumerable<V3_GetInfoAboutVersionMode23OutputDto>();
        return Ok(value);
    }

    /// <summary>
    /// Получить свойства объектов
    /// </summary>
    /// <returns></returns>
    [HttpGet]
    [Route("get-prop-objects")]
    [MapToApiVersion("3.0")]
    public IEnumerable<V3_GetPropObjectsOutputDto> V3_GetPropObjects(string objectList, int parameters)
        => _objectInfoSystem.GetPropObjects(objectList, parameters).ReadToEnumerable<V3_GetPropObjectsOutputDto>();

    /// <summary>
    /// Получить свойства объектов 2.0
    /// </summary>
    /// <remarks>
    /// Обязательные параметры:
    /// ids – список достоверных идентификаторов версий объектов. 
    /// parameters – параметры, задающие содержание результирующего списка. Значения в списке разделяются запятыми (0 = false: нет признака; 1 = true: есть признак):
    /// parameters значение в списке - значение в результирующем списке
    /// parameters = 000 -стираются все результаты senObjcts, bOpen, bSelect, --Note, --Note_CreatorDepartment, --Note_Notion
    /// parameters = 001 - только сведения из таблицы TFileComponents: filename, filepath, filelength
    /// parameters = 010 - только сведения из таблиц TFileComponents, TFiles: filename, filepath, filelength, checkoutPerson, filedate, status, archive_filename, archive_filelength
    /// parameters = 100 - только состояние объекта: bOpen=1 , bSelect=0 или 1
    /// parameters пустая строка - все значения списка результата без стирания (входящие состояния остаются)
    /// Примечание: для eStructure выдаются сведения soutRelInfo: typeName, productName, VersionId, versionName, mainid
    /// </remarks>
    /// <returns></returns>
    [HttpGet]
    [Route("get-prop-objects-2")]
    [MapToApiVersion("3.0")]
    public IEnumerable<V3_GET_GetPropObjects2OutputDto> V3_GetPropObjects2(string ids, int parameter)
        => _objectInfoSystem.GetPropObjects2(ids, parameter).ReadToEnumerable<V3_GET_GetPropObjects2OutputDto>();

    /// <summary>
    /// Получить свойства объектов 2.0
    /// </summary>
    /// <remarks>
    /// Обязательные параметры:
    /// ids – список достоверных идентификаторов версий объектов. 
    /// </remarks>
    /// <returns></returns>
    [HttpPost]
    [Route("get-prop-objects-2")]
    [MapToApiVersion("3.0")]
    public IEnumerable<V3_POST_GetPropObjects2OutputDto> V3_PropObjects2(PropObjects2InputDto item)
    {
        // The backend takes ids as one comma-separated string. An empty Ids list gives an empty
        // string, and the parameter is fixed at 0 for the POST form.
        string ids = string.Join(',', item.Ids);
        // The POST route always uses parameter 0, unlike the GET route on the same path, which
        // takes it from the query.
        return _objectInfoSystem.GetPropObjects2(ids, 0)
            .ReadToEnumerable<V3_POST_GetPropObjects2OutputDto>();
    }

    /// <summary>
    /// Информация об объекте по его глобальному идентификатору
    /// </summary>
    /// <remarks>
    /// глобальный идентификатор объекта из базы данных системы PLM. Регистр букв не имеет значения.
    /// </remarks>
    [HttpGet]
    [Route("get-info-about-version-by-guid")]
    [MapToApiVersion("3.0")]
    [ProducesResponseType(typeof(GetInfoAboutVersionByGuidOutputDto), StatusCodes.Status200OK)]
    [ProducesResponseType(typeof(string), StatusCodes.Status404NotFound)]
    public ActionResult<GetInfoAboutVersionByGuidOutputDto> GetInfoAboutVersionByGuid(Guid guid)
    {
        // The single lookup reuses the batch contract with a one-item array. Only the first row is
        // kept, and no row means 404.
        var result = _objectInfoSystem.GetInfoAboutVersionByGuid(new[] { guid.ToString() }).ReadToEnumerable<GetInfoAboutVersionByGuidOutputDto>().FirstOrDefault();
        if (result == null)
        {
            return NotFound($"Объект с уникальным глобальным идентификатором \"{guid}\" не существует");
        }
        return Ok(result);
    }

    [HttpPost]
    [Route("get-info-about-version-by-guids")]
    [MapToApiVersion("3.0")]
    public ActionResult<IEnumerable<GetInfoAboutVersionByGuidOutputDto>> GetInfoAboutVersionByGuids(Guid[] guids)
    {
        // The GUIDs are sent in Guid.ToString() form, lowercase "D" format. Unknown GUIDs are
        // simply absent from the result, so the list can be shorter than the input, with no 404.
        var stringGuids = guids.Select(x => x.ToString()).ToArray();
        var result = _objectInfoSystem.GetInfoAboutVersionByGuid(stringGuids).ReadToEnumerable<GetInfoAboutVersionByGuidOutputDto>().ToList();
        return Ok(result);
    }

    /// <summary>
    /// Информация о связи по ее идентификатору
    /// </summary>
    /// <param name="linkIds">Идентификаторы связей объектов</param>
    /// <param name="mode">Режим вывода связи</param>
    /// <returns></returns>
    [HttpGet]
    [Route("get-info-about-links-by-ids")]
    [MapToApiVersion("3.0")]
    public IActionResult GetInfoAboutLinkByIds([FromQuery] int[] linkIds, GetInfoAboutLinkByIdsOutputModes mode)
    {
        // The batch counterpart of the single-link dispatch: only modes 1 and 2 are served, and
        // anything else is refused with 400.
        return mode switch
        {
            GetInfoAboutLinkByIdsOutputModes.Common_info_about_link_between_objects => GetInfoAboutLinksByIdsMode1(linkIds),
            GetInfoAboutLinkByIdsOutputModes.Objects_associated_link => GetInfoAboutLinksByIdsMode2(linkIds),
            _ => BadRequest($"Режим вывода с номером \"{(int)mode}\" не существует")
        };
    }

    /// <summary>
    /// Получить общие сведения о связях между объектами
    /// </summary>
    /// <param name="linkIds">Идентификаторы связей</param>
    /// <returns></returns>
    [HttpGet]
    [Route("get-info-about-links-by-ids-mode-1")]
    [MapToApiVersion("3.0")]
    [ProducesResponseType(typeof(IEnumerable<V3_GetInfoAboutLinkMode1OutputDto>), StatusCodes.Status200OK)]
    public IActionResult GetInfoAboutLinksByIdsMode1([FromQuery] int[] linkIds)
    {
        // The whole id array goes to the backend in one call, and mode 1 matches the single-link
        // variant.
        var value = _objectInfoSystem.GetInfoAboutLinks(linkIds, 1).ReadToEnumerable<V3_GetInfoAboutLinkMode1OutputDto>();
        return Ok(value);
    }

    /// <summary>
    /// Получить объекты, связанные связями
    /// </summary>
    /// <param name="linkIds">Идентификаторы связей</param>
    /// <returns></returns>
    [HttpGet]
    [Route("get-info-about-links-by-ids-mode-2")]
    [MapToApiVersion("3.0")]
    [ProducesResponseType(typeof(IEnumerable<V3_GetInfoAboutLinkMode2OutputDto>), StatusCodes.Status200OK)]
    public IActionResult GetInfoAboutLinksByIdsMode2([FromQuery] int[] linkIds)
    {
        // One call for all ids, in mode 2.
        var value = _objectInfoSystem.GetInfoAboutLinks(linkIds, 2).ReadToEnumerable<V3_GetInfoAboutLinkMode2OutputDto>();
        return Ok(value);
    }

    /// <summary>
    /// Получить идентификаторы зависимых объектов 2.0
    /// </summary>
    /// <param name="idVersion"> Идентификатор версии объекта.</param>
    /// <param name="linkType"> Имя типа связи. Регистр букв не имеет значения
    /// В текущей версии системы активны любые связи типа eLinkStandard, в также связи 
    /// eLinkProductStructure, которые были созданы после установки версий 8.8.0 или 9.0.0 (ранее они относились к типу связей eLinkStandard).
    /// Все связи, которые не перечислены в данном разделе, из-за особенностей устройства системы и требований совместимости считаются неактивными.
    /// </param>
    /// <param name="inverse">0 (по умолчанию) - в прямом направлении, 1 - в обратном направлении</param>
    /// <returns></returns>
    [HttpGet]
    [Route("get-linked-fast-2")]
    [MapToApiVersion("3.0")]
    public ActionResult<IEnumerable<V3_GetLinkedFast2OutputDto>> V3_GetLinkedFast2(int idVersion, string linkType, bool inverse )
    {
        // The bool inverse is passed as is. The documented values 0 and 1 map to false and true
        // through query binding.
        var value = _objectInfoSystem.GetLinkedFast2(idVersion, linkType, inverse).ReadToEnumerable<V3_GetLinkedFast2OutputDto>();
        return Ok(value);
    }

    /// <summary>
    /// Получить признак наличия исходных атрибутов объекта в соответствии с режимом вывода
    /// </summary>
    /// <remarks>
    /// Обязательные параметры: 
    /// idsObject - список идентификаторов объектов 
    /// idsAttr – список идентификаторов атрибутов 
    /// ищемый атрибут является исходным для атрибута 
    /// aFilterMode – режим вывода информации о связи
    /// </remarks>
    /// <param name="item"></param>
    /// <returns></returns>
    [HttpPost]
    [Route("get-original-attributes")]
    [MapToApiVersion("3.0")]
    public IEnumerable<V3_GetOriginalAttributesOutputDto> V3_OriginalAttributes(OriginalAttributesInputDto item)
    {
        // Both id lists are flattened to comma-separated strings for the backend. The filter mode
        // enum is passed as its underlying integer, so the enum values must keep matching backend
        // codes.
        string objectIds = string.Join(',', item.ObjectIds);
        string attributeIds = string.Join(',', item.AttributeIds);
        return _objectInfoSystem.GetOriginalAttributes(objectIds, attributeIds, (int)item.AttributeFilterMode)
            .ReadToEnumerable<V3_GetOriginalAttributesOutputDto>();
    }

    /// <summary>
    /// Список минорных версий объекта по идентификатору мейджор версии
    /// </summary>
    [HttpGet]
    [MapToApiVersion("3.0")]
    [Route("by-main/{id:int}")]
    [TestCoverage("3.0")]
    public ActionResult<IEnumerable<GetVersionListByMainIdOutputDto>> GetVersionListByMainId(int id)
    {
        // Materialized with ToList so the backend reader is consumed before the response is
        // written.
        var result = _objectInfoSystem.GetVersionListByMainId(id).ReadToEnumerable<GetVersionListByMainIdOutputDto>().ToList();
        return Ok(result);
    }

    /// <summary>
    /// Получение всех связанных объектов для списка версий заданного вида объекта в виде плоского списка.
    /// </summary>
    /// <param name="ids">Идентификаторы мейджор версий объектов через запятую.</param>
    /// <param name="parameters">Нужно ли возвращать объекты, в отношении которых виды объекта и/или продукта выступают как вторая сторона зависимости соответственно:
    /// 0 – не выводить;
    /// 1 – выводить.</param>
    /// <returns></returns>
    [HttpGet]
    [Route("get-all-linked-objects")]
    [MapToApiVersion("3.0")]
    public IEnumerable<V3_GetAllLinkedObjectsOutputDto> V3_GetAllLinkedObjects(string ids, int parameters)
    {
        // The ids string is passed through unchanged, so its format is checked only by the
        // backend.
        var outDtos = _objectInfoSystem.GetAllLinkedObjects(ids, parameters).ReadToEnumerable<V3_GetAllLinkedObjectsOutputDto>().ToList();
        return outDtos;
    }

    /// <summary>
    /// Получение дерева связанных объектов для списка версий заданного вида объекта.
    /// </summary>
    /// <param name="ids">Идентификаторы мейджор версий объектов через запятую.</param>
    /// <param name="parameters">Нужно ли возвращать объекты, в отношении которых виды объекта и/или продукта выступают как вторая сторона зависимости соответственно:
    /// 0 – не выводить;
    /// 1 – выводить.</param>
    /// <returns></returns>
    [HttpGet]
    [Route("get-full-tree")]
    [MapToApiVersion("3.0")]
    public IEnumerable<V3_GetFullTreeOutputDto> V3_GetFullTree(string ids, int parameters)
    {
        // As above, the comma-separated ids go to the backend without validation here.
        var outDtos = _objectInfoSystem.GetFullTree(ids, parameters).ReadToEnumerable<V3_GetFullTreeOutputDto>().ToList();
        return outDtos;
    }

    [HttpGet]
    [MapToApiVersion("3.0")]
    [Route("objects/{objectId:int}/attributes/{attributeName}/text-plain-value")]
    [TestCoverage("3.0")]
    [ProducesResponseType(typeof(AttributeTextPlainValueDto), StatusCodes.Status200OK)]
    [ProducesResponseType(typeof(string), StatusCodes.Status400BadRequest)]
    [ProducesResponseType(typeof(string), StatusCodes.Status404NotFound)]
    public ActionResult<AttributeTextPlainValueDto> GetObjectAttributeTextPlainValue(int objectId, [FromRoute] string attributeName)
    {
        // The facade returns both the outcome and the HTTP status to use when it fails. That keeps
        // the choice between 400 and 404 in one place, shared with the batch endpoint below.
        var (info, statusCode) = _textAttributeInfoFacade.GetObjectTextAttributeInfo(objectId, attributeName);

        if (info.IsFailure)
        {
            // The facade's status code is passed on as is, so the response codes listed in the
            // attributes above hold only while the facade keeps to 400 and 404.
            return StatusCode(statusCode, info.Error);
        }

        return Ok(info.Value);
    }

    [HttpPost]
    [MapToApiVersion("3.0")]
    [Route("objects/by-ids/attributes/by-names/text-plain-values")]
    [TestCoverage("3.0")]
    public ActionResult<IEnumerable<GetObjectsAttributesTextPlainValuesOutputDto>> GetObjectsAttributesTextPlainValues(List<GetObjectsAttributesTextPlainValuesInputDto> items)
    {
        List<GetObjectsAttributesTextPlainValuesOutputDto> results = new();

        foreach (var item in items)
        {
            // A null AttributesNames list is treated as empty, so that item adds no rows at all
            // rather than failing the whole request. Callers cannot tell an item with no names
            // from an item that was never sent.
            foreach (var attributeName in item.AttributesNames ?? new List<string>())
            {
                var (info, statusCode) = _textAttributeInfoFacade.GetObjectTextAttributeInfo(item.ObjectId, attributeName);

                // One row is added per object and attribute name pair, in input order, and a
                // failure is recorded in the row instead of ending the loop. Two objects with
                // three names each give six rows. The status code from the facade is dropped here,
                // so the batch call answers 200 even when every row failed.
                results.Add(new GetObjectsAttributesTextPlainValuesOutputDto
                {
                    ObjectId = item.ObjectId,
                    IsSuccess = info.IsSuccess,
                    ErrorMessage = info.IsFailure ? info.Error : null,
                    AttributeInfo = info.IsSuccess ? info.Value : null
                });
            }
        }

        return Ok(results);
    }

    [HttpGet]
    [MapToApiVersion("3.0")]
    [Route("links/{linkId:int}/attributes/{attributeName}/text-plain-value")]
    [TestCoverage("3.0")]
    [ProducesResponseType(typeof(AttributeTextPlainValueDto), StatusCodes.Status200OK)]
    [ProducesResponseType(typeof(string), StatusCodes.Status400BadRequest)]
    [ProducesResponseType(typeof(string), StatusCodes.Status404NotFound)]
    public ActionResult<AttributeTextPlainValueDto> GetLinkAttributeTextPlainValue(int linkId, [FromRoute] string attributeName)
    {
        // Same contract as the object variant: the facade chooses the failure status and this
        // action only relays it.
        var (info, statusCode) = _textAttributeInfoFacade.GetLinkTextAttributeInfo(linkId, attributeName);

        if (info.IsFailure)
        {
            return StatusCode(statusCode, info.Error);
        }

        return Ok(info.Value);
    }

    [HttpPost]
    [MapToApiVersion("3.0")]
    [Route("links/by-ids/attributes/by-names/text-plain-values")]
    [TestCoverage("3.0")]
    public ActionResult<IEnumerable<GetLinksAttributesTextPlainValuesOutputDto>> GetLinksAttributesTextPlainValues(List<GetLinksAttributesTextPlainValuesInputDto> items)
    {
        List<GetLinksAttributesTextPlainValuesOutputDto> results = new();

        foreach (var item in items)
        {
            // A null AttributesNames list counts as empty, so that link adds no rows, the same
            // rule as the object batch above.
            foreach (var attributeName in item.AttributesNames ?? new List<string>())
            {
                var (info, statusCode) = _textAttributeInfoFacade.GetLinkTextAttributeInfo(item.LinkId, attributeName);

                // One row per link and name pair, in input order. Failures stay in the row with
                // their message, and the facade's status code is not used, so the whole response
                // is still 200.
                results.Add(new GetLinksAttributesTextPlainValuesOutputDto
                {
                    LinkId = item.LinkId,
                    IsSuccess = info.IsSuccess,
                    ErrorMessage = info.IsFailure ? info.Error : null,
                    AttributeInfo = info.IsSuccess ? info.Value : null
                });
            }
        }

        return Ok(results);
    }

    #endregion
}
