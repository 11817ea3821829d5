/*
 * One mode 13 row that pairs a name and full name with modification and creation timestamps.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo.GetInfoAboutVersionOutputDtos;

public class GetInfoAboutVersionMode13OutputDto
{
    [Column("_NAME")]
    public string? Name { get; set; }

    [Column("_FULLNAME")]
    public string? FullName { get; set; }

    [Column("_DATEMODIFITY")]
    public DateTime DateModifity { get; set; }

    [Column("_DATEOFCREATE")]
    public DateTime DateOfCreate { get; set; }
}
