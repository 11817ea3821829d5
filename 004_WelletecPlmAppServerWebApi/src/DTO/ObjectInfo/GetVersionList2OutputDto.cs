/*
 * One version entry described by ids: type, state and lock come back as numbers, where
 * GetVersionListOutputDto returns the _TYPE, _STATE and _LOCKED names. It adds owner login and
 * full name, parent version id, source and two timestamps.
 */
using Welletec.Plm.Common.Mapping; 

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo;

public class GetVersionList2OutputDto
{
    [Column("_ID_VERSION")]
    public int IdVersion { get; set; }
    [Column("_ID_TYPE")]
    public int IdType { get; set; }
    [Column("_PRODUCT")]
    public string Product { get; set; }
    [Column("_VERSION")]
    public string Version { get; set; }
    [Column("_DATEOFCREATE")]
    public DateTime DateOfCreate { get; set; }
    [Column("_ID_STATE")]
    public int IdState { get; set; }
    [Column("_REVISION")]
    public int Revision { get; set; }
    [Column("_ID_LOCK")]
    public int IdLock { get; set; }
    [Column("_ACCESSLEVEL")]
    public int AccessLevel { get; set; }
    [Column("_LABEL")]
    public int Label { get; set; }
    [Column("_LABEL_NAME")]
    public string LabelName { get; set; }
    [Column("_ID_PARENTVERSION")]
    public int IdParentVersion { get; set; }
    [Column("_OWNER")]
    public string Owner { get; set; }
    [Column("_OWNER_FULLNAME")]
    public string OwnerFullName {get; set;}
    /// <summary>
    /// A plain DateTime, so this shape has no null state for _DATEMODIFITY, unlike the nullable one
    /// in GetVersionListByMainIdOutputDto.
    /// </summary>
    [Column("_DATEMODIFITY")]
    public DateTime DateModifity { get; set; }
    [Column("_SOURCE")]
    public string Source { get; set; }
}
