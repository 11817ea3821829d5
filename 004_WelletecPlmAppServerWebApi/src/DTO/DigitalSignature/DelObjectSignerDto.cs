/*
 * Request body naming the sign role whose object signer is removed.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.DigitalSignature
{
    public class DelObjectSignerDto
    {
        public string SignRoleName { get; set; }
    }
}
