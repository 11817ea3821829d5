/*
 * Exposes the inherited layout-file endpoints for version 2.0 on a fixed layout-files path. It
 * passes the main-system connection and the user and profile repositories, in that order, to the
 * base controller.
 */
using Welletec.Plm.AppServer.Contracts;
using Asp.Versioning;
using Microsoft.AspNetCore.Mvc;

namespace Welletec.Plm.AppServer.WebApi.Controllers.NewVersions
{
	[Route("api/v{version:apiVersion}/layout-files")] // специально без [controller], чтобы не разрушить обратную совместимость.
	[ApiVersion("2.0")]
	public sealed class LayoutFilesController : Controllers.LayoutFiles.LayoutFilesController
	{
		public LayoutFilesController(IMainSystemConnectionContract mainSystemConnection,
									 Controllers.LayoutFiles.DataAccess.UserRepository userRepository,
									 Controllers.LayoutFiles.DataAccess.ProfileRepository profileRepository)
			: base(mainSystemConnection, userRepository, profileRepository)
		{
		}
	}
}
