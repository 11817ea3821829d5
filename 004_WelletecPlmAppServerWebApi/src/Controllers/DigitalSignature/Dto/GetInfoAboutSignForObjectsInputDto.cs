/*
 * Input model that carries only an array of version ids.
 */
namespace Welletec.Plm.AppServer.WebApi.Controllers.DigitalSignature.Dto
{
    public class GetInfoAboutSignForObjectsInputDto
    {
        public int[] IdsVersion { get; set; }
    }
}
