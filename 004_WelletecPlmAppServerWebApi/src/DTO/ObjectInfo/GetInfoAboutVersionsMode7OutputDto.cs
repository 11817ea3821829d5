/*
 * Group mode 7 per-file info under one document id. FileInfoCollection holds the entries for
 * DocumentId, and the V3 form differs only in its element type. Neither shape has Column
 * attributes.
 */
using Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo.GetInfoAboutVersionOutputDtos;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo;

public class GetInfoAboutVersionsMode7OutputDto
{
    public int DocumentId { get; set; }

    public IEnumerable<GetInfoAboutVersionMode7OutputDto> FileInfoCollection { get; set; }

}

public class V3_GetInfoAboutVersionsMode7OutputDto
{
    public int DocumentId { get; set; }

    public IEnumerable<V3_GetInfoAboutVersionMode7OutputDto> FileInfoCollection { get; set; }
}
