/*
 * Holds six [Column]-tagged values: _ID, _SYSTEM and _ACTIVE as ints, and _NAME, _VARIABLE and
 * _ACTION as strings. _SYSTEM and _ACTIVE are plain ints rather than bool, so any integer value is
 * kept as it is.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    internal class DtoWFV_GetAutoOperationList
    {
        [Column]
        public int _ID { get; set; }
        [Column]
        public string _NAME { get; set; }
        [Column]
        public string _VARIABLE { get; set; }
        [Column]
        public int _SYSTEM { get; set; }
        [Column]
        public string _ACTION { get; set; }
        [Column]
        public int _ACTIVE { get; set; }
    }
}
