/*
 * Single-column row holder with one int property named uid.
 */
using Welletec.Plm.Common.Mapping;

// ReSharper disable InconsistentNaming
namespace Welletec.Plm.AppServer
{
    class DtoDbAdmin_GetCurrentUID
    {
        [Column()]
        public int uid { get; set; }
    }
}
