/*
 * Row shape for an abs link and its version. Path comes back as one string, while
 * AddAbsLinkInputDto sends a path as an int array.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.Effectivity;

public class GetAbsLinksOutputDto
{
    [ColumnAttribute("_ABS_LINK_ID")]
    public int AbsLinkId { get; set; }

    [ColumnAttribute("_VERSION_ID")]
    public int VersionId { get; set; }

    [ColumnAttribute("_PATH")]
    public string Path { get; set; }
}
