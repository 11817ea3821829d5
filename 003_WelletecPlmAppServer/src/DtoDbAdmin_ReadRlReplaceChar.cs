/*
 * Holds one stFrom and stTo string pair per row.
 */
namespace Welletec.Plm.AppServer
{
    internal class DtoDbAdmin_ReadRlReplaceChar
    {
        [Welletec.Plm.Common.Mapping.Column]
        public string stFrom { get; set; }
        [Welletec.Plm.Common.Mapping.Column]
        public string stTo { get; set; }
    }
}
