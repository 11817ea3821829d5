/*
 * Input pairing an object id with a binary mask passed as bytes.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.Integrator
{
    public class GetDataByMaskInputDto
    {
        public int IdObject { get; set; }
        public byte[] Mask { get; set; }
    }
}
