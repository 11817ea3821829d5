/*
 * Holds a list of task ids and worker and author values given as strings rather than arrays.
 * TaskIdList is null until it is set, and it may also be empty.
 */
using OpenTableAttribute = Welletec.Plm.Common.Mapping.OpenTableAttribute;
using TableAttribute = Welletec.Plm.Common.Mapping.TableAttribute;

namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Supr 
{
    public class NotStartedTasksInputDto
    {
        public int[] TaskIdList { get; set; }
        
        public string Workers { get; set; }
        
        public string Authors { get; set; }
    }
}
