/*
 * Encoding-rule choices, of which BER, with value 0, is the only member.
 */
namespace Welletec.Plm.AppServer.Common
{
    public enum AsnEncodingRules
    {
        BER = 0
    }
}
