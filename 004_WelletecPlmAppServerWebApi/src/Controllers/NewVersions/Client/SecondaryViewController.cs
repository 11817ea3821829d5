/*
 * Exposes the actions of the base SecondaryView controller under API version 2.0. It adds no
 * members of its own and passes each of the eight injected services straight to the base
 * constructor.
 */
using Asp.Versioning;
using Microsoft.AspNetCore.Mvc;
using Welletec.Plm.AppServer.Common;
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.Contracts.ConfigServer;
using Welletec.Plm.AppServer.WebApi.C3d;
using Welletec.Plm.AppServer.WebApi.C3d.Config;
using Welletec.Plm.AppServer.WebApi.Controllers.SecondaryView.Services;

namespace Welletec.Plm.AppServer.WebApi.Controllers.NewVersions.Client;

/// <summary>
/// The apiVersion route constraint takes the version from the URL segment after "v", so a request
/// to api/v2/secondary-view reaches this class.
/// </summary>
[ApiVersion("2.0")]
[Route("api/v{version:apiVersion}/secondary-view")]
public sealed class SecondaryViewController(ISecondaryViewContract secondaryViewSystem, IMainSystemConnectionContract connection, IMetaDataContract metaDataSystem, IDisplayOptionsContract displayOptionsSystem, C3DServiceConfigFactory c3DServiceConfigFactory, C3dFileProcessingService c3DFileProcessingService, C3dApi c3DApi, ISecondaryViewFileProvider secondaryViewFileProvider) 
    : Welletec.Plm.AppServer.WebApi.Controllers.SecondaryView.SecondaryViewController(secondaryViewSystem, connection, metaDataSystem, displayOptionsSystem, c3DServiceConfigFactory, c3DFileProcessingService, c3DApi, secondaryViewFileProvider);
