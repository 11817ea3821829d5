/*
 * Row holder for one actor entry; its property names use type prefixes such as in and st instead
 * of the underscore style.
 */
using Welletec.Plm.Common.Mapping;

// ReSharper disable InconsistentNaming
namespace Welletec.Plm.AppServer
{
    class DtoDbAdmin_GetActorList
    {
        [Column()]
        public int inIdUser { get; set; }

        [Column()]
        public string stUser { get; set; }

        [Column()]
        public string stFullName { get; set; }

        [Column()]
        public int inStatus { get; set; }
    }
}
