/*
 * Maps one check-out row of a user to its id and a description read from the _NAME column.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.UserReplacement;

public class GetCheckOutsOfUserOutputDto
{
    [Column("_ID")]
    public int Id { get; set; }

    [Column("_NAME")]
    public string Description { get; set; }
}
