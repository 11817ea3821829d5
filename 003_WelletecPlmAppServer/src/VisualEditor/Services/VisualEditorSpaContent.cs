using Microsoft.AspNetCore.Hosting;

namespace Welletec.Plm.AppServer.VisualEditor.Services;

/// <summary>
/// Build location and URL prefix of the visual editor. RequestPath has no trailing slash and
/// RequestPathWithSlash adds one.
/// </summary>
public sealed class VisualEditorSpaContent
{
    private const string DEFAULT_REQUEST_PATH = "/visual-editor";
    
    public VisualEditorSpaContent(IWebHostEnvironment environment)
    {
        RequestPath = NormalizeRequestPath(DEFAULT_REQUEST_PATH);
        ContentRoot = Path.Combine(environment.ContentRootPath, "VisualEditor");
        _indexPath = ContentRoot != null ? Path.Combine(ContentRoot, "index.html") : null;
    }

    public string RequestPath { get; }

    public string RequestPathWithSlash
    {
        get => RequestPath + "/";
    }

    public string? ContentRoot { get; }

    /// <summary>
    /// Checks whether a built visual-editor distribution is available.
    /// </summary>
    public bool HasStaticFiles
    {
        // Checked on every access, so a build copied in after startup is picked up without a
        // restart.
        get => _indexPath != null && File.Exists(_indexPath);
    }

    private string? _indexPath { get; }

    /// <summary>
    /// Reads and patches the visual-editor index document for the current application base path.
    /// </summary>
    public async Task<string> GetIndexHtmlAsync(CancellationToken cancellationToken)
    {
        // Read from disk on every call and not cached.
        var index = await File.ReadAllTextAsync(_indexPath!, cancellationToken);
        return EnsureBaseHref(index, RequestPathWithSlash);
    }

    /// <summary>
    /// Normalizes the configured request path.
    /// </summary>
    private static string NormalizeRequestPath(string requestPath)
    {
        // A blank value falls back to the default, and "visual-editor/" becomes "/visual-editor".
        if (string.IsNullOrWhiteSpace(requestPath))
        {
            return DEFAULT_REQUEST_PATH;
        }

        var normalized = requestPath.TrimEnd('/');
        return normalized.StartsWith('/') ? normalized : "/" + normalized;
    }

    /// <summary>
    /// Adjusts the built SPA base href so a Blazor Wasm app runs unchanged from a subpath.
    /// </summary>
    private static string EnsureBaseHref(string index, string baseHref)
    {
        // Only the exact forms <base href="/"> and <base href="/" /> are replaced, ignoring case.
        // With "/visual-editor/" the result is <base href="/visual-editor/">. Other spacing or
        // quoting is left unchanged.
        return index.Replace("<base href=\"/\">", "<base href=\"" + baseHref + "\">", StringComparison.OrdinalIgnoreCase)
            .Replace("<base href=\"/\" />", "<base href=\"" + baseHref + "\" />", StringComparison.OrdinalIgnoreCase);
    }
}
