/*
 * Holds the _CONTENT of one row as a byte array.
 */
namespace Welletec.Plm.AppServer
{
    internal class DtoDbAdmin_GetAltViewContentById
    {
        [Welletec.Plm.Common.Mapping.Column]
        public byte[] _CONTENT { get; set; }
    }
}
