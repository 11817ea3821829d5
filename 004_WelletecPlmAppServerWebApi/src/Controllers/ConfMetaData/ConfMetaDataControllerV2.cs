/*
 * Serves a version 2.0 POST endpoint on the V1 controller's route. It inherits the metadata
 * contract and its constructor from that controller. For each requested type id, it asks the
 * contract for that type's attribute descriptions and returns them grouped by type id.
 */
using Welletec.Plm.AppServer.Contracts.ConfigServer;
using Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData;
using Welletec.Plm.AppServer.WebApi.Extensions;

using Asp.Versioning;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Http.HttpResults;
using Microsoft.AspNetCore.Mvc;

namespace Welletec.Plm.AppServer.WebApi.Controllers.ConfMetaData;

/// <summary>
/// Работа с метаданными
/// </summary>
[Tags("ConfMetaData")]
[Route("api/v{version:apiVersion}/ConfMetaData")]
[ApiVersion("2.0")]
public class ConfMetaDataControllerV2 : ConfMetaDataControllerV1
{
    /// <inheritdoc />
    public ConfMetaDataControllerV2(IConfMetaDataContract metaDataSystem) : base(metaDataSystem)
    {
    }

    /// <summary>
    /// Получить описания атрибутов для типов
    /// </summary>
    /// <param name="objectParams">Входной объект</param>
    /// <returns>Список атрибутов</returns>
    [HttpPost("get-types-attrs")]
    [ProducesResponseType<IEnumerable<TypeAttrsGroupDto>>(StatusCodes.Status200OK)]
    public IEnumerable<TypeAttrsGroupDto> GetTypesAttrs(GetTypesAttrsInputDto objectParams)
    {
        // Distinct drops repeated ids, so each type is queried once: ids [5, 5, 7] give two
        // groups. The outer Select is lazy, so GetTypeAttrs runs only when the returned sequence
        // is enumerated. ToList then fills each group's attribute list in full.
        return objectParams.TypeIds
            .Distinct()
            .Select(typeId => new TypeAttrsGroupDto() 
            {
                TypeId = typeId,
                Attrs = _metaDataSystem
                    .GetTypeAttrs(typeId)
                    .ReadToEnumerable<GetTypeAttrsOutputDto>()
                    .ToList()
            });
    }
}
