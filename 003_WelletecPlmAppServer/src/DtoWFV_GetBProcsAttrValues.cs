/*
 * Holds one attribute value keyed by route id and attribute id; the value is kept as a string next
 * to an int _ATTRTYPE, whatever that type is.
 */
using System.Diagnostics.CodeAnalysis;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    class DtoWFV_GetBProcsAttrValues
    {
        [Column]
        public int _ID_ROUTE { get; set; }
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
