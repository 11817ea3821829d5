/*
 * Exposes two diagnostic GET endpoints, hidden from the API explorer, that list service contracts
 * and Web API controllers found by reflection. Each action first checks the
 * EnableSourceCodeAnalyzators setting. It then asks AnalyzatorsManager for the model and either
 * returns it as JSON when onlyModel is true or renders a Razor view with caching disabled.
 */
using Welletec.Plm.AppServer.Service.Analyzators.Models;
using Welletec.Plm.AppServer.Service.Analyzators.Views;
using Welletec.Plm.AppServer.WebApi;

using Asp.Versioning;

using JetBrains.Annotations;

using Microsoft.AspNetCore.Mvc;

using System.Reflection;

namespace Welletec.Plm.AppServer.Service.Analyzators;

/// <summary>
///     Контроллер для просмотра контрактов
/// </summary>
[ApiExplorerSettings(IgnoreApi = true)]
[Route("api/v{version:apiVersion}/[controller]")]
[ApiController]
[ApiVersion("1.0")]
[ApiVersion("2.0")]
[ApiVersion("3.0")]
public sealed class SourceCodeAnalyzatorsController : Controller
{
    private readonly ServerEnvironmentOptions _serverEnvironmentOptions;
    private readonly AnalyzatorsManager _analyzatorsManager;

    /// <summary>
    ///     Конструктор
    /// </summary>
    /// <param name="serverEnvironmentOptions">Настройки</param>
    public SourceCodeAnalyzatorsController([NotNull] ServerEnvironmentOptions serverEnvironmentOptions)
    {
        // The manager keeps no fields, so creating one per controller instance is enough.
        _serverEnvironmentOptions = serverEnvironmentOptions ?? throw new ArgumentNullException(nameof(serverEnvironmentOptions));

        _analyzatorsManager = new AnalyzatorsManager();
    }

    /// <summary>
    ///     Отображение контрактов
    /// </summary>
    /// <param name="onlyModel">Только модель в формате JSON?</param>
    [HttpGet]
    [Route("contracts")]
    public IActionResult GetContracts(bool onlyModel = false)
    {
        if (!_serverEnvironmentOptions.EnableSourceCodeAnalyzators)
        {
            // When the feature is disabled the response is an empty 200 rather than an error
            // status, so the status code alone does not show that the feature is off.
            return Ok();
        }

        // Contracts are searched only in the assembly that contains AssemblyReference.
        var assembly = typeof(AssemblyReference).Assembly;

        var contracts = _analyzatorsManager.GetContractsByAssembly(assembly);

        if (onlyModel)
        {
            return Ok(contracts);
        }

        var viewModel = new ContractsViewModel(contracts);

        // These three headers tell HTTP/1.1 clients, HTTP/1.0 clients and proxies not to reuse a
        // stored copy, so the page is regenerated on every request.
        Response.Headers.CacheControl = "no-cache, no-store, must-revalidate";
        Response.Headers.Pragma = "no-cache";
        Response.Headers.Expires = "0";
        return View("~/Service/Analyzators/Views/Contracts.cshtml", viewModel);
    }

    /// <summary>
    ///     Отображение контроллеров
    /// </summary>
    /// <param name="onlyModel">Только модель в формате JSON?</param>
    [HttpGet]
    [Route("controllers")]
    public IActionResult GetControllers(bool onlyModel = false)
    {
        if (!_serverEnvironmentOptions.EnableSourceCodeAnalyzators)
        {
            return Ok();
        }

        // The executing assembly is the one holding this controller, so its controllers are listed
        // together with those in AssemblyReference's assembly.
        List<Assembly> assemblies =
        [
            typeof(AssemblyReference).Assembly,
            Assembly.GetExecutingAssembly(),
        ];

        var controllers = _analyzatorsManager.GetControllersByAssemblies(assemblies);

        if (onlyModel)
        {
            return Ok(controllers);
        }

        var viewModel = new WebApiControllersViewModel(controllers);

        Response.Headers.CacheControl = "no-cache, no-store, must-revalidate";
        Response.Headers.Pragma = "no-cache";
        Response.Headers.Expires = "0";
        return View("~/Service/Analyzators/Views/WebApiControllers.cshtml", viewModel);
    }
}
