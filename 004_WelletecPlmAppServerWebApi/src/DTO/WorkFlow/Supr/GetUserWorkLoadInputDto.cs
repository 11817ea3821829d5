/*
 * Gathers inputs for a workload request. These are task ids, an optional Begin and End DateTime
 * pair, string States, Workers and Authors values, two int settings and two sbyte flags.
 */
using System;

namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Supr
{
    public class GetUserWorkLoadInputDto
    {
        public int[] TaskIdList { get; set; }

        /// <summary>
        /// Begin and End are nullable, so an omitted date stays null rather than becoming
        /// DateTime.MinValue.
        /// </summary>
        public DateTime? Begin { get; set; }

        public DateTime? End { get; set; }

        public string States { get; set; }

        public string Workers { get; set; }

        public string Authors { get; set; }

        public int UseWorkload { get; set; }

        public int MinWorkLoad { get; set; }

        public sbyte RetSummary { get; set; }

        public sbyte RetMilestone { get; set; }
    }
}
