/*
 * Serves the visual editor app's entry document for the /visual-editor prefix and for any path
 * under it that has no file extension, so client-side routes reload into the app. Paths with
 * extensions are left to the static file middleware. That middleware hides index.html, so this
 * action serves it instead, with its base href patched.
 */
using Welletec.Plm.AppServer.VisualEditor.Services;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Net.Http.Headers;

namespace Welletec.Plm.AppServer.VisualEditor.Controllers;

[Route("visual-editor")]
[ApiExplorerSettings(IgnoreApi = true), Tags("VisualEditor")]
public sealed class VisualEditorController : Controller
{
    private readonly VisualEditorSpaContent _spaContent;

    public VisualEditorController(VisualEditorSpaContent spaContent)
    {
        _spaContent = spaContent;
    }

    [HttpGet("index.html")]
    [HttpGet("{**path:nonfile}")]
    public async Task<IActionResult> Index(CancellationToken cancellationToken)
    {
        // The bare prefix is redirected to its slash form so that relative asset URLs resolve
        // under it.
        if (string.Equals(Request.Path, _spaContent.RequestPath, StringComparison.OrdinalIgnoreCase))
        {
            return Redirect(_spaContent.RequestPathWithSlash);
        }
        // no-cache makes browsers revalidate the entry document, so a newly deployed build is
        // picked up.
        Response.Headers[HeaderNames.CacheControl] = "no-cache";

        // HEAD requests get the headers without the document body.
        if (HttpMethods.IsHead(Request.Method))
        {
            Response.ContentType = "text/html; charset=utf-8";
            return new EmptyResult();
        }

        if (_spaContent.HasStaticFiles)
        {
            var index = await _spaContent.GetIndexHtmlAsync(cancellationToken);
            return Content(index, "text/html; charset=utf-8");
        }

        return NotFound("Приложение визуального редактора не подключено.");
    }
}
