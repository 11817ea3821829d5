/*
 * Serves the type list under a versioned route for version 2.0, e.g.
 * api/v2.0/VerticalCustom/types. Rows are read from the metadata contract with ReadToEnumerable,
 * then passed to SetAlphaChannel with each row's Icon as the selected value.
 */
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.WebApi.DTO.MetaData;
using Welletec.Plm.AppServer.WebApi.Extensions;
using Asp.Versioning;
using Microsoft.AspNetCore.Mvc;

namespace Welletec.Plm.AppServer.WebApi.Controllers.VerticalCustom;

[Route("api/v{version:apiVersion}/[controller]")]
[ApiController]
[ApiVersion("2.0")]
public class VerticalCustomController : ApiController
{
    private readonly IMetaDataContract _metaDataSystem;

    public VerticalCustomController(IMetaDataContract metaDataSystem)
    {
        _metaDataSystem = metaDataSystem;
    }
    
    [HttpGet]
    [Route("types")]
    public IEnumerable<GetTypeListOutputDto> GetTypes()
    {
        return _metaDataSystem.GetTypeList()
            .ReadToEnumerable<GetTypeListOutputDto>()
            .SetAlphaChannel(dto => dto.Icon);
    }
}
