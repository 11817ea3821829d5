/*
 * Hidden, obsolete endpoints that read links between object versions and information about link
 * types. Each one passes its arguments to the object info or metadata contract, takes the result's
 * Value and maps it into DTOs.
 */
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.WebApi.AppServerDTO;
using Welletec.Plm.AppServer.WebApi.Extensions;
using Asp.Versioning;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;

namespace Welletec.Plm.AppServer.WebApi.Controllers.Links;

[Route("api/Links")]
[Tags("Links")]
public class LinksControllerV1 : ApiController
{
    private readonly IObjectInfoContract _objectInfoSystem;
    private readonly IMetaDataContract _metaDataSystem;

    public LinksControllerV1(IObjectInfoContract objectInfoSystem, IMetaDataContract metaDataSystem)
    {
        _objectInfoSystem = objectInfoSystem;
        _metaDataSystem = metaDataSystem;
    }

    /// <summary>
    ///     Метод выдает все версии, связанные типом или обратным типом. fullLink выдает связи. groupByProduct выдает
    ///     сгруппированные по связам с другими продуктами
    /// </summary>
    [Obsolete("Используй GetLinkedObjects2"), HttpGet, Route("getlists"), ApiExplorerSettings(IgnoreApi = true)]
    public IEnumerable<BaseLinkDto> GetList(int idVersion, string stLinkType, bool inverse, bool fullLink, bool groupByProduct)
    {
        // A version id of zero is rejected with an ArgumentNullException before any contract call.
        if (idVersion == 0) throw new ArgumentNullException(nameof(idVersion));

        // fullLink chooses full link rows, and groupByProduct only matters when fullLink is set.
        // For example, fullLink=false with groupByProduct=true still maps to LinkDto.
        // fullLink=true with groupByProduct=false gives ExplodeLinkDto, and both true gives
        // GroupLinkDto.
        if (fullLink && !groupByProduct)
            return this.Mapper<ExplodeLinkDto>(_objectInfoSystem.GetLinkedObjects2(idVersion, stLinkType, inverse, fullLink, groupByProduct).Value);

        if (fullLink & groupByProduct)
            return this.Mapper<GroupLinkDto>(_objectInfoSystem.GetLinkedObjects2(idVersion, stLinkType, inverse, fullLink, groupByProduct).Value);

        return this.Mapper<LinkDto>(_objectInfoSystem.GetLinkedObjects2(idVersion, stLinkType, inverse, fullLink, groupByProduct).Value);
    }

    /// <summary>
    ///     Выдает информацию о типе стилей и режимах
    /// </summary>
    [Obsolete("Используй GetInfoAboutType"), HttpGet, Route("getaboutlinktype"), ApiExplorerSettings(IgnoreApi = true)]
    public IEnumerable<AboutLinkTypeDto> GetAboutLinkType(string typeName, int inMode)
    {
        return this.Mapper<AboutLinkTypeDto>(_metaDataSystem.GetInfoAboutType(typeName, inMode).Value);
    }

    /// <summary>
    ///     Выдает информацию о зависимости
    /// </summary>
    [Obsolete("Используй GetInfoAboutLink"), HttpGet, Route("get-info-about-link-objects"), ApiExplorerSettings(IgnoreApi = true)]
    public IActionResult GetInfoAboutLinkObjects(int idLink)
    {
        // The mode is fixed at 2, so the rows are read into the mode-2 DTO shape.
        return Ok(_objectInfoSystem.GetInfoAboutLink(idLink, 2).ReadToEnumerable<InfoAboutLinkMode2Dto>());
    }
}
