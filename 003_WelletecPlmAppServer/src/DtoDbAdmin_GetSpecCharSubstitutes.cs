/*
 * Maps an integer _CHAR_CODE to a replacement _SUB_STRING, with each row identified by _ID.
 */
namespace Welletec.Plm.AppServer
{
    internal class DtoDbAdmin_GetSpecCharSubstitutes
    {
       
        [Welletec.Plm.Common.Mapping.Column]
        public int _ID { get; set; }
        [Welletec.Plm.Common.Mapping.Column]
        public int _CHAR_CODE { get; set; }
        [Welletec.Plm.Common.Mapping.Column]
        public string _SUB_STRING { get; set; }
    }
}
