/*
 * Serves static help pages for any path under the Help route. The request path is mapped into the
 * WebApp/dist/help folder and falls back to Webclient.html when the mapped file is missing or
 * would resolve outside that folder. Get reads the chosen file whole and returns it with the type
 * given by GetFileMimeType.
 */
using Welletec.Plm.AppServer.Common;
using Asp.Versioning;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Configuration;
using System;
using System.IO;
using System.Threading.Tasks;

namespace Welletec.Plm.AppServer.WebApi.Controllers.Help
{
    [ApiController]
    [Route("[controller]/{**path}")]
    [ApiExplorerSettings(IgnoreApi = true)]
    public class HelpController : ApiController
    {
        /// <summary>
        /// Absolute help root under the app base directory; every served path must resolve inside
        /// it.
        /// </summary>
        private readonly string HelpDir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "WebApp", "dist", "help");
        private const string DefaultHelpFile = "Webclient.html";

        [HttpGet]
        public async Task<IActionResult> Get()
        {
            var filePath = GetFilePathFromUrl(HttpContext.Request.Path);

            if (!System.IO.File.Exists(filePath))
            {
                filePath = GetFilePathFromUrl();
            }
            if (!System.IO.File.Exists(filePath))
            {
                return NotFound();
            }
            var file = await System.IO.File.ReadAllBytesAsync(filePath);
            return base.File(file, GetFileMimeType(filePath));
        }

        string GetFilePathFromUrl(PathString? url = null)
        {
            var urlParts = url?.ToString().Split("/");
            // Splitting "/Help/guide/start" gives ["", "Help", "guide", "start"]; a bare "/Help"
            // gives only two parts and goes straight to the default page.
            if (urlParts != null && urlParts.Length > 2)
            {
                // Replacing the controller segment with the absolute root turns the parts into
                // HelpDir/guide/start.
                urlParts[1] = HelpDir;
                var currentToAbsolutePath = Path.Combine(urlParts);
                // Extensionless paths get .html, so /Help/guide/start serves guide/start.html.
                if (string.IsNullOrWhiteSpace(Path.GetExtension(currentToAbsolutePath)))
                {
                    currentToAbsolutePath = Path.ChangeExtension(currentToAbsolutePath, ".html");
                }

                if (IsInsideHelpDir(currentToAbsolutePath))
                {
                    return Path.GetFullPath(currentToAbsolutePath);
                }
            }
            return Path.Combine(HelpDir, DefaultHelpFile);
        }

        private bool IsInsideHelpDir(string path)
        {
            var baseDir = Path.GetFullPath(HelpDir);
            // The trailing separator stops a sibling folder such as help2 from passing the prefix
            // test.
            if (!baseDir.EndsWith(Path.DirectorySeparatorChar))
            {
                baseDir += Path.DirectorySeparatorChar;
            }

            // GetFullPath collapses ".." segments before the case-sensitive prefix check.
            return Path.GetFullPath(path).StartsWith(baseDir, StringComparison.Ordinal);
        }
    }
}
