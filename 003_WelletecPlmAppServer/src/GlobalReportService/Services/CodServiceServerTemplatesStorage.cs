/*
 * Saves, replaces and downloads server report templates by passing each call to CodFileManager,
 * which returns the Guid that identifies a saved template; the class keeps no state beyond that
 * manager.
 */
using System.IO;
using Welletec.Plm.AppServer.Configuration;
using Welletec.Plm.AppServer.HttpClients.CodServer;
using Welletec.Plm.AppServer.WebApi.Controllers.GlobalReportService;

namespace Welletec.Plm.AppServer.GlobalReportService.Services;

/// <summary>
/// Хранилище серверных шаблонов прикладного объекта в КОД-сервисе печати.
/// </summary>
public class CodServiceServerTemplatesStorage : IServerTemplatesStorage
{
    private readonly CodFileManager _codFileManager;

    public CodServiceServerTemplatesStorage(CodFileManager codFileManager)
    {
        _codFileManager = codFileManager;
    }

    /// <inheritdoc />
    public async Task<Guid> SaveAsync(Stream content, string contentFileName)
    {
        var guid = await _codFileManager.SaveServerTemplateAsync(content, contentFileName);
        return guid;
    }

    /// <inheritdoc />
    public async Task ReplaceAsync(Guid archiveGuid, Stream content, string contentFileName)
        => await _codFileManager.ReplaceServerTemplateAsync(archiveGuid, content, contentFileName);

    /// <inheritdoc />
    public async Task<(Stream? content, string? contentFileName)> DownloadAsync(Guid archiveGuid)
    {
        // The manager's tuple is handed back element by element, so either part may be null as the
        // return type allows.
        var (streamContent, fileName) = await _codFileManager.DownloadServerTemplateAsync(archiveGuid);
        return (streamContent, fileName);
    }
}
