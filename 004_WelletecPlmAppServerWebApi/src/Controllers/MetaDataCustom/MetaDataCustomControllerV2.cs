/*
 * Serves every version 1 MetaDataCustom action and helper unchanged, as API version 2.0 under the
 * versioned path api/v{version}/MetaDataCustom, passing both contracts to the base constructor.
 */
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.Contracts.ConfigServer;
using Welletec.Plm.AppServer.WebApi.DTO.MetaData;
using Asp.Versioning;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;

namespace Welletec.Plm.AppServer.WebApi.Controllers.MetaDataCustom;

[Tags("MetaDataCustom")]
[Route("api/v{version:apiVersion}/MetaDataCustom")]
[ApiVersion("2.0")]
public class MetaDataCustomControllerV2 : MetaDataCustomControllerV1
{
    public MetaDataCustomControllerV2(
        IMetaDataContract metaDataSystem,
        IConfMetaDataContract configServer) : base(metaDataSystem, configServer)
    {
        
    }
}
