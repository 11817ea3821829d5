/*
 * Adds no members of its own. It re-exposes every inherited card endpoint under the versioned
 * route api/v{version}/Card for API versions 2.0 to 5.0.
 */
using Welletec.Plm.AppServer.Contracts.ConfigServer;
using Asp.Versioning;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;

namespace Welletec.Plm.AppServer.WebApi.Controllers.Card
{
	[Tags("Card")]
	[Route("api/v{version:apiVersion}/Card")]
	[ApiVersion("2.0")]
	[ApiVersion("3.0")]
	[ApiVersion("4.0")]
	[ApiVersion("5.0")]
	public sealed class CardControllerV2 : CardControllerV1
    {
        public CardControllerV2(ICardContract cardSystem)
            : base(cardSystem)
        {
        }
    }
}
