/*
 * Extends the simple search input with an int Mode that defaults to 0.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Supr
{
    public class FindTasksSimpleWithModeInputDto : FindTasksSimpleInputDto
    {
        public int Mode { get; set; }
    }
}
