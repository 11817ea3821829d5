/*
 * Serves help pages as static files from a help folder under the application's base directory,
 * reached through any path below the Help route. Get maps the request path to a file in that
 * folder and falls back to the default page when that file is missing. It answers 404 if even the
 * default is absent, and otherwise returns the file's bytes. IsInsideHelpDir keeps every mapped
 * path within the folder.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;

namespace Welletec.Plm.AppServer.WebApi.Controllers.Help;

[Tags(nameof(Help))]
[Route($"{nameof(Help)}/{{**path}}")]
[ApiExplorerSettings(IgnoreApi = true)]
public class HelpController : ApiController
{
    private const string DefaultHelpFile = "Webclient.html";
    
    private readonly string HelpDir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "WebApp", "dist", "help");

    [HttpGet]
    public async Task<IActionResult> Get()
    {
        string filePath = GetFilePathFromUrl(HttpContext.Request.Path);
        if (!System.IO.File.Exists(filePath))
            filePath = GetFilePathFromUrl();  // Если в папке help нет файла, запрашиваемого пользователем, то ищем параметры по умочналию

        if (!System.IO.File.Exists(filePath))
            return NotFound();
        
        var fileBytes = await System.IO.File.ReadAllBytesAsync(filePath);
        
        return File(fileBytes, GetFileMimeType(filePath));
    }

    private string GetFilePathFromUrl(PathString? url = null)
    {
        // For /Help/guide/intro the split gives "", "Help", "guide", "intro"; swapping "Help" for
        // HelpDir and combining yields HelpDir/guide/intro, which then gains .html.
        var splitUrl = url?.ToString().Split('/');
        if (splitUrl?.Length > 2)
        {
            splitUrl[1] = HelpDir;
            var path = Path.Combine(splitUrl);
            if (string.IsNullOrWhiteSpace(Path.GetExtension(path)))
            {
                path = Path.ChangeExtension(path, ".html");
            }
            if (IsInsideHelpDir(path))
                return path;
        }
        return Path.Combine(HelpDir, DefaultHelpFile);
    }

    private bool IsInsideHelpDir(string path)
    {
        // The trailing separator stops a sibling folder such as help2 from passing the prefix
        // check.
        var baseDir = Path.TrimEndingDirectorySeparator(Path.GetFullPath(HelpDir)) + Path.DirectorySeparatorChar;
        return Path.GetFullPath(path).StartsWith(baseDir, StringComparison.Ordinal);
    }
}
