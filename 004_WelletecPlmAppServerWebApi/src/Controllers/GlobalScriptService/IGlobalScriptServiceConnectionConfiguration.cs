/*
 * Supplies the global script service URL and its request timeout.
 */
using System;

namespace Welletec.Plm.AppServer.WebApi.Controllers.GlobalScriptService
{
	public interface IGlobalScriptServiceConnectionConfiguration
	{
		string GetGlobalScriptServiceUrl();

		TimeSpan GetRequestTimeout();
	}
}
