/*
 * One row of link types, with every property tagged by a Column attribute naming its column, from
 * _ID through _ORDER.
 */
using Welletec.Plm.AppServer.WebApi.Enums;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData;

public class Config_GetLinksOutputDto
{
    [Column("_ID")]
    public int Id { get; set; }

    [Column("_NAME")]
    public string Name { get; set; }

    /// <summary>
    /// The property for _TYPE is typed as the LinkTypeKinds enum, not as a number.
    /// </summary>
    [Column("_TYPE")]
    public LinkTypeKinds Type { get; set; }

    /// <summary>
    /// Inverse Name of a Link.
    /// </summary>
    [Column("_INVERSENAME")]
    public string InverseName { get; set; }

    /// <summary>
    /// Local (Language) Alias of a Link.
    /// </summary>
    [Column("_ALIAS")]
    public string Alias { get; set; }

    [Column("_DESCRIPTION")]
    public string Description { get; set; }

    /// <summary>
    /// Icon holds raw bytes; a new instance has null here until it is filled.
    /// </summary>
    [Column("_ICON")]
    public byte[] Icon { get; set; }

    [Column("_ORDER")]
    public int Order { get; set; }
}
