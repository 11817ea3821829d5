/*
 * Holds task ids, an optional Begin and End date pair, and worker and author strings. Either date
 * may be null, and the class does not check that Begin comes before End.
 */
using System;
using OpenTableAttribute = Welletec.Plm.Common.Mapping.OpenTableAttribute;
using TableAttribute = Welletec.Plm.Common.Mapping.TableAttribute;

namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Supr 
{
    public class OverdueTasksInputDto
    {
        public int[] TaskIdList { get; set; }

        public DateTime? Begin { get; set; }

        public DateTime? End { get; set; }
        
        public string Workers { get; set; }
        
        public string Authors { get; set; }
    }
}
