/*
 * Holds an ErrCode integer and ErrorMessage text; unlike most neighbouring rows, the names have no
 * leading underscore.
 */
namespace Welletec.Plm.AppServer
{
    internal class DtoDbAdmin_CheckPacketNumber
    {
        [Welletec.Plm.Common.Mapping.Column]
        public int ErrCode { get; set; }
        [Welletec.Plm.Common.Mapping.Column]
        public string ErrorMessage { get; set; }
    }
}
