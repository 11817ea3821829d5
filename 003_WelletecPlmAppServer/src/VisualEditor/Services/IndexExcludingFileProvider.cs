/*
 * Wraps another file provider and reports the root index.html as missing. Directory listings and
 * change watching pass straight through to the inner provider.
 */
using Microsoft.Extensions.FileProviders;
using Microsoft.Extensions.Primitives;

namespace Welletec.Plm.AppServer.VisualEditor.Services;

public sealed class IndexExcludingFileProvider : IFileProvider
{
    private readonly IFileProvider _inner;

    public IndexExcludingFileProvider(IFileProvider inner)
    {
        _inner = inner;
    }

    public IFileInfo GetFileInfo(string subpath)
    {
        // Leading slashes are trimmed, so '/index.html' is hidden. Only the root file is hidden:
        // 'docs/index.html' still comes from the inner provider.
        var normalized = subpath.TrimStart('/', '\\');
        return string.Equals(normalized, "index.html", StringComparison.OrdinalIgnoreCase)
            ? new NotFoundFileInfo(subpath)
            : _inner.GetFileInfo(subpath);
    }

    public IDirectoryContents GetDirectoryContents(string subpath)
    {
        return _inner.GetDirectoryContents(subpath);
    }

    public IChangeToken Watch(string filter)
    {
        return _inner.Watch(filter);
    }
}
