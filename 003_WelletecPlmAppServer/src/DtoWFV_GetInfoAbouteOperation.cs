/*
 * Holds twelve properties: eleven are tagged [Column], and one, _ID_COND_OPER, is an int? tagged
 * [ColumnNullable]. _NAME, _VARIABLE and _ACTION are the only strings; the other nine properties
 * are ints.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    internal class DtoWFV_GetInfoAbouteOperation
    {
        [Column]
        public string _NAME { get; set; }
        [Column]
        public int _TYPE { get; set; }
        [Column]
        public int _IS_ACCESSIBLE { get; set; }
        [Column]
        public int _IS_SYSTEM { get; set; }
        [Column]
        public string _VARIABLE { get; set; }
        [Column]
        public string _ACTION { get; set; }
        [Column]
        public int _CREATOR { get; set; }
        [Column]
        public int _OWNER { get; set; }
        [Column]
        public int _IS_WAIT { get; set; }
        [Column]
        public int _ID_OPER_DESCR { get; set; }
        /// <summary>
        /// Null here means no value was set, which a plain int such as _ID_OPER_DESCR above cannot
        /// express.
        /// </summary>
        [ColumnNullable]
        public int? _ID_COND_OPER { get; set; }
        [Column]
        public int _OPER_ORDER { get; set; }       

    }
}
