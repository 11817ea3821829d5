/*
 * Carries one row with a description and a creation time; DateOfCreate is a non-nullable DateTime,
 * so an unset value is DateTime.MinValue.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.MetaData;

public class CurrentBaseInfoMode21outputDto
{
    [Column("_CHECKOUTNAME")]
    public int CheckOutName { get; set; }

    [Column("_DESCRIPTION")]
    public string? Description { get; set; }

    [Column("_DATEOFCREATE")]
    public DateTime DateOfCreate { get; set; }
}
