/*
 * Holds one attribute's id, name, int type and string value, with no route or stage id of its own,
 * unlike DtoWFV_GetStagesAttrValues.
 */
using System.Diagnostics.CodeAnalysis;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    class DtoWFV_GetStageAttrValues
    {
        [Column]
        public int _ID_ATTR { get; set; }
        [Column]
        public string _ATTRNAME { get; set; }
        [Column]
        public int _ATTRTYPE {get; set;}
        [Column]
        public string _ATTRVALUE { get; set; }
    }
}
