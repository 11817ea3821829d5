/*
 * Carries an array of task ids, optional Begin and End dates, and Workers and Authors as single
 * strings rather than arrays of ids.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Supr
{
    using System;

    public class TasksPlansByPeriodInputDto
    {
        public int[] TaskIdList { get; set; }
        public DateTime? Begin { get; set; }
        public DateTime? End { get; set; }
        public string Workers { get; set; }
        public string Authors { get; set; }
    }
}
