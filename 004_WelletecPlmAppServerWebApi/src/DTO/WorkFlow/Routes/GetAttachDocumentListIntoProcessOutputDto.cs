/*
 * Holds one object attached to a process: its base name, id, parent link id, type, name, version,
 * state, document flag, access level and lock variant. Every column name except _BASENAME is
 * _PDM_-prefixed.
 */
using Welletec.Plm.AppServer.WebApi.Enums;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Routes;

public sealed class GetAttachDocumentListIntoProcessOutputDto
{
    [Column("_BASENAME")]
    public string BaseName { get; set; }
    
    /// <remarks>Бывший параметр OBJECT_ID</remarks>
    [Column("_PDM_OBJECT_ID")]
    public int Id { get; set; }
    
    /// <remarks>Бывший параметр _LINK_ID</remarks>
    [Column("_PDM_LINK_ID")]
    public int? ParentObjectId { get; set; }
    
    [Column("_PDM_TYPE")]
    public string Type { get; set; }
    
    /// <remarks>Бывший параметр _PRODUCT</remarks>
    [Column("_PDM_PRODUCT")]
    public string Name { get; set; }
    
    /// <remarks>Бывший параметр _VERSION</remarks>
    [Column("_PDM_VERSION")]
    public string Version { get; set; }
    
    /// <remarks>Бывший параметр _WF_ITEM_STATE</remarks>
    [Column("_PDM_STATE")]
    public string State { get; set; }
    
    [Column("_PDM_ISDOCUMENT")]
    public bool IsDocument { get; set; }
    
    /// <summary>
    /// AccessLevel is non-nullable here while Locked may be null; the task list row declares both
    /// as nullable.
    /// </summary>
    [Column("_PDM_ACCESSLEVEL")]
    public AccessLevels AccessLevel { get; set; }
    
    [Column("_PDM_LOCKED")]
    public ObjectLockedVariants? Locked { get; set; }
}
