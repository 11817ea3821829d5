/*
 * Mounts the visual editor's built files from VisualEditorSpaContent.ContentRoot at its
 * RequestPath. IndexExcludingFileProvider hides index.html, so requests for it fall through to
 * VisualEditorController, which serves it with a patched base href. VisualEditorSpaContent must
 * already be registered, because it is resolved from the root service provider.
 */
using Welletec.Plm.AppServer.VisualEditor.Services;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.StaticFiles;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.FileProviders;

namespace Welletec.Plm.AppServer.VisualEditor.Extensions;

public static class VisualEditorConfigureExtensions
{
    public static IApplicationBuilder UseVisualEditor(this IApplicationBuilder app, IWebHostEnvironment env)
    {
        var contentTypeProvider = new FileExtensionContentTypeProvider();
        // The static file middleware skips extensions missing from this map, so these entries
        // decide whether .wasm, .dat and .webmanifest files are served at all.
        contentTypeProvider.Mappings[".wasm"] = "application/wasm";
        contentTypeProvider.Mappings[".dat"] = "application/octet-stream";
        contentTypeProvider.Mappings[".webmanifest"] = "application/manifest+json";

        var spaContent = app.ApplicationServices.GetRequiredService<VisualEditorSpaContent>();
        var visualEditorPath = spaContent.ContentRoot;
        // PhysicalFileProvider needs an existing root, so an empty directory is created when no
        // build is deployed.
        if (!Directory.Exists(visualEditorPath))
        {
            Directory.CreateDirectory(visualEditorPath);
        }

        app.UseStaticFiles(new StaticFileOptions
        {
            RequestPath = spaContent.RequestPath,
            FileProvider = new IndexExcludingFileProvider(new PhysicalFileProvider(visualEditorPath)),
            ContentTypeProvider = contentTypeProvider,
            OnPrepareResponse = context =>
            {
                var path = context.Context.Request.Path.Value ?? string.Empty;
                if (path.StartsWith("/visual-editor/_framework/", StringComparison.OrdinalIgnoreCase)
                    || path.StartsWith("/visual-editor/_content/", StringComparison.OrdinalIgnoreCase))
                {
                    // The three boot files are revalidated on every load. Other files under these
                    // folders are cached as immutable for 31536000 seconds, which is 365 days.
                    context.Context.Response.Headers.CacheControl = context.File.Name is "blazor.boot.json" or "blazor.webassembly.js" or "dotnet.js"
                        ? "no-cache"
                        : "public,max-age=31536000,immutable";
                }
            }
        });

        return app;
    }
}
