/*
 * Serves files from the WebApp/WebReport folder under the content root at the /webreport/static
 * request path, which is where WebReportModel points the FastReport designer. The folder is
 * created when absent because PhysicalFileProvider needs an existing root.
 */
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.StaticFiles;
using Microsoft.Extensions.FileProviders;

namespace Welletec.Plm.AppServer.WebReports.Extensions;

public static class WebReportConfigureExtensions
{
    public static IApplicationBuilder UseWebReport(this IApplicationBuilder app, IWebHostEnvironment env)
    {
        string webReportPath = Path.Combine(env.ContentRootPath, "WebApp", "WebReport");
        if(!Directory.Exists(webReportPath))
        {
            Directory.CreateDirectory(webReportPath);
        }
        
        // настраиваем сопоставление пути http-запроса с каталогом
        app.UseStaticFiles(new StaticFileOptions
        {
            FileProvider = new PhysicalFileProvider(webReportPath),
            RequestPath = new PathString("/webreport/static")
        });

        return app;
    }
}
