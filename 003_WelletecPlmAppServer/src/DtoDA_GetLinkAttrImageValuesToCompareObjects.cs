/*
 * Row holder for a named image attribute tied to a link id; _IMAGE stays null until assigned.
 */
using Welletec.Plm.Common.Mapping;

// ReSharper disable InconsistentNaming
namespace Welletec.Plm.AppServer
{
    internal class DtoDA_GetLinkAttrImageValuesToCompareObjects
    {
        [Column()]
        public int _ID_LINK { get; set; }

        [Column()]
        public string _NAME { get; set; }

        [Column()]
        public byte[] _IMAGE { get; set; }
    }

}
