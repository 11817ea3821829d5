/*
 * One group with its id, its name and an IsAdmin flag held as short.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData;

public class GetSignRoleGroupsOutputDto
{
    [Column("_GROUP_ID")]
    public int GroupId { get; set; }

    [Column("_GROUP_NAME")]
    public string GroupName { get; set; }

    [Column("_IS_ADMIN")]
    public short IsAdmin { get; set; }

}
