/*
 * Carries the controller list and SwaggerApiVersion.All to the WebApiControllers view; a null list
 * becomes empty, so the view can enumerate it without a null check.
 */
using Welletec.Plm.AppServer.Controllers.SourceCodeAnalyzators.Models;
using Welletec.Plm.AppServer.WebApi.Attributes;
using Welletec.Plm.AppServer.WebApi.Logic;

namespace Welletec.Plm.AppServer.Service.Analyzators.Views;

public class WebApiControllersViewModel
{
    public List<WebApiController> Controllers { get; }
    public IReadOnlyList<SwaggerApiVersion> ApiVersions { get; }

    public WebApiControllersViewModel(IEnumerable<WebApiController> controllers)
    {
        Controllers = controllers?.ToList() ?? [];
        ApiVersions = SwaggerApiVersion.All;
    }
}
