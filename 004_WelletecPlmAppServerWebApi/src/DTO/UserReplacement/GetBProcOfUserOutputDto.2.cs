/*
 * Maps one business-process row of a user: the process id, name and state, its owner's id, login
 * and full name, and the id, type name, name and version of the linked object.
 */
using Welletec.Plm.AppServer.WebApi.Enums.Workflow;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.UserReplacement;

public class GetBProcOfUserOutputDto
{
    [Column("_ID")]
    public int Id { get; set; }

    /// <summary>
    /// The _NAME column is exposed as Description.
    /// </summary>
    [Column("_NAME")]
    public string Description { get; set; }
    
    /// <summary>
    /// The process state is read as a ProcessStates enum value.
    /// </summary>
    [Column("_WF_STATE")]
    public ProcessStates RouteState { get; set; }

    [Column("_OWNER_ID")]
    public int OwnerId { get; set; }

    [Column("_OWNER_NAME")]
    public string OwnerName { get; set; }

    [Column("_OWNER_FULLNAME")]
    public string OwnerFullName { get; set; }

    /// <summary>
    /// The _PDM_ columns describe the object the process is attached to, not the process itself.
    /// </summary>
    [Column("_PDM_ID")]
    public int ObjectId { get; set; }

    [Column("_PDM_TYPE")]
    public string ObjectTypeName { get; set; }

    [Column("_PDM_PRODUCT")]
    public string ObjectName { get; set; }

    [Column("_PDM_VERSION")]
    public string ObjectVersion { get; set; }
}
