/*
 * Simple object signing request that names only the sign role.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.DigitalSignature
{
    public sealed class SignObjectSimpleDto
    {
        public string SignRoleName { get; set; }
    }
}
