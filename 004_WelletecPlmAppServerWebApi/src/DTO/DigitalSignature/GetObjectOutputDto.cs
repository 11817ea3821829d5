/*
 * Single-column row holding signature content bytes read from the _CONTENT column.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.DigitalSignature
{
    public sealed class GetObjectOutputDto
    {
        [Column("_CONTENT")]
        public byte[] SignContent { get; set; }
    }
}
