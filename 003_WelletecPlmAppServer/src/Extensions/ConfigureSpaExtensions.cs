/*
 * Serves two single-page apps from folders under the content root's WebApp directory. Requests
 * whose path starts with /configurator branch off to the WebConf folder, and every other request
 * goes to the dist folder. For each app the folder is created when missing, its static files are
 * served, and requests matching no file get the folder's default page.
 */
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.FileProviders;
using System.IO;

namespace Welletec.Plm.AppServer.Extensions;
public static class ConfigureSpaExtensions
{
    public static IApplicationBuilder UseLoodsmanSpa(
        this IApplicationBuilder app, IWebHostEnvironment env)
    {
        // MapWhen builds a separate branch, so /configurator requests never reach the root app
        // registered below.
        app.MapWhen(
            ctx => ctx.Request.Path.StartsWithSegments("/configurator"),
            b => UseSpaForRoute(b, env, "/configurator", "WebConf")); // Обработка /configurator

        // Registered after the branch, so it handles only requests outside /configurator.
        UseSpaForRoute(app, env, "", "dist"); // для основного приложения
        return app;
    }



    private static IApplicationBuilder UseSpaForRoute(
        this IApplicationBuilder app,
        IWebHostEnvironment env,
        string requestPath,
        string spaFolderName)
    {
        var webAppPath = Path.Combine(env.ContentRootPath, "WebApp", spaFolderName);
        if (!Directory.Exists(webAppPath))
        {
            // PhysicalFileProvider needs an existing root directory, so an empty folder is created
            // to let startup go on.
            Directory.CreateDirectory(webAppPath);
        }

        var fileProvider = new PhysicalFileProvider(webAppPath);
        app.UseSpaStaticFiles(new StaticFileOptions
        {
            FileProvider = fileProvider,
            RequestPath = requestPath // указание пути
        });

        // UseSpa ends the pipeline and returns the default page for any request left unhandled.
        app.UseSpa(spa =>
        {
            spa.Options.SourcePath = webAppPath;
            spa.Options.DefaultPageStaticFileOptions = new StaticFileOptions
            {
                FileProvider = fileProvider
            };
        });

        return app;
    }
}
