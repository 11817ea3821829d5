/*
 * Row from the junk-file deletion result packet; ContentType stays an int and the controller casts
 * it to ObjectType.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.Controllers.DbAdministrator;

public class JunkFileInfo
{
    [Column("_CONTENT_TYPE")] public int ContentType { get; set; }

    [Column("_PATH_ON_STORAGE")] public string PathOnStorage { get; set; }

    [Column("_ERROR_CODE")] public int ErrorCode { get; set; }

    [Column("_ERROR")] public string Error { get; set; }
}
