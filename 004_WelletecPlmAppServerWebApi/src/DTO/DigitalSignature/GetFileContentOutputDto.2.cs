/*
 * Wraps one byte array of file content in a single data object.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.DigitalSignature
{
    public sealed class GetFileContentOutputDto
    {
        /// <summary>
        /// Файл
        /// </summary>
        public byte[] SignContent { get; set; }
    }
}
