/*
 * Maps one workflow task row of a user: the task id and name, the id, name and state of its route,
 * the route owner's id, login and full name, and the linked object's id, type name, name and
 * version.
 */
using Welletec.Plm.AppServer.WebApi.Enums.Workflow;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.UserReplacement;

public class GetWFTasksOfUserOutputDto
{
    [Column("_ID")]
    public int Id { get; set; }

    [Column("_NAME")]
    public string Description { get; set; }

    /// <summary>
    /// RouteId and RouteName identify the route the task belongs to, while Id is the task itself.
    /// </summary>
    [Column("_ID_ROUTE")]
    public int RouteId { get; set; }

    [Column("_ROUTENAME")]
    public string RouteName { get; set; }

    [Column("_WF_STATE")]
    public ProcessStates RouteState { get; set; }

    [Column("_OWNER_ID")]
    public int OwnerId { get; set; }

    [Column("_OWNER_NAME")]
    public string OwnerName { get; set; }

    [Column("_OWNER_FULLNAME")]
    public string OwnerFullName { get; set; }

    /// <summary>
    /// The _PDM_ columns describe the object tied to the route, read as id, type name, product name
    /// and version.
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
