/*
 * One access row: an id and a name, default and maximum access levels and an AllowCreate flag held
 * as shorts, plus an Inherited int.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData;
public class GetRoleTypeAccessOutputDto
{
    [Column("_ID")]
    public int Id { get; set; }

    [Column("_NAME")]
    public string Name { get; set; }

    [Column("_DEF_ACCESS")]
    public short DefAccess { get; set; }

    [Column("_MAX_ACCESS")]
    public short MaxAccess { get; set; }

    [Column("_ALLOW_CREATE")]
    public short AllowCreate { get; set; }

    [Column("_INHERITED")]
    public int Inherited { get; set; }
}
