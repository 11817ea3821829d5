/*
 * Holds one attribute value keyed by _ID_STAGE and _ID_ATTR, with the value kept as a string
 * beside its int _ATTRTYPE, as DtoWFV_GetBProcsAttrValues does per route.
 */
using System.Diagnostics.CodeAnalysis;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    class DtoWFV_GetStagesAttrValues
    {
        [Column]
        public int _ID_STAGE { get; set; }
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
