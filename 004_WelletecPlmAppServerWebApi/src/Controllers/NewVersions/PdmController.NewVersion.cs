/*
 * Publishes the base PDM controller's actions under api/v{version}/Pdm for API version 2 and adds
 * nothing; the constructor only forwards its six services to the base class in the same order.
 */
using Welletec.Plm.AppServer.Common;
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.WebApi.Controllers.Pdm;
using Asp.Versioning;
using Microsoft.AspNetCore.Mvc;

namespace Welletec.Plm.AppServer.WebApi.Controllers.NewVersions;

[Route("api/v{version:apiVersion}/[controller]")]
[ApiVersion(Constants.VersionV2)]
public sealed class PdmController : Pdm.PdmController
{
    public PdmController(IObjectInfoContract objectInfoSystem, IObjectSearchContract objectSearchSystem, IMetaDataContract metaDataSystem, IEditObjectContract editObjectSystem, IDownloadsService downloadsService, IFileManager fileManager) : base(objectInfoSystem, objectSearchSystem, metaDataSystem, editObjectSystem, downloadsService, fileManager)
    {
    }
}
