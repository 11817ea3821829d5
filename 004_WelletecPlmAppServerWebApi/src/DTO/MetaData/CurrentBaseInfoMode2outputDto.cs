/*
 * Carries one version row of type, product and version text, each property tagged by a Column
 * attribute. Its int _CHECKOUTNAME and DateTime _DATEOFCREATE columns match those of the Mode21
 * row.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.MetaData;

public class CurrentBaseInfoMode2outputDto
{
    [Column("_CHECKOUTNAME")]
    public int CheckoutName { get; set; }

    [Column("_ID_VERSION")]
    public int IdVersion { get; set; }

    [Column("_TYPE")]
    public string? Type { get; set; }

    [Column("_PRODUCT")]
    public string? Product { get; set; }

    [Column("_VERSION")]
    public string? Version { get; set; }

    [Column("_DATEOFCREATE")]
    public DateTime DateOfCreate { get; set; }
}
