/*
 * Single-column row holder whose _SIZE value is a long.
 */
using Welletec.Plm.Common.Mapping;

// ReSharper disable InconsistentNaming
namespace Welletec.Plm.AppServer
{
    class DtoDbAdmin_SpaceUsed
    {
        [Column()]
        public long _SIZE { get; set; }
    }
}
