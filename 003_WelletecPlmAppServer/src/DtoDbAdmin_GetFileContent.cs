/*
 * Holds the file bytes of one row in the imDoc byte array.
 */
namespace Welletec.Plm.AppServer
{
    internal class DtoDbAdmin_GetFileContent
    {
        [Welletec.Plm.Common.Mapping.Column]
        public byte[] imDoc { get; set; }
    }
}
