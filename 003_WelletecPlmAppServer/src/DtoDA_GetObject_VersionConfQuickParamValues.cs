/*
 * Row holder for one quick parameter value of a version configuration, holding an integer type,
 * name and string value.
 */
using Welletec.Plm.Common.Mapping;

// ReSharper disable InconsistentNaming
namespace Welletec.Plm.AppServer
{
    internal class DtoDA_GetObject_VersionConfQuickParamValues
    {
        [Column]
        public int _PARAMTYPE { get; set; }

        [Column]
        public string _PARAMNAME { get; set; }

        [Column]
        public string _PARAMVALUE { get; set; }

        /// <summary>
        /// _ISANYVALUE is a separate bool beside _PARAMVALUE, so a row carries both the flag and
        /// the value text.
        /// </summary>
        [Column]
        public bool _ISANYVALUE { get; set; }
    }
}
