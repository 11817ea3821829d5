using Welletec.Plm.AppServer.WebApi.Enums;
using Welletec.Plm.AppServer.WebApi.Enums.Workflow;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Routes;

/// <summary>
/// OpenIssuesCount has no Column attribute, so it is not read from the result row. It holds an int
/// count, not a flag, and null means it could not be determined. Id, StageId and IsActive are all
/// nullable.
/// </summary>
public sealed class GetBPAttachedObjectsOutputDto
{
    /// <summary>
    /// Тип, которым прикреплен объект
    /// </summary>
    [Column("_ATTACHED_TO")]
    public ObjectAttachmentTypes AttachmentType { get; set; }
    
    [Column("_STAGE_ID")]
    public int? StageId { get; set; }
    
    [Column("_TASK")]
    public string TaskText { get; set; }
    
    /// <summary>
    /// Активен ли он
    /// </summary>
    [Column("_ACTUATED")]
    public bool? IsActive { get; set; }
    
    [Column("_OBJECT_ID")]
    public int? Id { get; set; }
    
    /// <summary>
    /// Есть ли у объекта открытые замечания.<br/>
    /// NULL означает, что не удалось определить.
    /// </summary>
    public int? OpenIssuesCount { get; set; }
    
    [Column("_OBJECT_STATE_ID")]
    public int? StateId { get; set; }
    
    [Column("_OBJECT_TYPE_ID")]
    public int? TypeId { get; set; }
    
    [Column("_PRODUCT")]
    public string Name { get; set; } // display name
    
    [Column("_VERSION")]
    public string Version { get; set; }
    
    [Column("_USER_ID")]
    public int? UserId { get; set; }
    
    [Column("_USER_NAME")]
    public string UserLogin { get; set; }
    
    [Column("_USER_FULLNAME")]
    public string UserFullName { get; set; }
}
