/*
 * Result shapes for version lookups. The GUID-based row reports one version's identity, type,
 * product name, version text, state, access level, lock variant and location. The access level and
 * lock columns are read straight into the AccessLevels and ObjectLockedVariants enums.
 * Non-nullable strings start as default! to silence nullable warnings without assigning a value.
 */
using Welletec.Plm.Common.Mapping;
using Welletec.Plm.AppServer.WebApi.Enums;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo;

public class GetInfoAboutVersionByGuidOutputDto
{
    [Column("_GUID")]
    public string Guid { get; set; } = default!;

    [Column("_ID_VERSION")]
    public int VersionId { get; set; }

    [Column("_ID_TYPE")]
    public int TypeId { get; set; }

    [Column("_TYPE")]
    public string TypeName { get; set; } = default!;

    /// <summary>
    /// The _PRODUCT column is exposed as Name.
    /// </summary>
    [Column("_PRODUCT")]
    public string Name { get; set; } = default!;

    [Column("_VERSION")]
    public string Version { get; set; } = default!;

    [Column("_ID_STATE")]
    public int StateId { get; set; }
    
    [Column("_STATE")]
    public string StateName { get; set; } = default!;
    
    [Column("_ACCESSLEVEL")]
    public AccessLevels AccessLevel { get; set; }
    
    [Column("_LOCKED")]
    public ObjectLockedVariants LockedVariant { get; set; }
    
    [Column("_LOCATION")]
    public string Location { get; set; } = default!;
    
}

/// <summary>
/// A lighter row with only id, name and class.
/// </summary>
public class GetInfoAboutVersionsBOOutputDto
{
    [Column("_ID")]
    public int Id { get; set; }

    [Column("_NAME")]
    public string? Name { get; set; }

    /// <summary>
    /// CLASS is the one column name in this file without a leading underscore.
    /// </summary>
    [Column("CLASS")]
    public string? Class { get; set; }
}
