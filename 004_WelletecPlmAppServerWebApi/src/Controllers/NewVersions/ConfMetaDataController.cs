/*
 * Publishes the base metadata controller at api/v2.0/ConfMetaData and adds one POST action that
 * gathers attribute lists for several types in one call, reading each list through the inherited
 * metadata service.
 */
using System.Collections.Generic;
using System.Linq;
using Asp.Versioning;
using Welletec.Plm.AppServer.Contracts.ConfigServer;
using Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData;
using Welletec.Plm.AppServer.WebApi.Extensions;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;

namespace Welletec.Plm.AppServer.WebApi.Controllers.NewVersions
{
    [Route("api/v{version:apiVersion}/[controller]")]
    [ApiVersion("2.0")]
    public sealed class ConfMetaDataController : ServiceContracts.ConfigServer.ConfMetaDataController
    {
        public ConfMetaDataController(IConfMetaDataContract metaDataSystem) : base(metaDataSystem)
        {
        }
        
        [HttpPost("get-types-attrs")]
        [ProducesResponseType(typeof(IEnumerable<TypeAttrsGroupDto>), StatusCodes.Status200OK)]
        public IEnumerable<TypeAttrsGroupDto> GetTypesAttrs(GetTypesAttrsInputDto objectParams)
        {
            // Distinct queries each type only once, so [5, 5, 7] yields two groups; the outer
            // Select is lazy, so the queries run while the response is enumerated.
            return objectParams.TypeIds.Distinct().Select(typeId => new TypeAttrsGroupDto()
            {
                TypeId = typeId,
                Attrs = _metaDataSystem.GetTypeAttrs(typeId).ReadToEnumerable<GetTypeAttrsOutputDto>().ToList()
            });
        }
    }
}
