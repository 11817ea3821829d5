/*
 * Row from the packet returned by the on-storage metadata update, holding each file's id,
 * description, content type and per-row error code and text.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.Controllers.DbAdministrator;

public class UpdatedMetadataFileInfo
{
    [Column("_ID")] public int Id { get; set; }

    [Column("_DESCRIPTION")] public string Description { get; set; }

    [Column("_CONTENT_TYPE")] public int ContentType { get; set; }

    [Column("_ERROR_CODE")] public int ErrorCode { get; set; }

    [Column("_ERROR")] public string Error { get; set; }
}
