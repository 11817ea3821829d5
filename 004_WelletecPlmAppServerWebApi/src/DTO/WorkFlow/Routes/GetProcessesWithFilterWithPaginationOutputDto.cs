/*
 * Wraps one page of filtered process rows with the totals and page position that the producer
 * sets; nothing here keeps the counters consistent with Items or with each other.
 */
using System.Collections.Generic;

namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Routes
{
    public class GetProcessesWithFilterWithPaginationOutputDto
    {
        public IEnumerable<GetProcessesWithFilterOutputDto> Items { get; set; }

        public int TotalItems { get; set; }

        public int ItemsCount { get; set; }

        public int ItemsPerPage { get; set; }

        public int TotalPages { get; set; }

        public int CurrentPage { get; set; }
    }
}
