/*
 * Carries a task id with Start, Finish and Duration, each nullable so any of them may be left
 * unset.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Supr
{
    using System;

    public class SetActualDatesInputDto
    {
        public int TaskId { get; set; }
        public DateTime? Start { get; set; }
        public DateTime? Finish { get; set; }
        public int? Duration { get; set; }
    }
}
