/*
 * Single-column row holder with one string property, stNetDir.
 */
using Welletec.Plm.Common.Mapping;

// ReSharper disable InconsistentNaming
namespace Welletec.Plm.AppServer
{
    class DtoDbAdmin_GetFANetDir
    {
        [Column()]
        public string stNetDir { get; set; }
    }
}
