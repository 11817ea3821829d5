/*
 * Serves two diagnostic pages that list data contracts and Web API controllers found by
 * reflection. Each action first checks the EnableSourceCodeAnalyzators option, then has
 * AnalyzatorsManager scan the assemblies. It either returns the list as data or wraps it in a view
 * model and renders a Razor view with no-cache headers.
 */
using System.Reflection;

using Welletec.Plm.AppServer.Controllers.SourceCodeAnalyzators.Models;
using Welletec.Plm.AppServer.Service;
using Welletec.Plm.AppServer.Service.Analyzators.Views;
using Welletec.Plm.AppServer.WebApi;

using Asp.Versioning;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;

namespace Welletec.Plm.AppServer.Controllers.SourceCodeAnalyzators;

/// <summary>
/// Hidden from API explorer output; the version segment of the route accepts any of the five listed
/// versions and maps them all to the same actions.
/// </summary>
[ApiExplorerSettings(IgnoreApi = true)]
[Route("api/v{version:apiVersion}/SourceCodeAnalyzators")]
[Tags("SourceCodeAnalyzators")]
[ApiController]
[ApiVersion("1.0")]
[ApiVersion("2.0")]
[ApiVersion("3.0")]
[ApiVersion("4.0")]
[ApiVersion("5.0")]
public class SourceCodeAnalyzatorsControllerV1 : Controller
{
    private readonly ServerEnvironmentOptions _serverEnvironmentOptions;
    private readonly AnalyzatorsManager _analyzatorsManager;

    public SourceCodeAnalyzatorsControllerV1(ServerEnvironmentOptions serverEnvironmentOptions)
    {
        _serverEnvironmentOptions = serverEnvironmentOptions ?? throw new ArgumentNullException(nameof(serverEnvironmentOptions));
        _analyzatorsManager = new AnalyzatorsManager();
    }

    [HttpGet("contracts")]
    public IActionResult GetContracts(bool onlyModel = false)
    {
        // When the option is off, the caller gets 200 with an empty body instead of a page or an
        // error.
        if (!_serverEnvironmentOptions.EnableSourceCodeAnalyzators)
        {
            return Ok();
        }

        var assembly = typeof(AssemblyReference).Assembly;
        var contracts = _analyzatorsManager.GetContractsByAssembly(assembly);
        // With onlyModel=true the serialized list comes back without the view and without the
        // no-cache headers.
        if (onlyModel)
        {
            return Ok(contracts);
        }

        var model = new ContractsViewModel(contracts);

        // These headers stop browsers and proxies from caching the page, so each reload shows the
        // result of a fresh reflection scan.
        Response.Headers.CacheControl = "no-cache, no-store, must-revalidate";
        Response.Headers.Pragma = "no-cache";
        Response.Headers.Expires = "0";
        
        return View("~/Controllers/SourceCodeAnalyzators/Views/Contracts.cshtml", model);
    }

    [HttpGet("controllers")]
    public IActionResult GetControllers(bool onlyModel = false)
    {
        if (!_serverEnvironmentOptions.EnableSourceCodeAnalyzators)
        {
            return Ok();
        }
        
        // Controllers are gathered from the assembly holding AssemblyReference and from the
        // assembly running this code; the manager merges same-named controllers across the two.
        var assemblies = new List<System.Reflection.Assembly>
        {
            typeof(AssemblyReference).Assembly,
            System.Reflection.Assembly.GetExecutingAssembly()
        };
        var controllers = _analyzatorsManager.GetControllersByAssemblies(assemblies);
        if (onlyModel)
        {
            return Ok(controllers);
        }

        var model = new WebApiControllersViewModel(controllers);
        
        Response.Headers.CacheControl = "no-cache, no-store, must-revalidate";
        Response.Headers.Pragma = "no-cache";
        Response.Headers.Expires = "0";
        
        return View("~/Controllers/SourceCodeAnalyzators/Views/WebApiControllers.cshtml", model);
    }
}
