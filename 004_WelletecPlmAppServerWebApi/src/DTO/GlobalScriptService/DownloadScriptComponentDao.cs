/*
 * Holds a downloaded script component's bytes and file name, both nullable and both tagged as
 * columns.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.GlobalScriptService;

public sealed class DownloadScriptComponentDao
{
    [Column]
    public byte[]? Content { get; set; }

    [Column]
    public string? FileName { get; set; }
}
