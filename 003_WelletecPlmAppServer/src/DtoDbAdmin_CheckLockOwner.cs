/*
 * Single-column row holder whose _IS_OWNER value is typed int rather than bool.
 */
using Welletec.Plm.Common.Mapping;

// ReSharper disable InconsistentNaming
namespace Welletec.Plm.AppServer
{
    class DtoDbAdmin_CheckLockOwner
    {
        [Column()]
        public int _IS_OWNER { get; set; }
    }
}
