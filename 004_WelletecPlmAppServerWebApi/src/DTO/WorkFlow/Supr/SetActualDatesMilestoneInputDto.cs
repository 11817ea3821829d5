/*
 * Carries a task id and an optional Start that stays null unless set.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Supr
{
    using System;

    public class SetActualDatesMilestoneInputDto
    {
        public int TaskId { get; set; }
        public DateTime? Start { get; set; }
    }
}
