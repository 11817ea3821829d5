/*
 * Holds one int, _ID_USER, and three strings, each a [Column]-tagged public property; the strings
 * are null until they are assigned.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    internal class DtoWFV_GetBProcAuditors
    {
        [Column]
        public int _ID_USER { get; set; }
        [Column]
        public string _USERNAME { get; set; }
        [Column]
        public string _FULLNAME { get; set; }
        [Column]
        public string _MAIL { get; set; }
    }
}
