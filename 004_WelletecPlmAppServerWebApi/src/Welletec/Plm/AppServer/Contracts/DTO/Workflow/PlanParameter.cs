/*
 * Plain data holder pairing a task id with planned start and finish dates, planned duration and
 * planned work.
 */
using System;
using System.Security.AccessControl;
using System.Security.Policy;

namespace Welletec.Plm.AppServer.Contracts.DTO.Workflow
{
    public class PlanParameter
    {
        public int TaskId { get; set; }
        public DateTime PlanDateStart { get; set; }
        public DateTime PlanDateFinish { get; set; }
        public double PlanDuration { get; set; }
        public double PlanWork { get; set; }
    }
}
