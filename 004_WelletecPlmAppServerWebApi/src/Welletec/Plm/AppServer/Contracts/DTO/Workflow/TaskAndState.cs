/*
 * Plain data holder pairing a task id with its TaskStates value; no logic.
 */
using System.Security.AccessControl;
using System.Security.Policy;
using Welletec.Plm.AppServer.Contracts.Enums.Workflow;

namespace Welletec.Plm.AppServer.Contracts.DTO.Workflow
{
    public class TaskAndState
    {
        public int TaskId { get; set; }
        public TaskStates TaskState { get; set; }
    }
}
