/*
 * Adds an int Mode to GetWbsInputDto and inherits every base property unchanged.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Supr
{
    public class GetWbsWithModeInputDto : GetWbsInputDto
    {
        public int Mode { get; set; }
    }
}
