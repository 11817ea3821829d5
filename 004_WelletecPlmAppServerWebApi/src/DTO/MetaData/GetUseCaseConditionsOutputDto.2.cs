/*
 * Holds one use-case condition row; the _ENTY_CODE column feeds EntityCode, and the row also names
 * its proxy by string.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.MetaData;

public class GetUseCaseConditionsOutputDto
{
    [Column("_ENTY_CODE")]
    public int EntityCode { get; set; }

    [Column("_ID")]
    public int Id { get; set; }

    [Column("_NAME")]
    public string? Name { get; set; }

    [Column("_PROXYNAME")]
    public string? ProxyName { get; set; }
}
