/*
 * Maps one stage attached into a business process: its id, type, state and task text, the owning
 * route, the worker, start and stop dates, and the user and date of the attachment.
 */
using Welletec.Plm.AppServer.WebApi.Enums.Workflow;
using Welletec.Plm.Common.Mapping;
using System;

namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.RouteItems;

public sealed class GetAttachStagesIntoBProcessOutputDto
{
    [Column("_ID_OPERATION")]
    public int Id { get; set; }

    [Column("_TYPE")]
    public StageTypes Type { get; set; }

    /// <summary>
    /// RouteId is the business process the stage sits in, read from the _ID_BP column.
    /// </summary>
    [Column("_ID_BP")]
    public int RouteId { get; set; }

    [Column("_TASK")]
    public string? TaskText { get; set; }

    [Column("_STATE")]
    public StageStates State { get; set; }

    /// <summary>
    /// The worker id and names are nullable, so a stage that has no worker yet maps to null.
    /// </summary>
    [Column("_ID_USER")]
    public int? WorkerId { get; set; }

    [Column("_USER_NAME")]
    public string? WorkerLogin { get; set; }

    [Column("_USER_FULLNAME")]
    public string? WorkerFullName { get; set; }

    /// <summary>
    /// Start and stop dates are nullable, so a stage that has not started or finished can leave
    /// them null.
    /// </summary>
    [Column("_DATE_START")]
    public DateTime? StartDate { get; set; }

    [Column("_DATE_STOP")]
    public DateTime? EndDate { get; set; }

    /// <summary>
    /// The attaching user's id and the attachment date are not nullable, unlike the worker fields.
    /// </summary>
    [Column("_ID_USER_ATTACHED")]
    public int AttachedUserId { get; set; }

    [Column("_ATTACHED_USERNAME")]
    public string? AttachedUserLogin { get; set; }

    [Column("_ATTACHED_USERFULLNAME")]
    public string? AttachedUserFullName { get; set; }

    [Column("_DATE_ATTACHMENT")]
    public DateTime AttachedDate { get; set; }
}
