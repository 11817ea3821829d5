/*
 * Turns an unhandled exception, re-executed to the absolute /error route by the exception handling
 * middleware, into a ProblemDetails response. The exception message becomes the title, and the
 * stack trace is included only when detailed errors are enabled. The exception type then picks the
 * HTTP status and an optional pdmErrorCode extension; anything unmatched stays 500.
 */
using System;
using System.Net;
using Asp.Versioning;
using Welletec.Plm.AppServer.Common;
using Welletec.Plm.AppServer.Report.Infrastucture.Exceptions;
using Welletec.Plm.AppServer.Service;
using Welletec.Plm.AppServer.Service.Authentication;
using Welletec.Plm.AppServer.WebApi.Controllers;
using Welletec.Plm.AppServer.WebApi.Exceptions;
using Welletec.Plm.DbAccess;
using Microsoft.AspNetCore.Diagnostics;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;

namespace Welletec.Plm.AppServer.Controllers.Error
{
	/// <summary>
	/// Hidden from the API explorer and declared for versions 1.0 to 5.0, so the handler matches
	/// under each of them.
	/// </summary>
	[Tags("Error")]
	[ApiExplorerSettings(IgnoreApi = true)]
	[ApiVersion("1.0")]
	[ApiVersion("2.0")]
	[ApiVersion("3.0")]
	[ApiVersion("4.0")]
	[ApiVersion("5.0")]
	public class ErrorControllerV1 : ApiController
	{
		private readonly ServerEnvironmentOptions _serverEnvironmentOptions;
		public ErrorControllerV1(ServerEnvironmentOptions serverEnvironmentOptions)
		{
			_serverEnvironmentOptions = serverEnvironmentOptions ?? throw new ArgumentNullException(nameof(serverEnvironmentOptions));
		}

        [Route("/error")]
        public ObjectResult HandleError()
        {
            // The feature is read with the null-forgiving operator, so this action relies on being
            // reached through exception handling rather than called directly.
            var error = HttpContext.Features.Get<IExceptionHandlerFeature>();

			var statusCode = HttpStatusCode.InternalServerError;

			// Status is left null here and is set after the type checks below.
			var details = ProblemDetailsFactory.CreateProblemDetails(
				HttpContext,
				statusCode: null,
				title: error!.Error.Message,
				detail: _serverEnvironmentOptions.ProvideDetailedErrors ? error.Error.StackTrace : null);

			// Only the first matching branch runs, so at most one extension key is added.
			// PdmException keeps 500 unless its code is 100300, which gives 401;
			// DbNotConnectedException also reports 100300 but stays 500.
			if (error.Error is NotFoundException notFound)
			{
				statusCode = notFound.statusCode;
			}
			else if (error.Error is BadHttpRequestException badRequest)
			{
				statusCode = (HttpStatusCode) badRequest.StatusCode;
			}
			else if (error.Error is PdmException pdmException)
			{
				if (pdmException.ErrorCode == 100300)
					statusCode = HttpStatusCode.Unauthorized;
				details.Extensions.Add("pdmErrorCode", pdmException.ErrorCode);
			}
			else if (error.Error is DbInvocationException)
			{
				details.Extensions.Add("pdmErrorCode", 100000);
			}
			else if (error.Error is DbNotConnectedException)
			{
				details.Extensions.Add("pdmErrorCode", 100300);
			}
			else if (error.Error is SSOAuthenticationException ssoAuthenticationException)
			{
				statusCode = ssoAuthenticationException.StatusCode;
			}
			else if (error.Error is ReportServiceApiException reportServiceApiException)
			{
				statusCode = reportServiceApiException.StatusCode;
			}

			details.Status = (int)statusCode;
			// Type is the enum name: a BadHttpRequestException carrying 400 gives Status 400 and
			// Type "BadRequest".
			details.Type = statusCode.ToString();

			return new ObjectResult(details)
			{
				StatusCode = details.Status
			};
		}
	}
}
