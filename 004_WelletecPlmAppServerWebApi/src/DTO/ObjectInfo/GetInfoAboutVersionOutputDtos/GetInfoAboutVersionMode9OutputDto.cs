/*
 * Mode-9 version query rows carry just a name, and the legacy and V3 classes are identical.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo.GetInfoAboutVersionOutputDtos;

public class GetInfoAboutVersionMode9OutputDto {
    [Column("_NAME")]
    public string Name { get; set; }
}

public class V3_GetInfoAboutVersionMode9OutputDto {
    [Column("_NAME")]
    public string Name { get; set; }
}
