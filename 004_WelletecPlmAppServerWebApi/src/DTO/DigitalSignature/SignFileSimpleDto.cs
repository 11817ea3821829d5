/*
 * Simple file signing request holding a directory path and a sign role name.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.DigitalSignature
{
    public sealed class SignFileSimpleDto
    {
        public string DirectoryPath { get; set; }

        public string SignRoleName { get; set; }
    }
}
