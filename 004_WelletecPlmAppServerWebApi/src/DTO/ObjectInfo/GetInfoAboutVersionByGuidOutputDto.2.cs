/*
 * Carries one row describing an object version found by GUID. Each property is filled from the
 * result column named in its Column attribute. The row covers the type and state as both id and
 * name, the product and version names, the access and lock state, and a location string.
 */
using Welletec.Plm.AppServer.WebApi.Enums;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo;

public class GetInfoAboutVersionByGuidOutputDto
{
    [Column("_GUID")]
    public string? Guid { get; set; }

    [Column("_ID_VERSION")]
    public int VersionId { get; set; }

    [Column("_ID_TYPE")]
    public int TypeId { get; set; }

    [Column("_TYPE")]
    public string? TypeName { get; set; }

    [Column("_PRODUCT")]
    public string? Name { get; set; }

    [Column("_VERSION")]
    public string? Version { get; set; }

    [Column("_ID_STATE")]
    public int StateId { get; set; }

    [Column("_STATE")]
    public string? StateName { get; set; }

    /// <summary>
    /// Held in the AccessLevels enum rather than a raw int, unlike the int access level in some
    /// other row types here.
    /// </summary>
    [Column("_ACCESSLEVEL")]
    public AccessLevels AccessLevel { get; set; }

    [Column("_LOCKED")]
    public ObjectLockedVariants LockedVariant { get; set; }

    [Column("_LOCATION")]
    public string? Location { get; set; }
}
