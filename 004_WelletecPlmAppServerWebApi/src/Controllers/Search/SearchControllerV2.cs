/*
 * Registers the inherited search actions for API versions 2.0, 3.0, 4.0 and 5.0 on the versioned
 * route, so all four share the V1 behaviour unchanged.
 */
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.Contracts.WorkFlow;

using Asp.Versioning;

using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;

namespace Welletec.Plm.AppServer.WebApi.Controllers.Search;

[Tags("Search")]
[ApiVersion("2.0")]
[ApiVersion("3.0")]
[ApiVersion("4.0")]
[ApiVersion("5.0")]
[Route("api/v{version:apiVersion}/Search")]
public class SearchControllerV2 : SearchControllerV1
{

	public SearchControllerV2(IObjectSearchContract objectSearchSystem, ISuprContract suprSystem)
		: base(objectSearchSystem, suprSystem)
	{

	}

}
