/*
 * Republishes every V1 secondary-view endpoint under a versioned path such as
 * api/v2/secondary-view for API versions 2.0 through 5.0, and adds no actions of its own. The
 * constructor only forwards the same dependencies to the base, so a dependency added to the V1
 * constructor has to be added here as well.
 */
using Asp.Versioning;

namespace Welletec.Plm.AppServer.WebApi.Controllers.SecondaryView;

using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;

using AppServer.Common;
using AppServer.Contracts;
using AppServer.Contracts.ConfigServer;
using C3d.Config;
using Services;

[Tags("SecondaryView")]
[Route("api/v{version:apiVersion}/secondary-view")]
[ApiVersion("2.0")]
[ApiVersion("3.0")]
[ApiVersion("4.0")]
[ApiVersion("5.0")]
public class C3DApiSecondaryViewControllerV2 : C3DApiSecondaryViewControllerV1
{
    #region .ctor

    public C3DApiSecondaryViewControllerV2(
        ISecondaryViewContract secondaryViewSystem,
        IMainSystemConnectionContract connection,
        IMetaDataContract metaDataSystem,
        IDisplayOptionsContract displayOptionsSystem,
        C3DServiceConfigFactory c3DServiceConfigFactory,
        C3dFileProcessingService c3DFileProcessingService,
        AppServer.WebApi.C3d.C3dApi c3DApi,
        ISecondaryViewFileProvider secondaryViewFileProvider)
        : base(secondaryViewSystem, connection, metaDataSystem, displayOptionsSystem, c3DServiceConfigFactory, c3DFileProcessingService, c3DApi, secondaryViewFileProvider)
    {
    }

    #endregion
}
