/*
 * Describes one row of the mode-20 version query, which carries configuration group, variant,
 * link, parent, version, lock, access level and label columns side by side in one flat shape. The
 * legacy and V3 classes list the same twenty columns with the same types, so the V3 form adds no
 * conversion beyond the legacy one. Any column added to or removed from one class needs the same
 * edit in the other to keep both readings alike.
 */
using Welletec.Plm.Common.Mapping;
using Welletec.Plm.AppServer.WebApi.Enums;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo.GetInfoAboutVersionOutputDtos;

public class GetInfoAboutVersionMode20OutputDto {
    [Column("_ID_GROUPCHANGE")]
    public int IdGroupChange { get; set; }

    [Column("_GROUPCHANGE_NAME")]
    public string GroupChangeName { get; set; }

    /// <summary>
    /// Both forms read the group type as ObjectConfigurationGroupTypes, so a group-type code with
    /// no named member still lands in the property as its number.
    /// </summary>
    [Column("_GROUPCHANGE_TYPE")]
    public ObjectConfigurationGroupTypes GroupChangeType { get; set; }

    /// <summary>
    /// GroupInCurrentConf, Basic and VariantInCurrentConf are plain int columns, not bool, so any
    /// integer the row carries is kept as a number.
    /// </summary>
    [Column("_GROUP_IN_CURRENTCONF")]
    public int GroupInCurrentConf { get; set; }

    [Column("_ID_VARIANT")]
    public int IdVariant { get; set; }

    [Column("_VARIANT_NAME")]
    public string VariantName { get; set; }

    [Column("_BASIC")]
    public int Basic { get; set; }

    [Column("_VARIANT_IN_CURRENTCONF")]
    public int VariantInCurrentConf { get; set; }

    [Column("_ID_LINK")]
    public int IdLink { get; set; }

    [Column("_ID_PARENT")]
    public int IdParent { get; set; }

    [Column("_LINKTYPE")]
    public string LinkType { get; set; }

    [Column("_ID_VERSION")]
    public int IdVersion { get; set; }

    [Column("_ID_TYPE")]
    public int IdType { get; set; }

    [Column("_ID_STATE")]
    public int IdState { get; set; }

    [Column("_PRODUCT")]
    public string Product { get; set; }

    [Column("_VERSION")]
    public string Version { get; set; }

    /// <summary>
    /// IdLock is a non-nullable int under a plain Column attribute. The mode-15 V3 row instead
    /// reads the same _ID_LOCK column through ColumnNullable into int?.
    /// </summary>
    [Column("_ID_LOCK")]
    public int IdLock { get; set; }

    /// <summary>
    /// Legacy mode 20 already uses the AccessLevels enum. The legacy rows of modes 2, 3, 8, 22 and
    /// 23 keep access level as int.
    /// </summary>
    [Column("_ACCESSLEVEL")]
    public AccessLevels AccessLevel { get; set; }

    [Column("_LABEL")]
    public int Label { get; set; }

    [Column("_LABEL_NAME")]
    public string LabelName { get; set; }
}

/// <summary>
/// Keep this list in step with the legacy class above, since the two are identical.
/// </summary>
public class V3_GetInfoAboutVersionMode20OutputDto {
    [Column("_ID_GROUPCHANGE")]
    public int IdGroupChange { get; set; }

    [Column("_GROUPCHANGE_NAME")]
    public string GroupChangeName { get; set; }

    [Column("_GROUPCHANGE_TYPE")]
    public ObjectConfigurationGroupTypes GroupChangeType { get; set; }

    [Column("_GROUP_IN_CURRENTCONF")]
    public int GroupInCurrentConf { get; set; }

    [Column("_ID_VARIANT")]
    public int IdVariant { get; set; }

    [Column("_VARIANT_NAME")]
    public string VariantName { get; set; }

    [Column("_BASIC")]
    public int Basic { get; set; }

    [Column("_VARIANT_IN_CURRENTCONF")]
    public int VariantInCurrentConf { get; set; }

    [Column("_ID_LINK")]
    public int IdLink { get; set; }

    [Column("_ID_PARENT")]
    public int IdParent { get; set; }

    [Column("_LINKTYPE")]
    public string LinkType { get; set; }

    [Column("_ID_VERSION")]
    public int IdVersion { get; set; }

    [Column("_ID_TYPE")]
    public int IdType { get; set; }

    [Column("_ID_STATE")]
    public int IdState { get; set; }

    [Column("_PRODUCT")]
    public string Product { get; set; }

    [Column("_VERSION")]
    public string Version { get; set; }

    [Column("_ID_LOCK")]
    public int IdLock { get; set; }

    [Column("_ACCESSLEVEL")]
    public AccessLevels AccessLevel { get; set; }

    [Column("_LABEL")]
    public int Label { get; set; }

    [Column("_LABEL_NAME")]
    public string LabelName { get; set; }
}
