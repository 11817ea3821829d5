/*
 * Request and result shapes for looking up the owner of a batch of versions; the input is an array
 * of version ids.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo;

public class GetInfoAboutOwnerInputDto
{
    public int[] IdsVersion { get; set; }
}

public class GetInfoAboutOwnerOutputDto
{
    /// <summary>
    /// IdVersion has no Column attribute, unlike the other fields, so it is not tied to a result
    /// column.
    /// </summary>
    public int IdVersion { get; set; }

    [Column("_ID_USER")]
    public int IdUser { get; set; }

    [Column("_NAME")]
    public string Name { get; set; }

    [Column("_FULLNAME")]
    public string FullName { get; set; }

    [Column("_DATEOFCREATE")]
    public DateTime Created { get; set; }
}
