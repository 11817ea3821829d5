/*
 * Row holder for one database property as a name, string value, integer type and read-only flag.
 */
using Welletec.Plm.Common.Mapping;

// ReSharper disable InconsistentNaming
namespace Welletec.Plm.AppServer
{
    class DtoDbAdmin_GetDbProperties
    {
        [Column()]
        public string stParamName { get; set; }

        [Column()]
        public string stParamValue { get; set; }

        [Column()]
        public int inParamType { get; set; }

        [Column()]
        public bool biReadOnly { get; set; }
    }
}
