/*
 * Single-column row holder with one int property, cnt.
 */
using Welletec.Plm.Common.Mapping;

// ReSharper disable InconsistentNaming
namespace Welletec.Plm.AppServer
{
    class DtoDbAdmin_GetFileCountOnArchive
    {
        [Column()]
        public int cnt { get; set; }
    }
}
