/*
 * Row holder for one fixed link in a version configuration, made up of four strings: the link type
 * and the fixed version's type, product and number.
 */
using Welletec.Plm.Common.Mapping;

// ReSharper disable InconsistentNaming
namespace Welletec.Plm.AppServer
{
    internal class DtoDA_GetObject_VersionConfFixedLinks
    {
        [Column]
        public string _LINK_TYPE { get; set; }

        [Column]
        public string _FIXED_VERSION_TYPE { get; set; }

        [Column]
        public string _FIXED_VERSION_PRODUCT { get; set; }

        [Column]
        public string _FIXED_VERSION_NUMBER { get; set; }
    }
}
