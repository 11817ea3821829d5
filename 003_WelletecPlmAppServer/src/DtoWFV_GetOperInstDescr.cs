/*
 * Internal record of Column-tagged properties, including two strings, _SCRIPT and _VARIABLES, that
 * this code holds only as text.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    class DtoWFV_GetOperInstDescr
    {
        [Column] public int _ID_DESCR { get; set; }
        [Column] public string _OP_NAME { get; set; }
        [Column] public int _OP_TYPE { get; set; }
        [Column] public int _IS_ACCESSIBLE { get; set; }
        [Column] public int _IS_SYSTEM { get; set; }
        [Column] public string _SCRIPT { get; set; }
        [Column] public string _VARIABLES { get; set; }
        [Column] public int _IS_FINISH { get; set; }

        /// <summary>
        /// _ID_COND_OPER is the only nullable member. _OPER_ORDER after it is a plain int that
        /// defaults to 0.
        /// </summary>
        [ColumnNullable]
        public int? _ID_COND_OPER { get; set; }
        [Column] public int _OPER_ORDER { get; set; }
    }
}
