/*
 * Inherits every action of PdmControllerV1 and adds none of its own. It declares the route
 * api/v{version:apiVersion}/Pdm for API versions 2.0, 3.0, 4.0 and 5.0.
 */
using Asp.Versioning;
using Welletec.Plm.AppServer.Common;
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.WebApi.Controllers.Pdm.Dto;
using Welletec.Plm.AppServer.WebApi.Extensions;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Http.Features;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.StaticFiles;

namespace Welletec.Plm.AppServer.WebApi.Controllers.Pdm;

[Route("api/v{version:apiVersion}/Pdm")]
[ApiVersion("2.0")]
[ApiVersion("3.0")]
[ApiVersion("4.0")]
[ApiVersion("5.0")]
[Tags("Pdm")]
public class PdmControllerV2 : PdmControllerV1
{
    /// <summary>
    /// Stores nothing itself and hands all six services to the base unchanged.
    /// </summary>
    public PdmControllerV2(IObjectInfoContract objectInfoSystem, IObjectSearchContract objectSearchSystem, IMetaDataContract metaDataSystem, IEditObjectContract editObjectSystem, IDownloadsService downloadsService, IFileManager fileManager) : base(objectInfoSystem, objectSearchSystem, metaDataSystem, editObjectSystem, downloadsService, fileManager)
    {
    }
}
