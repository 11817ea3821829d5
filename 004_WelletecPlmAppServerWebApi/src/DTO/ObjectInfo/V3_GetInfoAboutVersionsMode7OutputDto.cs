/*
 * Groups a document id with an optional collection of mode 7 file info rows.
 */
using Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo.GetInfoAboutVersionOutputDtos;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo;

public class V3_GetInfoAboutVersionsMode7OutputDto
{
    public int DocumentId { get; set; }
    public IEnumerable<V3_GetInfoAboutVersionMode7OutputDto>? FileInfoCollection { get; set; }
}
