using System;

namespace Welletec.Plm.AppServer.WebApi.Enums;

/// <summary>
/// Типы объектов, для которых используется данный атрибут задания.
/// </summary>
[Flags]
public enum TaskAttributeApplicability
{
    /// <summary>Не используется.</summary>
    None = 0x0,

    /// <summary>Задание ТЗ.</summary>
    Task = 0x1,

    /// <summary>ТЗ для согласования.</summary>
    Plan = 0x2,

    /// <summary>Задание ТЗ и ТЗ для согласования.</summary>
    TaskAndPlan = Task | Plan,

    /// <summary>Задание в маршруте.</summary>
    WorkflowTask = 0x4,

    /// <summary>Задание ТЗ и задание в маршруте.</summary>
    TaskAndWorkflowTask = Task | WorkflowTask,

    /// <summary>Задание в маршруте и ТЗ для согласования.</summary>
    PlanAndWorkflowTask = Plan | WorkflowTask,

    /// <summary>Задание ТЗ, ТЗ для согласования и задание в маршруте.</summary>
    All = Task | Plan | WorkflowTask
}
