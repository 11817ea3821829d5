/*
 * Name-based tree row like GetTreeOutputDto, plus the main id, with lock and access level read
 * into ObjectLockedVariants and AccessLevels instead of ints. Several property names differ
 * (TypeName, StateName, LinkTypeName), but every column string from the older shape is repeated
 * here, so both can be filled from the same columns plus _ID_MAIN.
 */
using Welletec.Plm.AppServer.WebApi.Enums;
using Welletec.Plm.Common.Mapping; 

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo;

public class GetTreeOutputDto_V4
{
    [Column("_ID_LINK")]
    public int LinkId { get; set; }
    [Column("_ID_VERSION")]
    public int VersionId { get; set; }
    [Column("_ID_MAIN")]
    public int MainId { get; set; }
    [Column("_TYPE")]
    public string TypeName { get; set; }
    [Column("_DOCUMENT")]
    public int Document { get; set; }
    [Column("_PRODUCT")]
    public string Product { get; set; }
    [Column("_VERSION")]
    public string Version { get; set; }
    [Column("_STATE")]
    public string StateName { get; set; }
    [Column("_LINKTYPE")]
    public string LinkTypeName { get; set; }
    [Column("_HAS_LINK")]
    public int HasLink { get; set; }
    [Column("_LOCKED")]
    public ObjectLockedVariants Locked { get; set; }
    [Column("_ACCESSLEVEL")]
    public AccessLevels AccesLevel { get; set; }
    [Column("_LABEL")]
    public int Label { get; set; }
    [Column("_LABEL_NAME")]
    public string LabelName { get; set; }
}
