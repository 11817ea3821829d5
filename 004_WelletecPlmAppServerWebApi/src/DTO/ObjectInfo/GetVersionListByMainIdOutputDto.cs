/*
 * Sealed, id-based version row, close to GetVersionList2OutputDto but with renamed properties and
 * an AccessLevels-typed access level. It adds the version's own change date and an owner id. The
 * sync date and the owner id use ColumnNullable with nullable types.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo;

using Enums;
using Welletec.Plm.Common.Mapping; 

public sealed class GetVersionListByMainIdOutputDto
{
    [Column("_ID_VERSION")]
    public int Id { get; set; }
    [Column("_ID_TYPE")]
    public int TypeId { get; set; }
    /// <summary>
    /// _PRODUCT lands in Name here, and _DATEMODIFITY lands in SyncLastChangedDate below, so match
    /// on the tag and not on the property name.
    /// </summary>
    [Column("_PRODUCT")]
    public string Name { get; set; }
    [Column("_VERSION")]
    public string Version { get; set; }
    [Column("_DATEOFCREATE")]
    public DateTime DateOfCreate { get; set; }
    [Column("_ID_STATE")]
    public int StateId { get; set; }
    [Column("_REVISION")]
    public int Revision { get; set; }
    [Column("_ID_LOCK")]
    public int LockId { get; set; }
    [Column("_ACCESSLEVEL")]
    public AccessLevels AccessLevel { get; set; }
    [Column("_LABEL")]
    public int Label { get; set; }
    [Column("_LABEL_NAME")]
    public string LabelName { get; set; }
    [Column("_ID_PARENTVERSION")]
    public int ParentVersionId { get; set; }
    [Column("_OWNER")]
    public string OwnerUserLogin { get; set; }
    
    [Column("_OWNER_FULLNAME")]
    public string OwnerUserFullName {get; set;}
    
    [ColumnNullable("_DATEMODIFITY")]
    public DateTime? SyncLastChangedDate { get; set; }
    [Column("_SOURCE")]
    public string SourceOrganizationName { get; set; }
    /// <summary>
    /// _VERSION_DATE_MODIFITY is a separate, non-nullable date, apart from the nullable synced one
    /// above.
    /// </summary>
    [Column("_VERSION_DATE_MODIFITY")]
    public DateTime LastChangedDate { get; set; }
    
    [ColumnNullable("_OWNER_ID")]
    public int? OwnerUserId { get; set; }
}
