/*
 * Holds the _CONTENT of one BOAltView row as a byte array.
 */
namespace Welletec.Plm.AppServer
{
    internal class DtoDbAdmin_GetBOAltViewContentById
    {
        [Welletec.Plm.Common.Mapping.Column]
        public byte[] _CONTENT { get; set; }
    }
}
