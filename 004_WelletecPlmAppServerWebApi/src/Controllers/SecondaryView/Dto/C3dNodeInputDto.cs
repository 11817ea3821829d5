/*
 * Carries a model UUID and node UUID pair as input.
 */
namespace Welletec.Plm.AppServer.WebApi.Controllers.SecondaryView.Dto
{
	public class C3dNodeInputDto
	{
        public string modelUUID { get; set; }
        public string nodeUUID { get; set; }
    }
}
