/*
 * Response body carrying raw signature content bytes, with no column mapping.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.DigitalSignature
{
    public sealed class GetFileContentOutputDto
    {
        public byte[] SignContent { get; set; }
    }
}
