/*
 * Carries six [Column]-tagged values, four ints and two strings. _OPER_ORDER is an int, so sorting
 * on it is numeric rather than textual: for example, 2 sorts before 10.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    internal class DtoWFV_GetConditionOperations
    {
        [Column]
        public int _ID { get; set; }
        [Column]
        public int _OPER_ORDER { get; set; }
        [Column]
        public string _VARIABLE { get; set; }
        [Column]
        public int _DESCR_ID { get; set; }
        [Column]
        public string _NAME { get; set; }
        [Column]
        public int _TYPE { get; set; }
    }
}
