/*
 * Pairs a task id with a user id. Both are plain ints with no Column attributes, so an unassigned
 * id reads as 0.
 */
using Welletec.Plm.Common.Mapping;
using OpenTableAttribute = Welletec.Plm.Common.Mapping.OpenTableAttribute;
using TableAttribute = Welletec.Plm.Common.Mapping.TableAttribute;

namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Supr 
{
    public class NewFavTaskInputDto
    {
        public int TaskId { get; set; }
        
        public int UserId { get; set; }
    }
}
